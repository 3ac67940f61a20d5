using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using NASA.PROCNASA.DataAccess;
using NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer;

using FLManagerCore.EntityObjects;
using NASA.PROCNASA;

namespace FLManagerCore.DataLayer
{
    /// <summary>
    /// Clase que representa la capa de acceso a datos de la Nota de remisión de las flores
    /// </summary>
    public class CLS_NotaDeRemisionDAL
    {
        /// <summary>
        /// Nombre del book de la nota de remisión de las flores
        /// </summary>
        public const string BookName = "NotaDeRemision";

        #region Propiedades

        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion

        /// <summary>
        /// Inicializa una nueva instancia de la clase CLS_NotaDeRemisionDAL
        /// </summary>
        public CLS_NotaDeRemisionDAL()
        {
            // The connection string is set only when the global configuration has a non-empty
            // value. Otherwise it remains null.
            if (GLOBAL.CONFIG != null && !string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                ConnectionString = GLOBAL.CONFIG.SystemConnectionString;
        }

        #region Public

        /// <summary>
        /// Obtiene el objeto de negocio de la fila seleccionada
        /// </summary>
        /// <param name="Row">fila de los datos</param>
        /// <returns>Regresa el objeto de negocio</returns>
        public CLS_NotaDeRemisionInfo GetEntityObject(DataRow Row)
        {
            CLS_NotaDeRemisionInfo NotaInfo = null;

            // A null row throws instead of returning null, so the lists built below never contain
            // null entries.
            if(Row != null)
            {
                // NombreSocio is read from the column NombreDeSocio, the value of
                // FieldName.NombreDeSocio.
                NotaInfo = new CLS_NotaDeRemisionInfo()
                               {
                                   Informacion = Row["Informacion"].ToString().Trim(),
                                   NombreAlumno = Row["NombreAlumno"].ToString().Trim(),
                                   NombreSocio = Row["NombreDeSocio"].ToString().Trim()
                               };

                // When a column is DBNull, the property keeps its default: false, 0 or
                // DateTime.MinValue.
                if (Row["Automatica"] != DBNull.Value) NotaInfo.Automatica = Convert.ToBoolean(Row["Automatica"]); 
                if (Row["FHA_Alta"] != DBNull.Value) NotaInfo.FechaAlta = Convert.ToDateTime(Row["FHA_Alta"]);
                if (Row["FechaDeRemision"] != DBNull.Value) NotaInfo.FechaDeRemision = Convert.ToDateTime(Row["FechaDeRemision"]); 
                if (Row["num_doc"] != DBNull.Value) NotaInfo.Id = Convert.ToInt32(Row["num_doc"]); 
                if (Row["IdAlumno"] != DBNull.Value) NotaInfo.IdAlumno = Convert.ToInt32(Row["IdAlumno"]); 
                if (Row["IdSocio"] != DBNull.Value) NotaInfo.IdSocio = Convert.ToInt32(Row["IdSocio"]);
                if (Row["TOT_Importe"] != DBNull.Value) NotaInfo.Total = Convert.ToDecimal(Row["TOT_Importe"]);            
            }
            else throw new Exception(string.Format("No se recibió el objeto de datos del book [{0}].", BookName));

            return NotaInfo;
        }

        /// <summary>
        /// Método que obtiene una lista de notas de remisión
        /// </summary>
        /// <param name="pNotaInfo">Objeto con los parámetros de busqueda</param>
        /// <returns>Regresa una lista de notas de remisión</returns>
        public List<CLS_NotaDeRemisionInfo> FindBy(CLS_NotaDeRemisionInfo pNotaInfo)
        {
            List<CLS_NotaDeRemisionInfo> lstNotas = new List<CLS_NotaDeRemisionInfo>();

            // Valida que exista el objeto de búsqueda
            if (pNotaInfo == null) throw new Exception("No recibí un objeto para hacer la busqueda.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            // The header table is resolved from the book name. An empty name aborts the search.
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No se encontró la tabla de encabezado del book [{0}].", BookName));


            // Obtiene un objeto vacio para validar los filtros
            CLS_NotaDeRemisionInfo clsNotaInfoTemporal = new CLS_NotaDeRemisionInfo();

            // Crea los filtros
            StringBuilder sbwhere = new StringBuilder();
            // This base condition is always present so each filter can start with "and". A filter
            // is added only when its value differs from a new empty instance, so 0 means "any".
            // For example, IdSocio = 7 appends "and IdSocio = 7". Total is filtered only when it
            // is non-zero.
            sbwhere.Append("num_doc > 0 ");

            // Id
            if (clsNotaInfoTemporal.Id != pNotaInfo.Id) sbwhere.Append(string.Format("and {0} = {1} ", CLS_NotaDeRemisionInfo.FieldName.Id, pNotaInfo.Id));

            // IdAlumno
            if (clsNotaInfoTemporal.IdAlumno != pNotaInfo.IdAlumno) sbwhere.Append(string.Format("and {0} = {1} ", CLS_NotaDeRemisionInfo.FieldName.IdAlumno, pNotaInfo.IdAlumno));

            // IdSocio
            if (clsNotaInfoTemporal.IdSocio != pNotaInfo.IdSocio) sbwhere.Append(string.Format("and {0} = {1} ", CLS_NotaDeRemisionInfo.FieldName.IdSocio, pNotaInfo.IdSocio));

            // Total
            if (clsNotaInfoTemporal.Total != pNotaInfo.Total) sbwhere.Append(string.Format("and {0} = {1} ", CLS_NotaDeRemisionInfo.FieldName.Total, pNotaInfo.Total));
           
            //Crear la ejecución
            StringBuilder sbQuery = new StringBuilder(string.Format("select * from {0} where {1}", sTableHeader, sbwhere.ToString()));

            // ejecuta
            DataTable dtResult = SqlHelper.ExecuteDatatable(sbQuery.ToString(), this.ConnectionString);
            // A null or empty result gives an empty list.
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    lstNotas.Add(GetEntityObject(dr));
                }
            }

            return lstNotas;
        }

