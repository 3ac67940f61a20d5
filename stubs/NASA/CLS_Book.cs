// Stand-in del framework NASA: books del catálogo y sus archivos guardados (eBook_Catalogo y eBook_Archivos en eBook.sql).
using System;
using Npgsql;
using NASA.PROCNASA.DataAccess;

namespace NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Book del catálogo
    /// </summary>
    public class CLS_Book
    {
        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Obtiene el id del book; 0 si no está en el catálogo
        /// </summary>
        public int GetId(string BookName)
        {
            object objResult = SqlHelper.ExecuteScalar("select IdBook from eBook_Catalogo where NombreBook = @book",
                ConnectionString, new NpgsqlParameter("book", BookName));
            return objResult == null ? 0 : Convert.ToInt32(objResult);
        }
    }

    /// <summary>
    /// Archivos guardados en los campos de un book
    /// </summary>
    public class CLS_FileFieldAttachmentBAL
    {
        /// <summary>
        /// Obtiene o establece el connectionstring
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Obtiene el archivo del campo; null si no hay archivo
        /// </summary>
        /// <param name="IdBook">Id del book</param>
        /// <param name="Tipo">"E" para el encabezado</param>
        /// <param name="IdEnc">cve_enc del registro</param>
        /// <param name="FieldName">Nombre del campo</param>
        public byte[] GetFileData(int IdBook, string Tipo, int IdEnc, string FieldName)
        {
            return SqlHelper.ExecuteScalar("select Datos from eBook_Archivos where IdBook = @book and Tipo = @tipo and cve_enc = @enc and Campo = @campo",
                ConnectionString, new NpgsqlParameter("book", IdBook), new NpgsqlParameter("tipo", Tipo),
                new NpgsqlParameter("enc", IdEnc), new NpgsqlParameter("campo", FieldName)) as byte[];
        }
    }
}
