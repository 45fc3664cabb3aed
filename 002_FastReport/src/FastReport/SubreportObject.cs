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
        /// Gives a new subreport its own page, with a data band, at the end of the report.
        /// </summary>
        public override void OnBeforeInsert(int flags)
        {
            ReportPage = new ReportPage();
            Report.Pages.Add(ReportPage);
            ReportPage.CreateUniqueName();
            DataBand data = new DataBand() { Height = Utils.Units.Centimeters * 0.75f };
            data.Parent = ReportPage;
            data.CreateUniqueName();
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public SubreportObject()
        {
            BaseName = "Subreport";
        }
    }
}
