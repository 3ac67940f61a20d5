using System;

namespace FLManagerCore.EntityObjects
{
    /// <summary>
    /// Entidad que contiene la información del maestro
    /// </summary>
    public class CLS_MaestroInfo
    {
         #region FieldNames

        /// <summary>
        /// These column names are repeated as literals when the DAL reads a row, so the two must
        /// stay equal. Id maps to num_doc and IdEnc maps to cve_enc.
        /// </summary>
        public class FieldName
        {
            public const string IdEnc = "cve_enc";
            public const string Id = "num_doc";
            public const string Nombre = "nombre";
            public const string Telefono = "Telefono";
            public const string Email = "Email";
            public const string FechaNacimiento = "FechaNacimiento";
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
        /// Obtiene o establece el número de teléfono
        /// </summary>
        public string Telefono { get; set; }

        /// <summary>
        /// Obtiene o establece el correo
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Fecha de nacimiento
        /// </summary>
        public DateTime FechaNacimiento { get; set; }

        #endregion

        /// <summary>
        /// Iniicalizar una nueva instancia de la clase <see cref="CLS_MaestroInfo"/>
        /// </summary>
        public CLS_MaestroInfo()
        {
        }
    }
}
