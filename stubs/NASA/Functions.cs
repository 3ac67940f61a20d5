// Stand-in del framework NASA: alta de un registro en la tabla de encabezado de un book.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer;
using NASA.PROCNASA.DataAccess;

namespace NASA.CONSOFT.CoreFoundation.Common.DataLayer
{
    /// <summary>
    /// Tipos de los campos de un book
    /// </summary>
    public class ModEnums
    {
        public enum FieldType { eBK_DATE, eBK_NUMERICO, eBK_STRING }
    }

    /// <summary>
    /// Valor de un campo de un book
    /// </summary>
    public class CLS_FieldValues
    {
        public string Field { get; private set; }
        public string Value { get; private set; }
        public ModEnums.FieldType Type { get; private set; }

        public CLS_FieldValues(string Field, string Value, ModEnums.FieldType Type)
        {
            this.Field = Field;
            this.Value = Value;
            this.Type = Type;
        }
    }

    /// <summary>
    /// Funciones de los books
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Inserta un registro en el encabezado del book con el siguiente num_doc
        /// </summary>
        /// <param name="BookName">Nombre del book</param>
        /// <param name="lstEncabezado">Valores de los campos del encabezado</param>
        /// <param name="lstDetalle">Valores del detalle (los books de FLManagerCore no tienen detalle)</param>
        /// <param name="ConnectionString">connectionstring</param>
        /// <returns>Regresa el num_doc del nuevo registro</returns>
        public static int InsertinBook(string BookName, List<CLS_FieldValues> lstEncabezado, List<CLS_FieldValues> lstDetalle, string ConnectionString)
        {
            string sTableHeader = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);

            string sQuery = string.Format("insert into {0} (num_doc{1}) select coalesce(max(num_doc), 0) + 1{2} from {0} returning num_doc",
                sTableHeader,
                string.Concat(lstEncabezado.Select(f => ", " + f.Field)),
                string.Concat(lstEncabezado.Select((f, i) => ", @p" + i)));

            return Convert.ToInt32(SqlHelper.ExecuteScalar(sQuery, ConnectionString,
                lstEncabezado.Select((f, i) => new NpgsqlParameter("p" + i, GetValue(f))).ToArray()));
        }

        /// <summary>
        /// Convierte el valor del campo según su tipo
        /// </summary>
        static object GetValue(CLS_FieldValues Campo)
        {
            switch (Campo.Type)
            {
                case ModEnums.FieldType.eBK_DATE: return DateTime.Parse(Campo.Value);
                case ModEnums.FieldType.eBK_NUMERICO: return decimal.Parse(Campo.Value);
                default: return Campo.Value;
            }
        }
    }
}
