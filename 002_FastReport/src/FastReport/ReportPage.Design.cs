using System.ComponentModel;

namespace FastReport
{
    public partial class ReportPage
    {
        /// <summary>
        /// Gets or sets the vertical guides the designer's horizontal ruler adds, in pixels from the left.
        /// </summary>
        [Browsable(false)]
        public FastReport.Utils.FloatCollection Guides { get; set; } = new FastReport.Utils.FloatCollection();

        /// <summary>
        /// Gives a new page the bands of a new report: a report title, a page header, a data band and a page footer.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();
            ReportTitle = new ReportTitleBand();
            PageHeader = new PageHeaderBand();
            DataBand data = new DataBand();
            data.Parent = this;
            PageFooter = new PageFooterBand();
            foreach (BandBase band in new BandBase[] { ReportTitle, PageHeader, data, PageFooter })
            {
                band.Height = FastReport.Utils.Units.Centimeters * (band == ReportTitle ? 1 : 0.75f);
                if (Report != null)
                    band.CreateUniqueName();
            }
        }

        /// <summary>
        /// Gets the subreport object that prints this page, or null.
        /// </summary>
        [Browsable(false)]
        public SubreportObject Subreport
        {
            get
            {
                if (Report != null)
                    foreach (Base obj in Report.AllObjects)
                        if (obj is SubreportObject && (obj as SubreportObject).ReportPage == this)
                            return obj as SubreportObject;
                return null;
            }
        }
    }
}
