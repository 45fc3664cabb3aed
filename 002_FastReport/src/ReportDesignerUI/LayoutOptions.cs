namespace ReportDesignerUI
{
    /// <summary>
    /// The layout of the pages panel.
    /// </summary>
    public static class LayoutOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the pages panel shows the "Data" tab before the script.
        /// </summary>
        public static bool Enable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the script editor puts spaces for a tab.
        /// </summary>
        public static bool UseSpaces { get; set; }

        /// <summary>
        /// Gets or sets the width of a tab in the script editor, in characters.
        /// </summary>
        public static int TabSize { get; set; } = 4;
    }
}
