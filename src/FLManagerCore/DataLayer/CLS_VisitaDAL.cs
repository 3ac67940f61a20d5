using System;
using System.Collections.Generic;

using NASA.CONSOFT.CoreFoundation.Common.DataLayer;
using NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer;
using NASA.PROCNASA.DataAccess;
using NASA.PROCNASA;

using FLManagerCore.EntityObjects;

namespace FLManagerCore.DataLayer
{
    /// <summary>
    /// Clase que representa la capa de acceso a datos de la visita de las flores
    /// </summary>
    public class CLS_VisitaDAL
    {
        /// <summary>
        /// Nombre del book de las visitas
        /// </summary>
        public const string BookName = "Visitas";

        #region Constructores y Propiedades
        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Inicializa una nueva instancia de la clase CLS_VisitaDAL
        /// </summary>
        public CLS_VisitaDAL()
        {
            if (GLOBAL.CONFIG != null && !string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                ConnectionString = GLOBAL.CONFIG.SystemConnectionString;
        }

        #endregion

        #region Public
      
        /// <summary>
        /// Writes one header record with date, id and type, and no detail records. It returns the
        /// value from Functions.InsertinBook unchanged.
        /// </summary>
        public int Insert(CLS_VisitaInfo VisitaInfo)
        {
            // A null visita throws before any list is built or any database call is made.
            if (VisitaInfo == null) throw new ArgumentNullException("No se recibió un objeto visita para insertar.");

            List<CLS_FieldValues> lstValoresCamposEncabezado = new List<CLS_FieldValues>();
            // DateTime.ToString() with no format uses the current culture, so the date text
            // depends on the machine's regional settings.
            lstValoresCamposEncabezado.Add(new CLS_FieldValues(CLS_VisitaInfo.FieldName.Fecha, VisitaInfo.Fecha.ToString(), ModEnums.FieldType.eBK_DATE));
            // IdAlumno is written to the column "Id". Depending on Tipo, it holds either an alumno
            // id or a maestro id.
            lstValoresCamposEncabezado.Add(new CLS_FieldValues(CLS_VisitaInfo.FieldName.IdAlumno, VisitaInfo.IdAlumno.ToString(), ModEnums.FieldType.eBK_NUMERICO));
            // Tipo is passed exactly as given, including null.
            lstValoresCamposEncabezado.Add(new CLS_FieldValues(CLS_VisitaInfo.FieldName.Tipo, VisitaInfo.Tipo, ModEnums.FieldType.eBK_STRING));

            return Functions.InsertinBook(BookName, lstValoresCamposEncabezado, null, ConnectionString);
        }

        /// <summary>
        /// Obtiene un valor booleano que indica si existe una visita para el alumno o maestro.
        /// </summary>
        /// <param name="VisitaInfo">Objeto de la visita con los datos a filtrar</param>
        /// <returns>Regresa un valor booleano</returns>
        public bool Exists(CLS_VisitaInfo VisitaInfo)
        {
            if (VisitaInfo == null) throw new ArgumentNullException("No se recibió un objeto visita para insertar.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No encontré la tabla de encabezado del book [{0}].", BookName));

            // Only the date part is compared. The dateadd/datediff pair truncates the stored value
            // to midnight, and the parameter is formatted yyyy-MM-dd. A visit stored at 17:45
            // therefore matches any Fecha on the same day. A null Tipo becomes an empty string.
            string sQuery = string.Format("select isnull(num_doc, 0) from {0} where dateadd(dd, datediff(dd, 0, {1}), 0) = '{2}' and {3} = '{4}' and {5} = {6} and num_doc > 0", 
                sTableHeader,
                CLS_VisitaInfo.FieldName.Fecha, VisitaInfo.Fecha.ToString("yyyy-MM-dd"),
                CLS_VisitaInfo.FieldName.Tipo, (VisitaInfo.Tipo ?? string.Empty).Replace("'", "''"),
                CLS_VisitaInfo.FieldName.IdAlumno, VisitaInfo.IdAlumno);

            object objResult = SqlHelper.ExecuteScalar(sQuery, ConnectionString);
            // A null or DBNull result, or a num_doc of 0, all mean no visit exists.
            return objResult != null && objResult != DBNull.Value && Convert.ToInt32(objResult) > 0;
        }

        /// <summary>
        /// Obtiene el número de visitas totales del alumno o del maestro
        /// </summary>
        /// <param name="Id">Id del alumno o del maestro a filtrar</param>
        /// <param name="Tipo">Tipo de filtro a aplicar</param>
        /// <returns>Regresa el total de visitas</returns>
        public int GetVisitasTotales(int Id, string Tipo)
        {
            // Both the id and the type are required. Zero, negative, null or empty values throw
            // before the database is touched.
            if (Id <= 0) throw new Exception("Debe especificar el Id del elemento que desea revisar.");
            if (string.IsNullOrEmpty(Tipo)) throw new Exception("Debe especificar el tipo de elemento a filtrar en las visitas.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No encontré la tabla de encabezado del book [{0}].", BookName));

            // This counts every visit of this type and id regardless of date.
            string sQuery = string.Format("select count(num_doc) from {0} where {1} = '{2}' and {3} = {4} and num_doc > 0", 
                sTableHeader,
                CLS_VisitaInfo.FieldName.Tipo, Tipo.Replace("'", "''"),
                CLS_VisitaInfo.FieldName.IdAlumno, Id);

            object objResult = SqlHelper.ExecuteScalar(sQuery, ConnectionString);
            // A null result counts as 0 visits.
            if (objResult != null) return Convert.ToInt32(objResult);
            else return 0;
        }

        /// <summary>
        /// Obtiene las visitas que lleva el alumno o el maestro en el mes actual
        /// </summary>
        /// <param name="Id">Id del alumno o del maestro a filtar</param>
        /// <param name="Tipo">Tipo de filtro a usar</param>
        /// <returns>Regresa las visitas del mes</returns>
        public int GetVisitasDelMes(int Id, string Tipo)
        {
            // Both the id and the type are required before querying.
            if (Id <= 0) throw new Exception("Debe especificar el Id del elemento que desea revisar.");
            if (string.IsNullOrEmpty(Tipo)) throw new Exception("Debe especificar el tipo de elemento a filtrar en las visitas.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No encontré la tabla de encabezado del book [{0}].", BookName));

            // The month and year come from getdate() on the database server, not from the client
            // clock. The count covers the current calendar month only.
            string sQuery = string.Format("select count(num_doc) from {0} where {1} = '{2}' and {3} = {4} and year({5}) = year(getdate()) and month({5}) = month(getdate()) and num_doc > 0",
                sTableHeader,
                CLS_VisitaInfo.FieldName.Tipo, Tipo.Replace("'", "''"),
                CLS_VisitaInfo.FieldName.IdAlumno, Id,
                CLS_VisitaInfo.FieldName.Fecha);

            object objResult = SqlHelper.ExecuteScalar(sQuery, ConnectionString);
            // A null result counts as 0 visits.
            if (objResult != null) return Convert.ToInt32(objResult);
            else return 0;
        }

        #endregion
    }
}
