namespace ReportXmlExport
{
    /// <summary>
    /// Drawing settings shared by the vector page writers.
    /// </summary>
    public static class SvgCanvas
    {
        /// <summary>
        /// The dash patterns of lines.
        /// </summary>
        public enum DashType
        {
            /// <summary>A solid line.</summary>
            Solid,

            /// <summary>Dashes.</summary>
            Dash,

            /// <summary>Dots.</summary>
            Dot,

            /// <summary>No pattern given.</summary>
            None
        }
    }
}
