using System.ComponentModel;

namespace FastReport
{
    /// <summary>
    /// The columns a data band prints its rows in.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DataBandColumns
    {
        /// <summary>
        /// Gets or sets the number of columns (0 = one column the band's width).
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the column width, in pixels.
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets whether the rows go across, then down.
        /// </summary>
        public ColumnLayout Layout { get; set; }

        /// <summary>
        /// Gets or sets the minimum number of rows in a column.
        /// </summary>
        public int MinRowCount { get; set; }
    }
}
