using System.ComponentModel;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The columns of a report page.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PageColumns
    {
        /// <summary>
        /// Gets or sets the number of columns.
        /// </summary>
        public int Count { get; set; } = 1;

        /// <summary>
        /// Gets or sets the column width, in millimeters.
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// Gets or sets the left positions of the columns, in millimeters.
        /// </summary>
        public FloatCollection Positions { get; set; } = new FloatCollection();
    }
}
