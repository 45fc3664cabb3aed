// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>The library's own texts, which the application may localize.</summary>
    public static class LocalizationKeys
    {
        /// <summary>Occurs when the library needs one of its texts.</summary>
        public static event DotNetBarManager.LocalizeStringEventHandler LocalizeString;

        internal static string Get(string key, string defaultText)
        {
            LocalizeEventArgs e = new LocalizeEventArgs(key, defaultText);
            if (LocalizeString != null)
                LocalizeString(null, e);
            return e.Handled && e.LocalizedValue != null ? e.LocalizedValue : defaultText;
        }
    }
}
