using System;
using System.Data;

using NASA.PROCNASA.DataAccess;
using NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer;

using FLManagerCore.EntityObjects;
using NASA.PROCNASA;

namespace FLManagerCore.DataLayer
{
    /// <summary>
    /// Clase que representa la capa de acceso a datos del alumno
    /// </summary>
    public class CLS_AlumnoDAL
    {
        #region Constantes

        /// <summary>
        /// Nombre del book del alumno
        /// </summary>
        public const string BookName = "Alumno";

        #endregion

        #region Propiedades

        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion

        /// <summary>
        /// Inicializa una nueva instancia de la clase CLS_AlumnoDAL
        /// </summary>
        public CLS_AlumnoDAL()
        {
            // The connection string is set only when the global configuration has a non-empty
            // value. Otherwise it remains null.
            if (GLOBAL.CONFIG != null && !string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                ConnectionString = GLOBAL.CONFIG.SystemConnectionString;
        }

        #region Publicos

        /// <summary>
        /// Obtiene el objeto de negocio de la fila seleccionada
        /// </summary>
        /// <param name="Row">fila de los datos</param>
        /// <returns>Regresa el objeto de negocio</returns>
        public CLS_AlumnoInfo GetEntityObject(DataRow Row)
        {
            // A null row is rejected with an exception rather than producing an empty alumno.
            if (Row == null) throw new Exception("No recibí un objeto de datos para poder cargar el alumno.");

            // Text columns turn DBNull into an empty string. The column name "direccin" matches
            // CLS_AlumnoInfo.FieldName.Direccion, so both must change together.
            CLS_AlumnoInfo AlumnoInfo = new CLS_AlumnoInfo()
                                            {
                                                Celular = Row["Celular"].ToString().Trim(),
                                                Direccion = Row["direccin"].ToString().Trim(),
                                                Email = Row["Email"].ToString().Trim(),
                                                Nombre = Row["nombre"].ToString().Trim(),
                                                Telefono = Row["Telefono"].ToString().Trim(),
                                                Estatus = Row["Estatus"].ToString().Trim()
                                            };

            // When a column is DBNull, the property keeps its default: 0 or DateTime.MinValue.
            if (Row["DiaCorte"] != DBNull.Value) AlumnoInfo.DiaCorte = Convert.ToInt32(Row["DiaCorte"]);
            if (Row["FechaNacimiento"] != DBNull.Value) AlumnoInfo.FechaNacimiento = Convert.ToDateTime(Row["FechaNacimiento"]);
            if (Row["num_doc"] != DBNull.Value) AlumnoInfo.Id = Convert.ToInt32(Row["num_doc"]);
            if (Row["cve_enc"] != DBNull.Value) AlumnoInfo.IdEnc = Convert.ToInt32(Row["cve_enc"]);
           
            return AlumnoInfo;
        }

        /// <summary>
        /// Obtiene un objeto de negocio de la matricula con el Id especificado.
        /// </summary>
        /// <param name="Id">Id de la matricula a buscar</param>
        /// <returns>Regresa el objeto de negocio</returns>
        public CLS_AlumnoInfo GetEntityObject(int Id)
        {
            // Ids of zero or below are rejected before any database access.
            if (Id <= 0) throw new Exception("No recibí el id del alumno que desea encontrar.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No pude encontrar la tabla de encabezado del book [{0}]", BookName));

            // Prepara la ejecución
            string sQuery = string.Format("select * from {0} where num_doc = {1}", sTableHeader, Id);

            // Ejecuta
            DataTable dtResult = SqlHelper.ExecuteDatatable(sQuery, this.ConnectionString);
            // Only the first returned row is used. No match returns null rather than throwing.
            if (dtResult != null && dtResult.Rows.Count > 0)
                return GetEntityObject(dtResult.Rows[0]);
            else
                return null;
        }

        #endregion

    }
}
