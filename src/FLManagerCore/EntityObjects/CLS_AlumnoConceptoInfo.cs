using System;

namespace FLManagerCore.EntityObjects
{
    /// <summary>
    /// Entidad para representar la cveinfo de un concepto generado por el alumno.
    /// </summary>
    public class CLS_AlumnoConceptoInfo
    {
        /// <summary>
        /// Nombres de los campos en BD
        /// </summary>
        public class FieldName
        {
            /// <summary>
            /// These column names are used in query text. The DAL also reads the same strings as
            /// literals, so renaming one means changing both places. Id maps to num_doc.
            /// </summary>
            public const string Id = "num_doc";
            public const string Concepto = "Concepto";
            public const string Periodicidad = "Periodicidad"; 
            public const string Alumno = "Alumno";
            public const string Precio = "Precio";
            public const string Importe = "Importe";
            /// <summary>
            /// The properties PorcentajeDescuento and UltimaFechaCargada map to the shortened
            /// columns PorcDescuento and UltFhaCargada.
            /// </summary>
            public const string PorcentajeDescuento = "PorcDescuento";
            public const string Descuento = "Descuento";
            public const string UltimaFechaCargada = "UltFhaCargada";
        }


        /// <summary>
        /// Obtiene o establece el id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Obtiene o establece el nombre del concepto
        /// </summary>
        public string Concepto { get; set; }

        /// <summary>
        /// Obtiene o establece a que fecha pertenece
        /// </summary>
        public string Periodicidad { get; set; }

        /// <summary>
        /// Obtiene o establece el alumno
        /// </summary>
        public int Alumno { get; set; }

        /// <summary>
        /// Obtiene o establece el precio
        /// </summary>
        public decimal Precio { get; set; }
        /// <summary>
        /// Obtiene o establece el pago
        /// </summary>
        public decimal Importe { get; set; }

        /// <summary>
        /// Obtiene o establece el porcentaje de descuento
        /// </summary>
        public decimal PorcentajeDescuento { get; set; }
    
        /// <summary>
        /// Obtiene o establece el importe de descuento
        /// </summary>
        public decimal Descuento { get; set; }

        /// <summary>
        /// Ula la última fecha que se ha cargado este concepto
        /// </summary>
        public DateTime UltimaFechaCargada { get; set; }

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="CLS_AlumnoConceptoInfo"/>
        /// </summary>
        public CLS_AlumnoConceptoInfo()
        {
        }
    }
}
