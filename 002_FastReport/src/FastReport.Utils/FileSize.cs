using System.Globalization;

namespace FastReport.Utils
{
    /// <summary>
    /// Writes file sizes for people.
    /// </summary>
    public static class FileSize
    {
        /// <summary>
        /// Returns the size in bytes, KB or MB, whichever reads best.
        /// </summary>
        public static string ConvertToString(long bytes)
        {
            if (bytes < 1024)
                return bytes.ToString(CultureInfo.CurrentCulture) + " B";
            if (bytes < 1024 * 1024)
                return (bytes / 1024.0).ToString("0.#", CultureInfo.CurrentCulture) + " KB";
            return (bytes / 1024.0 / 1024.0).ToString("0.#", CultureInfo.CurrentCulture) + " MB";
        }
    }
}
