// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies what the chart serializer saves and loads.
    /// </summary>
    [Flags]
    public enum SerializationContents
    {
        Default = 1,
        Data = 2,
        Appearance = 4,
        All = Default | Data | Appearance
    }
}
