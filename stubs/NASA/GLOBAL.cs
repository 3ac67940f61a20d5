// Stand-in del framework NASA: configuración global que lee cada DAL de FLManagerCore.
namespace NASA.PROCNASA
{
    /// <summary>
    /// Configuración global del sistema, la establece el programa que usa la librería
    /// </summary>
    public static class GLOBAL
    {
        /// <summary>
        /// Obtiene o establece la configuración del sistema
        /// </summary>
        public static CLS_Config CONFIG { get; set; }
    }

    /// <summary>
    /// Configuración del sistema
    /// </summary>
    public class CLS_Config
    {
        /// <summary>
        /// Obtiene o establece el connectionstring del sistema
        /// </summary>
        public string SystemConnectionString { get; set; }
    }
}
