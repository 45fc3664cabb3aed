namespace FastReport
{
    /// <summary>
    /// How the page view marks the selected objects.
    /// </summary>
    public enum MarkerStyle
    {
        /// <summary>A rectangle with handles.</summary>
        Rectangle,
        /// <summary>The corners only.</summary>
        Corners
    }
}
