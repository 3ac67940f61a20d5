using System;

namespace FLManagerCore.EntityObjects
{
    /// <summary>
    /// Entidad que representa al alumno
    /// </summary>
    public class CLS_AlumnoInfo
    {
        #region FieldNames

        /// <summary>
        /// These column names are used in query text, and the DAL repeats them as literals when
        /// reading rows. A change here must be matched there. Id maps to num_doc and IdEnc maps to
        /// cve_enc.
        /// </summary>
        public class FieldName
        {
            public const string IdEnc = "cve_enc";
            public const string Id = "num_doc";
            public const string Nombre = "nombre";
            /// <summary>
            /// The column is spelled "direccin", exactly as the DAL reads it.
            /// </summary>
            public const string Direccion = "direccin";
            public const string Email = "Email";
            /// <summary>
            /// DiaCorte stays 0 when the column is DBNull.
            /// </summary>
            public const string DiaCorte = "DiaCorte";
            public const string Celular = "Celular";
            public const string FechaNacimiento = "FechaNacimiento";
            public const string Telefono = "Telefono";
            public const string Estatus = "Estatus";
        }

        #endregion

        #region Propiedades
         
        /// <summary>
        /// Obtiene o establece el Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Obtiene o establece el IdEnc
        /// </summary>
        public int IdEnc { get; set; }

        /// <summary>
        /// Obtiene o establece el nombre
        /// </summary>
        public string Nombre { get; set; }

        /// <summary>
        /// Obtiene o establece la dirección
        /// </summary>
        public string Direccion { get; set; }

        /// <summary>
        /// Obtiene o establece el correo
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Obtiene o establece el día de corte
        /// </summary>
        public int DiaCorte { get; set; }

        /// <summary>
        /// Obtiene o establece el celular
        /// </summary>
        public string Celular { get; set; }

        /// <summary>
        /// Fecha de nacimiento
        /// </summary>
        public DateTime FechaNacimiento { get; set; }

        /// <summary>
        /// Obtiene o establece el número de teléfono
        /// </summary>
        public string Telefono { get; set; }

        /// <summary>
        /// Obtiene o establece el estatus del alumno
        /// </summary>
        public string Estatus { get; set; }

        #endregion

        /// <summary>
        /// Iniicalizar una nueva instancia de la clase <see cref="CLS_AlumnoInfo"/>
        /// </summary>
        public CLS_AlumnoInfo()
        {
        }
    }
}
