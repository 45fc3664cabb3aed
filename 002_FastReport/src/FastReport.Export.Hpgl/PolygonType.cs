namespace FastReport.Export.Hpgl
{
    /// <summary>
    /// Whether a figure starts a new polygon or adds to the one drawn before (as the holes of a glyph do).
    /// </summary>
    public enum PolygonType
    {
        /// <summary>A new polygon.</summary>
        Cleared,

        /// <summary>A part of the polygon drawn before.</summary>
        Same
    }
}
