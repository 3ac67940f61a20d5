/*
 * Serves teacher lookups: the record comes from a shared CLS_MaestroDAL, and the photo comes from
 * the "Maestro" book's "Foto" attachment, with a bundled image used when none is stored. Visits
 * are registered and counted under the "Maestro" book name. Helper objects are created on each
 * call and copy the connection string held by the shared DAL.
 */
using System;
using FLManagerCore.EntityObjects;
using FLManagerCore.DataLayer;
using NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer;
using NASA.PROCNASA.BusinessLayer;
using System.Drawing;

namespace FLManagerCore.BusinessLayer
{
    public class CLS_MaestroBAL
    {
        CLS_MaestroDAL MaestroDAL;
        /// <summary>
        /// Used both as the book looked up for photos and as the visit Tipo passed to the count
        /// queries.
        /// </summary>
        public const string BookName = "Maestro";

        public string ConnectionString
        {
            get { return MaestroDAL.ConnectionString; }
            set { MaestroDAL.ConnectionString = value; }
        }

        public CLS_MaestroBAL()
        {
            MaestroDAL = new CLS_MaestroDAL();
        }

        public CLS_MaestroInfo GetEntityObject(int Id)
        {
            return MaestroDAL.GetEntityObject(Id);
        }

        public Image GetFotoDelMaestro(int IdEncMaestro)
        {
            CLS_Book mBookBAL = new CLS_Book { ConnectionString = this.ConnectionString };
            int IdBook = mBookBAL.GetId(BookName);
            // A book id of zero or less throws here, so no attachment read runs with an invalid
            // id.
            if (IdBook <= 0) throw new Exception(string.Format("No fue posible encontrar el id del book [{0}]. Revisar que exista el book.", BookName));
            CLS_FileFieldAttachmentBAL imagenGralBAL = new CLS_FileFieldAttachmentBAL { ConnectionString = this.ConnectionString };
            byte[] imageByteArray = imagenGralBAL.GetFileData(IdBook, "E", IdEncMaestro, "Foto");
            // A null result falls back to the placeholder image, so callers get an image rather
            // than null when no photo is stored.
            if (imageByteArray != null)
                return CLS_Image.GetImageFromByteArray(imageByteArray);
            else
                return Properties.Resources.foto_no_disponible;
        }

        public bool RegistraVisita(int IdMaestro)
        {
            // The teacher id goes into the IdAlumno field with Tipo "Maestro"; the visit is
            // inserted only when Exists finds no match, and true is returned either way.
            CLS_VisitaInfo mVisita = new CLS_VisitaInfo { Fecha = DateTime.Now, IdAlumno = IdMaestro, Tipo = BookName };
            CLS_VisitaDAL mVisitaDAL = new CLS_VisitaDAL { ConnectionString = ConnectionString };
            if (!mVisitaDAL.Exists(mVisita)) mVisitaDAL.Insert(mVisita);
            return true;
        }

        public int GetVisitasTotales(int Id)
        {
            // Zero or negative ids throw before the visit DAL is created.
            if (Id <= 0) throw new Exception("Debe especificar el Id del elemento que desea revisar.");

            CLS_VisitaDAL mVisitaDAL = new CLS_VisitaDAL { ConnectionString = ConnectionString };
            return mVisitaDAL.GetVisitasTotales(Id, BookName);
        }

        public int GetVisitasDelMes(int Id)
        {
            if (Id <= 0) throw new Exception("Debe especificar el Id del elemento que desea revisar.");

            CLS_VisitaDAL mVisitaDAL = new CLS_VisitaDAL { ConnectionString = ConnectionString };
            return mVisitaDAL.GetVisitasDelMes(Id, BookName);
        }
    }
}
