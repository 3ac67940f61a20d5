// Stand-in del framework NASA: catálogo de books (eBook_Catalogo en eBook.sql).
using Npgsql;
using NASA.PROCNASA.DataAccess;

namespace NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer
{
    /// <summary>
    /// Acceso al catálogo de books
    /// </summary>
    public class CLS_MAESTRA
    {
        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Obtiene el nombre de la tabla de encabezado del book; null si el book no está en el catálogo
        /// </summary>
        public string GetHeaderTableName(string BookName)
        {
            return SqlHelper.ExecuteScalar("select TablaEncabezado from eBook_Catalogo where NombreBook = @book",
                ConnectionString, new NpgsqlParameter("book", BookName)) as string;
        }
    }
}
