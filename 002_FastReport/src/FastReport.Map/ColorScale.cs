using System;
using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport.Map
{
    /// <summary>
    /// The color scale of a map: the legend of its layers' color ranges.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColorScale
    {
        /// <summary>
        /// Gets or sets whether the scale is shown.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets where the scale is placed.
        /// </summary>
        public ScaleDock Dock { get; set; } = ScaleDock.BottomLeft;

        /// <summary>
        /// Gets or sets the font of the values.
        /// </summary>
        public Font Font { get; set; } = new Font("Tahoma", 8);

        /// <summary>
        /// Gets or sets the color of the values.
        /// </summary>
        public Color TextColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string TitleText { get; set; } = "";

        /// <summary>
        /// Gets or sets the font of the title.
        /// </summary>
        public Font TitleFont { get; set; } = new Font("Tahoma", 8, FontStyle.Bold);

        /// <summary>
        /// Gets or sets the color of the title.
        /// </summary>
        public Color TitleColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Border Border { get; set; } = new Border();

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor
        {
            get { return Border.Color; }
            set { Border.Color = value; }
        }

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase Fill { get; set; } = new SolidFill(Color.White);

        /// <summary>
        /// Gets or sets the format string of the values.
        /// </summary>
        public string Format { get; set; } = "#,0.00";

        /// <summary>
        /// Gets or sets whether the scale is hidden when there is no data.
        /// </summary>
        public bool HideIfNoData { get; set; } = true;

        /// <summary>
        /// Gets or sets the text shown when there is no data.
        /// </summary>
        public string NoDataText { get; set; } = "No data";

        /// <summary>
        /// Draws the scale where <see cref="Dock"/> puts it in the map's rectangle: its title and, as the map's layers
        /// have no values to show, <see cref="NoDataText"/>; nothing when it is hidden or hidden for want of data.
        /// </summary>
        internal void Draw(FRPaintEventArgs e, RectangleF rect)
        {
            if (!Visible || HideIfNoData)
                return;
            using (Font titleFont = new Font(TitleFont.FontFamily, TitleFont.Size * e.ScaleY, TitleFont.Style))
            using (Font font = new Font(Font.FontFamily, Font.Size * e.ScaleY, Font.Style))
            {
                SizeF title = String.IsNullOrEmpty(TitleText) ? SizeF.Empty : e.Graphics.MeasureString(TitleText, titleFont);
                SizeF text = e.Graphics.MeasureString(NoDataText, font);
                float margin = 4 * e.ScaleX;
                float width = Math.Max(title.Width, text.Width) + margin * 2;
                float height = title.Height + text.Height + margin * 2;
                string dock = Dock.ToString();
                float x = dock.EndsWith("Left") ? rect.Left + margin : dock.EndsWith("Right") ? rect.Right - margin - width : rect.Left + (rect.Width - width) / 2;
                float y = dock.StartsWith("Top") ? rect.Top + margin : dock.StartsWith("Bottom") ? rect.Bottom - margin - height : rect.Top + (rect.Height - height) / 2;
                RectangleF box = new RectangleF(x, y, width, height);
                using (Brush brush = Fill.CreateBrush(box))
                    e.Graphics.FillRectangle(brush, box);
                ObjectPainter.DrawBorder(Border, box, e);
                if (!String.IsNullOrEmpty(TitleText))
                    e.Graphics.DrawString(TitleText, titleFont, e.Cache.GetBrush(TitleColor), x + margin, y + margin);
                e.Graphics.DrawString(NoDataText, font, e.Cache.GetBrush(TextColor), x + margin, y + margin + title.Height);
            }
        }
    }
}
