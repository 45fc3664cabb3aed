// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// Specifies the frame drawn around a chart.
    /// </summary>
    public enum BorderSkinStyle
    {
        None,
        Emboss,
        Raised,
        Sunken,
        FrameThin1,
        FrameThin2,
        FrameThin3,
        FrameThin4,
        FrameThin5,
        FrameThin6,
        FrameTitle1,
        FrameTitle2,
        FrameTitle3,
        FrameTitle4,
        FrameTitle5,
        FrameTitle6,
        FrameTitle7,
        FrameTitle8
    }
}