        /// <summary>
        /// Obtiene una lista de notas de remisión pendientes del alumno
        /// </summary>
        /// <param name="IdAlumno">Id del alumno que lleva la nota de remisión</param>
        /// <returns>Regresa una lista de notas de remisión pendientes</returns>
        public List<CLS_NotaDeRemisionInfo> GetNotasDeRemisionPendientesDelAlumno(int IdAlumno)
        {
            List<CLS_NotaDeRemisionInfo> lstNotas = new List<CLS_NotaDeRemisionInfo>();

            // Valida que exista el parámetro de búsqueda
            if (IdAlumno <= 0) throw new Exception("No especificó la matricula del alumno.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No se encontró la tabla de encabezado del book [{0}].", BookName));

            // Only the columns of NotaDeRemision are selected, so the joined view adds no columns
            // to the rows read by GetEntityObject. The join and filters name the table literally
            // as NotaDeRemision, so the resolved header table must carry that name.
            StringBuilder sbQuery = new StringBuilder(string.Format("Select NotaDeRemision.* from {0} ", sTableHeader));
            // The left outer join keeps notes that have no row in uvwSaldoRemision. ISNULL below
            // then counts their paid amount as 0.
            sbQuery.AppendLine("left outer join uvwSaldoRemision on (NotaDeRemision.num_doc = uvwSaldoRemision.NumeroRemision)");
            // A note is pending when its total and its paid amount differ by more than 1 in either
            // direction. Total 500 and paid 499.50 gives a difference of 0.50, which is not
            // pending. Paid 300 gives 200, which is pending. No payments gives 500, which is
            // pending. An overpayment greater than 1 also counts.
            sbQuery.AppendLine(string.Format("where NotaDeRemision.{0} > 0 and NotaDeRemision.{1} = {2} and ABS(NOTADEREMISION.{3} - ISNULL(UVWSALDOREMISION.IMPPAGADO, 0)) > 1 ",
                                  CLS_NotaDeRemisionInfo.FieldName.Id,
                                  CLS_NotaDeRemisionInfo.FieldName.IdAlumno, IdAlumno,
                                  CLS_NotaDeRemisionInfo.FieldName.Total));

            DataTable dtResult = SqlHelper.ExecuteDatatable(sbQuery.ToString(), this.ConnectionString);
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                foreach (DataRow drRowData in dtResult.Rows) lstNotas.Add(GetEntityObject(drRowData));
            }

            // No pending notes gives an empty list, not null.
            return lstNotas;
        }

        #endregion
    }
}
