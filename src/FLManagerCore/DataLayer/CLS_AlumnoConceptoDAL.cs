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
    /// Clase que representa la capa de acceso a datos de los conceptos del alumno
    /// </summary>
    public class CLS_AlumnoConceptoDAL
    {
        /// <summary>
        /// Nombre del book del conceptoss de la matricula
        /// </summary>
        public const string BookName = "AlumnoConceptos";

        #region Propiedades

        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        #endregion

        /// <summary>
        /// Inicializa una nueva instancia de la clase CLS_AlumnoConceptoDAL
        /// </summary>
        public CLS_AlumnoConceptoDAL()
        {
            // The connection string is copied from the global configuration only when the
            // configuration exists and its value is non-empty. Otherwise it stays null until a
            // caller sets it.
            if (GLOBAL.CONFIG != null && !string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                ConnectionString = GLOBAL.CONFIG.SystemConnectionString;
        }

        #region Publicos

        /// <summary>
        /// Obtiene el objeto de negocio de la fila seleccionada
        /// </summary>
        /// <param name="Row">fila de los datos</param>
        /// <returns>Regresa el objeto de negocio</returns>
        public CLS_AlumnoConceptoInfo GetEntityObject(DataRow Row)
        {
            CLS_AlumnoConceptoInfo ConceptoInfo = null;

            // A null row throws instead of returning null, so callers always get an object or an
            // exception.
            if (Row != null)
            {
                // The text columns go through ToString, so a DBNull value becomes an empty string,
                // not null, and is then trimmed.
                ConceptoInfo = new CLS_AlumnoConceptoInfo()
                                  {
                                      Concepto = Row["Concepto"].ToString().Trim(),
                                      Periodicidad = Row["Periodicidad"].ToString().Trim()
                                  };

                // Numeric and date columns are converted only when they are not DBNull. Otherwise
                // the property keeps its default: 0, or DateTime.MinValue for the date.
                if (Row["Alumno"] != DBNull.Value) ConceptoInfo.Alumno = Convert.ToInt32(Row["Alumno"]);
                if (Row["Descuento"] != DBNull.Value) ConceptoInfo.Descuento = Convert.ToDecimal(Row["Descuento"]);
                if (Row["num_doc"] != DBNull.Value) ConceptoInfo.Id = Convert.ToInt32(Row["num_doc"]);   
                if (Row["Importe"] != DBNull.Value) ConceptoInfo.Importe = Convert.ToDecimal(Row["Importe"]); 
                if (Row["PorcDescuento"] != DBNull.Value) ConceptoInfo.PorcentajeDescuento = Convert.ToDecimal(Row["PorcDescuento"]);
                if (Row["Precio"] != DBNull.Value) ConceptoInfo.Precio = Convert.ToDecimal(Row["Precio"]);
             
                if (Row["UltFhaCargada"] != DBNull.Value) ConceptoInfo.UltimaFechaCargada = Convert.ToDateTime(Row["UltFhaCargada"]);                                 
            }
            else throw new Exception(string.Format("No se recibió el objeto de datos del book [{0}].", BookName));

            return ConceptoInfo;
        }

        /// <summary>
        /// Método que obtiene una lista de conceptos
        /// </summary>
        /// <param name="pConceptoInfo">Objeto con los parámetros de busqueda</param>
        /// <returns>Regresa una lista de conceptos</returns>
        public List<CLS_AlumnoConceptoInfo> FindBy(CLS_AlumnoConceptoInfo pConceptoInfo)
        {
            List<CLS_AlumnoConceptoInfo> lstConceptos = new List<CLS_AlumnoConceptoInfo>();

            // Valida que exista el objeto de búsqueda
            if (pConceptoInfo == null) throw new Exception("No recibí un objeto para hacer la busqueda.");

            // Obtiene el nombre de la tabla de encabezado
            CLS_MAESTRA clsMaestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };
            // The physical table name is resolved at run time from the book name. An empty result
            // stops the search before any query is built.
            string sTableHeader = clsMaestra.GetHeaderTableName(BookName);
            if(string.IsNullOrEmpty(sTableHeader)) throw new Exception(string.Format("No se encontró la tabla de encabezado del book [{0}].", BookName));

            // Obtiene un objeto vacio para validar los filtros
            CLS_AlumnoConceptoInfo clsConceptoInfoTemporal = new CLS_AlumnoConceptoInfo();

            // Crea los filtros
            StringBuilder sbwhere = new StringBuilder();
            // This base condition is always present, so each later filter can begin with "and". It
            // also excludes rows whose num_doc is zero or negative. A filter is added only when
            // the search object differs from a new empty instance, so 0 or null means "any". For
            // example, Alumno = 12 appends "and Alumno = 12". Text filters compare ignoring case
            // and double single quotes.
            sbwhere.Append("num_doc > 0 ");

            // Id
            if (clsConceptoInfoTemporal.Id != pConceptoInfo.Id)
                sbwhere.Append(string.Format("and {0} = {1} ", CLS_AlumnoConceptoInfo.FieldName.Id, pConceptoInfo.Id));

            // Alumno
            if (clsConceptoInfoTemporal.Alumno != pConceptoInfo.Alumno)
                sbwhere.Append(string.Format("and {0} = {1} ", CLS_AlumnoConceptoInfo.FieldName.Alumno, pConceptoInfo.Alumno));

            // concepto
            if (string.Compare(clsConceptoInfoTemporal.Concepto, pConceptoInfo.Concepto, true) != 0)
                sbwhere.Append(string.Format(" and {0} = '{1}' ", CLS_AlumnoConceptoInfo.FieldName.Concepto, pConceptoInfo.Concepto.Replace("'", "''")));

            // Periodicidad
            if (string.Compare(clsConceptoInfoTemporal.Periodicidad, pConceptoInfo.Periodicidad, true) != 0)
                sbwhere.Append(string.Format(" and {0} = '{1}' ", CLS_AlumnoConceptoInfo.FieldName.Periodicidad, pConceptoInfo.Periodicidad.Replace("'", "''")));

            //Crear la ejecución
            StringBuilder sbQuery = new StringBuilder(string.Format("select * from {0} where {1}", sTableHeader, sbwhere.ToString()));

            // ejecuta
            DataTable dtResult = SqlHelper.ExecuteDatatable(sbQuery.ToString(), this.ConnectionString);
            // A null or empty result gives an empty list, never null.
            if (dtResult != null && dtResult.Rows.Count > 0)
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    lstConceptos.Add(GetEntityObject(dr));
                }
            }

            return lstConceptos;
        }

        #endregion

    }
}
