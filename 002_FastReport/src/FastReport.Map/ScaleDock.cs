namespace FastReport.Map
{
    /// <summary>
    /// Where a map's color scale is placed.
    /// </summary>
    public enum ScaleDock
    {
        /// <summary>Top left.</summary>
        TopLeft,
        /// <summary>Top center.</summary>
        TopCenter,
        /// <summary>Top right.</summary>
        TopRight,
        /// <summary>Middle left.</summary>
        MiddleLeft,
        /// <summary>Middle right.</summary>
        MiddleRight,
        /// <summary>Bottom left.</summary>
        BottomLeft,
        /// <summary>Bottom center.</summary>
        BottomCenter,
        /// <summary>Bottom right.</summary>
        BottomRight
    }
}
