namespace FastReport.Map
{
    /// <summary>
    /// Where a map layer's shapes come from.
    /// </summary>
    public enum SpatialSource
    {
        /// <summary>The layer's shapefile.</summary>
        ShapeFile,
        /// <summary>Data the program gives.</summary>
        ApplicationData
    }
}
