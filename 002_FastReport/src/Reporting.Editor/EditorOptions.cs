namespace Reporting.Editor
{
    /// <summary>
    /// The script editor's settings.
    /// </summary>
    public static class EditorOptions
    {
        /// <summary>
        /// Gets or sets the number of spaces a tab stands for.
        /// </summary>
        public static int TabSize { get; set; } = 4;
    }
}
