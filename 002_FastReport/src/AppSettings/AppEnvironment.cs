namespace AppSettings
{
    /// <summary>
    /// The kind of cloud files (reports or templates) the cloud dialogs work on.
    /// </summary>
    internal static class AppEnvironment
    {
        private static OpenMode openMode;

        /// <summary>Gets the kind of cloud files.</summary>
        public static OpenMode GetOpenMode()
        {
            return openMode;
        }

        /// <summary>Sets the kind of cloud files.</summary>
        public static void SetOpenMode(OpenMode value)
        {
            openMode = value;
        }

        /// <summary>Gets the caption that names the kind in a title.</summary>
        public static string GetModeCaption()
        {
            return openMode == OpenMode.Template ? " - Templates" : " - Reports";
        }

        /// <summary>Gets the extension of the files: .frx for templates, .fpx for prepared reports.</summary>
        public static string GetFileExtension()
        {
            return openMode == OpenMode.Template ? ".frx" : ".fpx";
        }
    }
}
