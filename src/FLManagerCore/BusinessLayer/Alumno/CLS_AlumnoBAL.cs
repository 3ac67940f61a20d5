/*
 * Serves student lookups by creating a data-access object for each request and giving it the
 * connection string held by the shared CLS_AlumnoDAL. Pending remission notes, assigned concepts,
 * the photo and visit counts are each read through their own DAL or book helper, while the student
 * record comes from the shared DAL. The photo lookup first resolves the "Alumno" book id and then
 * reads its "Foto" attachment. Visits are recorded and counted under that same book name.
 */
using System;
using System.Collections.Generic;
using FLManagerCore.DataLayer;
using FLManagerCore.EntityObjects;
using NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer;
using NASA.PROCNASA.BusinessLayer;
using System.Drawing;

namespace FLManagerCore.BusinessLayer
{
	public class CLS_AlumnoBAL
	{
        
		#region Global Declarations
		
		/// <summary>
		/// Created in the constructor and never replaced; it holds the connection string that every
		/// other object created in this class copies.
		/// </summary>
		CLS_AlumnoDAL mAlumnoDAL;
        /// <summary>
        /// Used both to resolve the book id for photos and as the visit Tipo, so visits are stored
        /// and counted under this name.
        /// </summary>
        const string BookName = "Alumno";

        #endregion

        #region Constructors

        public CLS_AlumnoBAL()
		{
            mAlumnoDAL = new CLS_AlumnoDAL();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Reads and writes straight through to the shared DAL; helper objects copy the value when
		/// they are created, so a later change affects only later calls.
		/// </summary>
		public string ConnectionString 
		{
            get { return mAlumnoDAL.ConnectionString; }
            set { mAlumnoDAL.ConnectionString = value; }
		}
		#endregion

		#region Public Methods

        public List<CLS_NotaDeRemisionInfo> GetNotasDeRemisionPendientesDelAlumno(int IdAlumno)
        {
            CLS_NotaDeRemisionDAL mDAL = new CLS_NotaDeRemisionDAL { ConnectionString = this.ConnectionString };
            return mDAL.GetNotasDeRemisionPendientesDelAlumno(IdAlumno);
        }

        public List<CLS_AlumnoConceptoInfo> GetConceptosDelAlumno(int IdAlumno)
        {
            CLS_AlumnoConceptoDAL mDAL = new CLS_AlumnoConceptoDAL { ConnectionString = this.ConnectionString };
            return mDAL.FindBy(new CLS_AlumnoConceptoInfo { Alumno = IdAlumno });
        }

        /// <summary>
        /// Joins the concepts with ", ", so concepts A and B give "A, B", and a null or empty list
        /// gives an empty string. The separator is added only once the text is non-empty, so an
        /// empty first concept leaves no leading comma before the next one.
        /// </summary>
        public string GetDescripcionConceptosDelAlumno(int IdAlumno)
        {
            string descripcion = "";
            List<CLS_AlumnoConceptoInfo> conceptos = GetConceptosDelAlumno(IdAlumno);
            if (conceptos != null && conceptos.Count > 0)
            {
                foreach(CLS_AlumnoConceptoInfo cpto in conceptos)
                {
                    if (!string.IsNullOrEmpty(descripcion)) descripcion += ", ";
                    descripcion += cpto.Concepto;
                }
            }
            return descripcion;
        }

        public Image GetFotoDelAlumno(int IdEncAlumno)
        {
            CLS_Book mBookBAL = new CLS_Book { ConnectionString = this.ConnectionString };
            int IdBook = mBookBAL.GetId(BookName);
            // A missing book, meaning an id of zero or less, stops the lookup before any
            // attachment query runs with that id.
            if (IdBook <= 0) throw new Exception(string.Format("No fue posible encontrar el id del book [{0}]. Revisar que exista el book.", BookName));
            CLS_FileFieldAttachmentBAL imagenGralBAL = new CLS_FileFieldAttachmentBAL { ConnectionString = this.ConnectionString };
            byte[] imageByteArray = imagenGralBAL.GetFileData(IdBook, "E", IdEncAlumno, "Foto");
            // When no data is stored, the bundled placeholder image is returned instead of null.
            if (imageByteArray != null)
                return CLS_Image.GetImageFromByteArray(imageByteArray);
            else
                return Properties.Resources.foto_no_disponible;
        }

        public bool RegistraVisita(int IdAlumno)
        {
            CLS_VisitaInfo mVisita = new CLS_VisitaInfo { Fecha = DateTime.Now, IdAlumno = IdAlumno, Tipo = BookName };
            CLS_VisitaDAL mVisitaDAL = new CLS_VisitaDAL { ConnectionString = ConnectionString };
            // Inserts only when no matching visit exists; the method returns true whether or not a
            // row was written.
            if (!mVisitaDAL.Exists(mVisita)) mVisitaDAL.Insert(mVisita);
            return true;
        }

        public int GetVisitasTotales(int Id)
        {
            // Rejects zero or negative ids before any data-access object is created.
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

        public CLS_AlumnoInfo GetEntityObject(int Id)
        {
            return mAlumnoDAL.GetEntityObject(Id);
        }

        #endregion
    }
	
}
