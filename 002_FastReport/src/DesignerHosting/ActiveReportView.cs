using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Utils;
using DesignerEnvironment;
using PageDesignerLayout;
using DesignerControls;

namespace DesignerHosting
{
    /// <summary>
    /// The designer of a report page: the page view with its rulers and the band structure beside it.
    /// </summary>
    public class ActiveReportView : PageDesignerControl
    {
        private readonly PageDesignerSplitContainer container;
        private readonly ReportViewInfo viewInfo;
        /// <summary>
        /// The backing field lets FillObjects reset the zoom without the extra layout pass that the
        /// Zoom setter triggers.
        /// </summary>
        private float zoom = 1;

        /// <summary>
        /// Gets what the designer form does to this view.
        /// </summary>
        public ReportViewInfo GetViewInfo()
        {
            return viewInfo;
        }

        /// <summary>
        /// Gets the page view.
        /// </summary>
        public DesignerPage GetWorkspace()
        {
            return container.GetPageView();
        }

        /// <inheritdoc/>
        public override float Zoom
        {
            get { return zoom; }
            set
            {
                // Setting Zoom lays the page out at once, unless there is no page or the designer
                // is locked.
                zoom = value;
                UpdateContent();
            }
        }

        /// <summary>
        /// Selects the object.
        /// </summary>
        public void SelectObject(Base obj)
        {
            Designer.SelectedObjects.Clear();
            Designer.SelectedObjects.Add(obj);
            Designer.SelectionChanged(null);
        }

        /// <summary>
        /// Marks the report modified.
        /// </summary>
        public void SetModified()
        {
            Designer.SetModified(this, "Change");
        }

        /// <summary>
        /// Gives a new band its name and default height.
        /// </summary>
        public void InitializeBand(BandBase band)
        {
            band.CreateUniqueName();
            // A new band is one centimetre high, with Units.Centimeters giving that length in
            // report units.
            band.Height = Units.Centimeters;
        }

        /// <summary>
        /// Lays the bands out again after bands were added or removed, and marks the report modified.
        /// </summary>
        public void UpdateBands()
        {
            Designer.SetModified(this, "ChangeBands");
        }

        /// <summary>
        /// Refreshes the rulers and the structure.
        /// </summary>
        public void RefreshRulers()
        {
            container.GetHorizontalRuler().Refresh();
            container.GetVerticalRuler().Refresh();
            container.Structure.Refresh();
        }

        /// <inheritdoc/>
        public override void FillObjects(bool resetZoom)
        {
            base.FillObjects(resetZoom);
            if (resetZoom)
                zoom = 1;
            GetWorkspace().UpdateLayout();
        }

        /// <inheritdoc/>
        public override void UpdateContent()
        {
            // Layout is skipped while the designer is locked. The base Unlock calls this method
            // again to catch up.
            if (Page != null && !Designer.IsLocked)
                GetWorkspace().UpdateLayout();
        }

        /// <inheritdoc/>
        public override void SelectionChanged()
        {
            container.Refresh();
        }

        /// <inheritdoc/>
        public override void CancelPaste()
        {
            Designer.InsertionObject = null;
        }

        /// <inheritdoc/>
        public override bool IsInsertingObject()
        {
            return Designer.InsertionObject != null;
        }

        /// <inheritdoc/>
        public override void ZoomPageWidth()
        {
            if (Page != null)
                Zoom = (GetWorkspace().ClientSize.Width - 20) / (Page.Width * UIUtils.DpiMultiplier(this));
        }

        /// <inheritdoc/>
        public override void ZoomWholePage()
        {
            ReportPage page = Page as ReportPage;
            if (page != null)
                Zoom = Math.Min(GetWorkspace().ClientSize.Width - 20, GetWorkspace().ClientSize.Height - 20) /
                    (Math.Max(page.Width, page.PaperHeight * Units.Millimeters) * UIUtils.DpiMultiplier(this));
        }

        /// <inheritdoc/>
        public override void UpdateUIStyle()
        {
            container.ApplyUIStyle();
        }

        /// <inheritdoc/>
        public override FastReport.Forms.DesignerOptionsPage GetOptionsPage()
        {
            return new ReportDesigner.Options.GridAndSnapOptionsPage(this);
        }

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            container.ApplyDeviceScale();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveReportView"/> class.
        /// </summary>
        public ActiveReportView(Designer designer) : base(designer)
        {
            viewInfo = new ReportViewInfo(this);
            container = new PageDesignerSplitContainer(this);
            container.Dock = DockStyle.Fill;
            Controls.Add(container);
        }
    }
}
