using DesignerHosting;

namespace DesignerEnvironment
{
    /// <summary>
    /// What the designer form does to the page view it shows: refresh it, undo and redo its changes.
    /// </summary>
    public class ReportViewInfo
    {
        private readonly ActiveReportView view;

        /// <summary>
        /// Refreshes the page view and its rulers.
        /// </summary>
        public void Refresh()
        {
            view.UpdateContent();
        }

        /// <summary>
        /// Deletes the horizontal guides of the page's bands.
        /// </summary>
        public void DeleteHGuides()
        {
            foreach (FastReport.BandBase band in view.GetWorkspace().GetBands())
                band.Guides.Clear();
            view.Designer.SetModified(view, "DeleteHGuides");
        }

        /// <summary>
        /// Deletes the page's vertical guides.
        /// </summary>
        public void DeleteVGuides()
        {
            (view.Page as FastReport.ReportPage).Guides.Clear();
            view.Designer.SetModified(view, "DeleteVGuides");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewInfo"/> class.
        /// </summary>
        public ReportViewInfo(ActiveReportView view)
        {
            this.view = view;
        }
    }
}
