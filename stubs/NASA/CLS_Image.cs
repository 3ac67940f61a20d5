// Stand-in del framework NASA: imágenes guardadas como arreglo de bytes.
using System.Drawing;
using System.IO;

namespace NASA.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Utilerías de imágenes
    /// </summary>
    public static class CLS_Image
    {
        /// <summary>
        /// Obtiene la imagen del arreglo de bytes
        /// </summary>
        public static Image GetImageFromByteArray(byte[] Datos)
        {
            return Image.FromStream(new MemoryStream(Datos));
        }
    }
}
