using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    public abstract partial class BandBase
    {
        /// <summary>
        /// Draws the band's caption strip: its name on a tinted background.
        /// </summary>
        public void DrawBandHeader(Graphics g, RectangleF rect, bool drawText)
        {
            using (Brush brush = new SolidBrush(Color.FromArgb(255, 229, 236, 245)))
                g.FillRectangle(brush, rect);
            g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (drawText)
            {
                StringFormat format = new StringFormat();
                format.LineAlignment = StringAlignment.Center;
                format.FormatFlags = StringFormatFlags.NoWrap;
                g.DrawString(Name + ": " + ClassName, DrawUtils.DefaultFont, SystemBrushes.WindowText, rect, format);
            }
        }

        /// <summary>
        /// Makes the band high enough to hold its objects.
        /// </summary>
        public void FixHeight()
        {
            float maxBottom = 0;
            foreach (ReportComponentBase c in Objects)
                if (c.Bottom > maxBottom)
                    maxBottom = c.Bottom;
            if (Height < maxBottom)
                Height = maxBottom;
            if (Height < 0)
                Height = 0;
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            return new BandDesignMenus.BandContextMenu(Report.Designer);
        }

        /// <summary>
        /// Gets a value indicating whether the band may start a new page or print on the page's bottom.
        /// </summary>
        public bool CanStartNewPage()
        {
            return !(this is PageHeaderBand || this is PageFooterBand || this is ColumnHeaderBand || this is ColumnFooterBand || this is OverlayBand);
        }

        /// <summary>
        /// Returns the size a new band of this kind gets: the page's width and one centimeter.
        /// </summary>
        public SizeF GetPreferredSize()
        {
            return new SizeF(Width, Units.Centimeters);
        }
    }
}
