// Stand-in del framework NASA: ejecuta el T-SQL de las DAL en el PostgreSQL que sustituye a SQL Server (por Npgsql).
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;

namespace NASA.PROCNASA.DataAccess
{
    /// <summary>
    /// Ejecución de consultas contra la base de datos
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Ejecuta la consulta y regresa sus filas
        /// </summary>
        public static DataTable ExecuteDatatable(string sQuery, string ConnectionString, params NpgsqlParameter[] Parametros)
        {
            DataTable dtResult = new DataTable();
            using (NpgsqlConnection cnn = new NpgsqlConnection(ConnectionString))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(GetCommand(sQuery, cnn, Parametros)))
                da.Fill(dtResult);
            return dtResult;
        }

        /// <summary>
        /// Ejecuta la consulta y regresa el primer valor
        /// </summary>
        public static object ExecuteScalar(string sQuery, string ConnectionString, params NpgsqlParameter[] Parametros)
        {
            using (NpgsqlConnection cnn = new NpgsqlConnection(ConnectionString))
            {
                cnn.Open();
                return GetCommand(sQuery, cnn, Parametros).ExecuteScalar();
            }
        }

        /// <summary>
        /// Arma el comando; la parte de fecha de T-SQL (dateadd(dd, ...) pasa como texto
        /// </summary>
        static NpgsqlCommand GetCommand(string sQuery, NpgsqlConnection cnn, NpgsqlParameter[] Parametros)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(Regex.Replace(sQuery, @"\b(dateadd|datediff)\s*\(\s*(\w+)\s*,", "$1('$2',", RegexOptions.IgnoreCase), cnn);
            cmd.Parameters.AddRange(Parametros);
            return cmd;
        }
    }
}
