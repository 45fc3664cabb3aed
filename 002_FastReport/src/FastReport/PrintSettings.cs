using System.ComponentModel;

namespace FastReport
{
    /// <summary>
    /// How a report is printed.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PrintSettings
    {
        /// <summary>
        /// Gets or sets the name of the printer ("" = the default printer).
        /// </summary>
        public string Printer { get; set; } = "";
    }
}
