using System;
using System.Data;

using NASA.PROCNASA.DataAccess;
using NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer;

using FLManagerCore.EntityObjects;
using NASA.PROCNASA;

namespace FLManagerCore.DataLayer
{
    /// <summary>
    /// Clase que representa la DAL del book del Maestro
    /// </summary>
    public class CLS_MaestroDAL
    {
        #region Constantes

        /// <summary>
        /// Nombre del book del maestro
        /// </summary>
        public const string BookName = "Maestro";

        #endregion

        #region Propiedades

        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion

        /// <summary>
        /// Inicializa una nueva instancia de la clase CLS_MaestroDAL
        /// </summary>
        public CLS_MaestroDAL()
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
        public CLS_MaestroInfo GetEntityObject(DataRow Row)
        {
            // A null row throws, so this overload never returns null.
            if (Row == null) throw new Exception("No recibí un objeto de datos para poder cargar al Maestro");

            // Text columns turn DBNull into an empty string before trimming.
            CLS_MaestroInfo MaestroInfo = new CLS_MaestroInfo()
                                            {
                                                Email = Row["Email"].ToString().Trim(),
                                                Nombre = Row["nombre"].ToString().Trim(),
                                                Telefono = Row["Telefono"].ToString().Trim(),
                                            };

            // When a column is DBNull, the property keeps its default: 0 or DateTime.MinValue.
            if (Row["num_doc"] != DBNull.Value) MaestroInfo.Id = Convert.ToInt32(Row["num_doc"]);
            if (Row["cve_enc"] != DBNull.Value) MaestroInfo.IdEnc = Convert.ToInt32(Row["cve_enc"]);
            if (Row["FechaNacimiento"] != DBNull.Value) MaestroInfo.FechaNacimiento = Convert.ToDateTime(Row["FechaNacimiento"]);

            return MaestroInfo;
        }

        /// <summary>
        /// Obtiene un objeto de negocio de Maestro con el Id especificado.
        /// </summary>
        /// <param name="Id">Id del maestro a buscar</param>
        /// <returns>Regresa el objeto de negocio</returns>
        public CLS_MaestroInfo GetEntityObject(int Id)
        {
            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            // This overload makes no range check on Id before resolving the table and querying.
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No fue posible encontrar la tabla del book [{0}].", BookName));

            // Prepara la ejecución
            string sQuery = string.Format("select * from {0} where num_doc = {1}", sTableHeader, Id);

            // Ejecuta
            DataTable dtResult = SqlHelper.ExecuteDatatable(sQuery, this.ConnectionString);
            // Only the first returned row is used. No match returns null.
            if (dtResult != null && dtResult.Rows.Count > 0)
                return GetEntityObject(dtResult.Rows[0]);
            else
                return null;
        }

        #endregion

    }
}
