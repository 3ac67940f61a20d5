using System;

namespace FLManagerCore.EntityObjects
{
    /// <summary>
    /// Entidad que representa la NotaDeRemision del book de las flores
    /// </summary>
    public class CLS_NotaDeRemisionInfo
    {
        /// <summary>
        /// Nombres de los campos en BD
        /// </summary>
        public class FieldName
        {
            /// <summary>
            /// These column names are used in query text and as row literals in the DAL. Id maps to
            /// num_doc.
            /// </summary>
            public const string Id = "num_doc";
            public const string FechaAlta = "FHA_Alta";
            /// <summary>
            /// This column feeds the property NombreSocio, whose name differs from the column.
            /// </summary>
            public const string NombreDeSocio = "NombreDeSocio";
            public const string FechaDeRemision = "FechaDeRemision";
            public const string IdSocio = "IdSocio";
            /// <summary>
            /// Total maps to TOT_Importe. The pending-notes query subtracts the paid amount from
            /// this column.
            /// </summary>
            public const string Total = "TOT_Importe";
            public const string Informacion = "Informacion";
            public const string IdAlumno = "IdAlumno";
            public const string NombreAlumno = "NombreAlumno";
            public const string Automatica = "Automatica";
        }

        /// <summary>
        /// Obtiene o establece el id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Obtiene o establece la fecha de alta
        /// </summary>
        public DateTime FechaAlta { get; set; }

        /// <summary>
        /// Obtiene o establece el nombre del socio de la nota de remisión
        /// </summary>
        public string NombreSocio { get; set; }

        /// <summary>
        /// Obtiene o establece la fecha de la nota de remisión
        /// </summary>
        public DateTime FechaDeRemision { get; set; }

        /// <summary>
        /// Obtiene o establece el id del socio
        /// </summary>
        public int IdSocio { get; set; }

        /// <summary>
        /// Obtiene o establece el importe de la nota de remisión
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// Obtiene o establece la información de la nota de remisión
        /// </summary>
        public string Informacion { get; set; }

        /// <summary>
        /// Obtiene o establece el id del alumno
        /// </summary>
        public int IdAlumno { get; set; }

        /// <summary>
        /// Obtiene o establece el nombre del alumno
        /// </summary>
        public string NombreAlumno { get; set; }

        /// <summary>
        /// This stays false when the Automatica column is DBNull.
        /// </summary>
        public bool Automatica { get; set; }
        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="CLS_NotaDeRemisionInfo"/>
        /// </summary>
        public CLS_NotaDeRemisionInfo()
        {
        }
    }
}
