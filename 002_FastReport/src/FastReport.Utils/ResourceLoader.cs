using System.Drawing;
using System.IO;
using System.Reflection;

namespace FastReport.Utils
{
    /// <summary>
    /// Reads the resources embedded in the program assembly.
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// Returns the stream of an embedded resource with the given full name, or null.
        /// </summary>
        public static Stream GetStream(string name)
        {
            return typeof(ResourceLoader).Assembly.GetManifestResourceStream(name);
        }

        /// <summary>
        /// Returns an embedded image from the Images resources, or null.
        /// </summary>
        public static Bitmap GetBitmap(string name)
        {
            // For example, "buttons48.png" is read from
            // "FastReport.Resources.Images.buttons48.png".
            Stream stream = GetStream(ResourceStrings.RootRes + ".Images." + name);
            if (stream == null)
                return null;
            using (stream)
            using (Bitmap source = new Bitmap(stream))
                return new Bitmap(source);
        }
    }
}
