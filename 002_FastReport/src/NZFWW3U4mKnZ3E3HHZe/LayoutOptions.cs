namespace NZFWW3U4mKnZ3E3HHZe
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
    }
}
