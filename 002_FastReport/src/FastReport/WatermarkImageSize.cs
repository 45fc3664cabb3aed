namespace FastReport
{
    /// <summary>
    /// How a watermark's picture is sized.
    /// </summary>
    public enum WatermarkImageSize
    {
        /// <summary>Its own size, at the top left.</summary>
        Normal,
        /// <summary>Its own size, in the center.</summary>
        Center,
        /// <summary>Stretched over the page.</summary>
        Stretch,
        /// <summary>Zoomed to the page, keeping its proportions.</summary>
        Zoom,
        /// <summary>Tiled over the page.</summary>
        Tile
    }
}
