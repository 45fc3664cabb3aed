using System.ComponentModel;

namespace FastReport
{
    /// <summary>
    /// The hyperlink of a report object.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Hyperlink
    {
        /// <summary>
        /// Gets or sets what the hyperlink points to.
        /// </summary>
        public HyperlinkKind Kind { get; set; }

        /// <summary>
        /// Gets or sets the expression that gives the value.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.ExpressionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets or sets the value (an address, page number or bookmark).
        /// </summary>
        public string Value { get; set; } = "";

        /// <summary>
        /// Gets or sets the separator of several values.
        /// </summary>
        public string ValuesSeparator { get; set; } = ";";

        /// <summary>
        /// Gets or sets the name of the report page a DetailPage hyperlink shows.
        /// </summary>
        public string DetailPageName { get; set; } = "";
    }
}
