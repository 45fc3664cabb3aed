namespace FastReport
{
    /// <summary>
    /// The directions of a watermark's text.
    /// </summary>
    public enum WatermarkTextRotation
    {
        /// <summary>Left to right.</summary>
        Horizontal,
        /// <summary>Bottom to top.</summary>
        Vertical,
        /// <summary>Bottom left to top right.</summary>
        ForwardDiagonal,
        /// <summary>Top left to bottom right.</summary>
        BackwardDiagonal
    }
}
