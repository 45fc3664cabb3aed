namespace DesignerEnvironment
{
    /// <summary>
    /// The page designer's options: grid, snapping and the look of bands.
    /// </summary>
    public static class DesignerSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether the grid is shown.
        /// </summary>
        public static bool ShowGrid { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether objects snap to the grid.
        /// </summary>
        public static bool SnapToGrid { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether objects snap to other objects' edges.
        /// </summary>
        public static bool SnapToObjects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rulers highlight the bands of the selected objects.
        /// </summary>
        public static bool HighlightSelection { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether each band has a caption strip above it.
        /// </summary>
        public static bool ClassicView { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the preview shifts the overlay band by the page margins.
        /// </summary>
        public static bool ShiftOverlay { get; set; } = true;

        /// <summary>
        /// Gets the grid options.
        /// </summary>
        public static GridOptions GridOptions { get; } = new GridOptions();
    }
}
