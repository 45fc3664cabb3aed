using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// A text and a picture printed behind or over the contents of each page.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class Watermark
    {
        /// <summary>
        /// Gets or sets whether the watermark is printed.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the watermark text.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>
        /// Gets or sets the text font.
        /// </summary>
        public Font Font { get; set; } = new Font("Arial", 60);

        /// <summary>
        /// Gets or sets the text fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase TextFill { get; set; } = new SolidFill(Color.FromArgb(40, Color.Gray));

        /// <summary>
        /// Gets or sets the text direction.
        /// </summary>
        public WatermarkTextRotation TextRotation { get; set; } = WatermarkTextRotation.ForwardDiagonal;

        /// <summary>
        /// Gets or sets whether the text is printed over the page contents.
        /// </summary>
        public bool ShowTextOnTop { get; set; } = true;

        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets how the picture is sized.
        /// </summary>
        public WatermarkImageSize ImageSize { get; set; } = WatermarkImageSize.Zoom;

        /// <summary>
        /// Gets or sets the picture transparency (0..1).
        /// </summary>
        public float ImageTransparency { get; set; }

        /// <summary>
        /// Gets or sets whether the picture is printed over the page contents.
        /// </summary>
        public bool ShowImageOnTop { get; set; }

        /// <summary>
        /// Draws the picture in the rectangle, sized as <see cref="ImageSize"/> says, with its transparency.
        /// </summary>
        public void DrawImage(FRPaintEventArgs e, RectangleF rect, Report report, bool isPrinting)
        {
            if (Image == null)
                return;
            rect = new RectangleF(rect.Left * e.ScaleX, rect.Top * e.ScaleY, rect.Width * e.ScaleX, rect.Height * e.ScaleY);
            float w = Image.Width * e.ScaleX;
            float h = Image.Height * e.ScaleY;
            RectangleF dest = rect;
            if (ImageSize == WatermarkImageSize.Zoom)
            {
                float k = Math.Min(rect.Width / Image.Width, rect.Height / Image.Height);
                dest = new RectangleF(rect.Left + (rect.Width - Image.Width * k) / 2, rect.Top + (rect.Height - Image.Height * k) / 2, Image.Width * k, Image.Height * k);
            }
            else if (ImageSize == WatermarkImageSize.Center)
                dest = new RectangleF(rect.Left + (rect.Width - w) / 2, rect.Top + (rect.Height - h) / 2, w, h);
            else if (ImageSize == WatermarkImageSize.Normal)
                dest = new RectangleF(rect.Left, rect.Top, w, h);
            using (ImageAttributes attributes = new ImageAttributes())
            {
                ColorMatrix matrix = new ColorMatrix();
                matrix.Matrix33 = 1 - ImageTransparency;
                attributes.SetColorMatrix(matrix);
                if (ImageSize == WatermarkImageSize.Tile)
                {
                    for (float y = rect.Top; y < rect.Bottom; y += h)
                        for (float x = rect.Left; x < rect.Right; x += w)
                            e.Graphics.DrawImage(Image, new Rectangle((int)x, (int)y, (int)w, (int)h), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
                }
                else
                    e.Graphics.DrawImage(Image, new Rectangle((int)dest.X, (int)dest.Y, (int)dest.Width, (int)dest.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        /// <summary>
        /// Draws the text in the middle of the rectangle, turned as <see cref="TextRotation"/> says.
        /// </summary>
        public void DrawText(FRPaintEventArgs e, RectangleF rect, Report report, bool isPrinting)
        {
            if (String.IsNullOrEmpty(Text))
                return;
            rect = new RectangleF(rect.Left * e.ScaleX, rect.Top * e.ScaleY, rect.Width * e.ScaleX, rect.Height * e.ScaleY);
            float angle = 0;
            if (TextRotation == WatermarkTextRotation.Vertical)
                angle = 270;
            else if (TextRotation == WatermarkTextRotation.ForwardDiagonal)
                angle = 360 - (float)(Math.Atan(rect.Height / rect.Width) * 180 / Math.PI);
            else if (TextRotation == WatermarkTextRotation.BackwardDiagonal)
                angle = (float)(Math.Atan(rect.Height / rect.Width) * 180 / Math.PI);
            GraphicsState state = e.Graphics.Save();
            e.Graphics.TranslateTransform(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            e.Graphics.RotateTransform(angle);
            using (Font font = new Font(Font.FontFamily, Font.Size * e.ScaleY, Font.Style))
            using (StringFormat format = new StringFormat())
            {
                SizeF size = e.Graphics.MeasureString(Text, font);
                RectangleF textRect = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                using (Brush brush = TextFill.CreateBrush(textRect))
                    e.Graphics.DrawString(Text, font, brush, textRect, format);
            }
            e.Graphics.Restore(state);
        }

        /// <summary>
        /// Returns a copy of the watermark.
        /// </summary>
        public Watermark Clone()
        {
            Watermark result = (Watermark)MemberwiseClone();
            result.TextFill = TextFill.Clone();
            return result;
        }
    }
}
