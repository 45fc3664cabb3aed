using System.ComponentModel;
namespace FastReport
{
    /// <summary>
    /// An object that prints another page of the report in its place.
    /// </summary>
    public class SubreportObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the page printed.
        /// </summary>
        [Editor(typeof(SubreportEditors.SubreportEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ReportPage ReportPage { get; set; }

        /// <summary>
        /// Gets or sets whether the page is printed on the parent band instead of after it.
        /// </summary>
        public bool PrintOnParent { get; set; }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public SubreportObject()
        {
            BaseName = "Subreport";
        }
    }
}
