using System.Drawing;
using System.IO;

namespace FastReport.Utils
{
    /// <summary>
    /// Converts stored data to objects.
    /// </summary>
    public static class FRConvert
    {
        /// <summary>
        /// Reads an image from its file bytes.
        /// </summary>
        public static Image ToImage(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
