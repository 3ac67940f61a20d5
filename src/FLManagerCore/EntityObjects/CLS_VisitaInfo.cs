namespace FLManagerCore.EntityObjects
{
    /// <summary>
    /// Entidad que representa una visita
    /// </summary>
    public class CLS_VisitaInfo
    {
        /// <summary>
        /// These column names are used when building the visit queries and when inserting.
        /// </summary>
        public class FieldName
        {
            public const string Id = "num_doc";
            public const string Fecha = "Fecha";
            public const string Tipo = "Tipo";
            /// <summary>
            /// The property IdAlumno maps to the column "Id". It also holds a maestro id when Tipo
            /// is Maestro.
            /// </summary>
            public const string IdAlumno = "Id";
        }

        /// <summary>
        /// Clase temporal para manejar los tipos de la visita
        /// </summary>
        public class eTipo
        {
            /// <summary>
            /// These strings are matched exactly, as quoted text, against the Tipo column.
            /// </summary>
            public const string Alumno = "Alumno";
            public const string Maestro = "Maestro";
        }

        /// <summary>
        /// Obtiene o establece el id del la visita
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Obtiene o establece la fecha de la visita
        /// </summary>
        public System.DateTime Fecha { get; set; }

        /// <summary>
        /// Obtiene o establece el tipo de visita
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// Id del alumno
        /// </summary>
        public int IdAlumno { get; set; }

        /// <summary>
        /// Incializa una nueva instancia de la clase <see cref="CLS_VisitaInfo"/>
        /// </summary>
        public CLS_VisitaInfo()
        {
        }
    }
}
