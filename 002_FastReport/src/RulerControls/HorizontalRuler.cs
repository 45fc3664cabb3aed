using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using DesignerControls;
using DesignerHosting;

namespace RulerControls
{
    /// <summary>
    /// The ruler above the page view: the scale across the page and the selected objects' extent.
    /// </summary>
    internal class HorizontalRuler : RulerControlBase
    {
        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ReportPage page = GetPageDesigner().Page as ReportPage;
            if (page == null || GetWorkspace().IsLocked())
                return;
            Graphics g = e.Graphics;
            float zoom = Designer.ZoomDpi;
            g.FillRectangle(SystemBrushes.Window, Offset, LogicalToDevice(5), page.Width * zoom, Height - LogicalToDevice(10));
            foreach (Base obj in Designer.SelectedObjects)
            {
                ComponentBase c = obj as ComponentBase;
                if (c != null && !(c is PageBase) && c.Page == page)
                {
                    RectangleF r = DesignerPage.GetBounds(c);
                    g.FillRectangle(Brushes.Gainsboro, Offset + r.Left * zoom, LogicalToDevice(5), r.Width * zoom, Height - LogicalToDevice(10));
                }
            }
            PageUnits units = DesignerEnvironment.DesignerSettings.GridOptions.GetUnits();
            float unitSize = (units == PageUnits.Millimeters || units == PageUnits.Centimeters ? Units.Millimeters : Units.TenthsOfInch) * zoom;
            using (Font font = new Font("Tahoma", 6 * UIUtils.FontDpiMultiplier(this)))
            {
                int index = 0;
                for (float x = 0; x < page.Width * zoom; x += unitSize, index++)
                {
                    if (index % 10 == 0 && index > 0)
                    {
                        string text = units == PageUnits.Millimeters ? index.ToString() : units == PageUnits.HundrethsOfInch ? (index * 10).ToString() : (index / 10).ToString();
                        SizeF size = g.MeasureString(text, font);
                        g.DrawString(text, font, SystemBrushes.WindowText, Offset + x - size.Width / 2, (Height - size.Height) / 2);
                    }
                    else if (unitSize >= 3 || index % 5 == 0)
                    {
                        int len = index % 5 == 0 ? LogicalToDevice(4) : LogicalToDevice(2);
                        g.DrawLine(SystemPens.WindowText, Offset + x, Height / 2 - len / 2, Offset + x, Height / 2 + len / 2);
                    }
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ReportPage page = GetPageDesigner().Page as ReportPage;
            if (page == null || GetWorkspace().IsLocked() || e.Button != MouseButtons.Left)
                return;
            float x = (e.X - Offset) / Designer.ZoomDpi;
            if (x < 0 || x > page.Width)
                return;
            if (DesignerEnvironment.DesignerSettings.SnapToGrid)
                x = (int)(x / DesignerEnvironment.DesignerSettings.GridOptions.SnapSize) * DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
            page.Guides.Add(x);
            Designer.SetModified(null, "Change");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalRuler"/> class.
        /// </summary>
        public HorizontalRuler(ActiveReportView reportView) : base(reportView)
        {
        }
    }
}
