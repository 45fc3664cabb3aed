using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using DesignerEnvironment;
using DesignerHosting;

namespace StructureViews
{
    /// <summary>
    /// The band structure beside the page view: a caption for each band at its height; a click selects the band.
    /// </summary>
    internal class StructureView : Control
    {
        private readonly ActiveReportView reportView;

        /// <summary>
        /// Gets or sets the screen offset of the page's top.
        /// </summary>
        public float Offset { get; set; }

        /// <summary>
        /// Sets the font for the screen's DPI.
        /// </summary>
        public void InitUI()
        {
            Font = UIUtils.LogicalToDevice(this, DrawUtils.DefaultFont, false);
        }

        private BandBase FindBandAt(int y)
        {
            float zoom = reportView.Designer.ZoomDpi;
            foreach (BandBase band in reportView.GetWorkspace().GetBands())
                if (y >= Offset + band.Top * zoom && y < Offset + band.Bottom * zoom)
                    return band;
            return null;
        }

        /// <inheritdoc/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (reportView.GetWorkspace().IsLocked())
                return;
            float zoom = reportView.Designer.ZoomDpi;
            foreach (BandBase band in reportView.GetWorkspace().GetBands())
            {
                int indent = 0;
                for (Base parent = band.Parent; parent is BandBase; parent = parent.Parent)
                    indent += 8;
                RectangleF rect = new RectangleF(4 + indent, Offset + band.Top * zoom, Width - 8 - indent, band.Height * zoom);
                bool selected = reportView.Designer.SelectedObjects.Contains(band);
                e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : Brushes.White, rect);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width, rect.Height);
                e.Graphics.DrawString(band.Name, Font, selected ? SystemBrushes.HighlightText : SystemBrushes.WindowText, rect);
            }
        }

        /// <inheritdoc/>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            BandBase band = FindBandAt(e.Y);
            if (band != null)
                reportView.SelectObject(band);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureView"/> class.
        /// </summary>
        public StructureView(ActiveReportView reportView)
        {
            this.reportView = reportView;
            DoubleBuffered = true;
        }
    }
}
