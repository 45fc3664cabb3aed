using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport
{
    /// <summary>
    /// A fill of a tiled image.
    /// </summary>
    public class TextureFill : FillBase
    {
        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets how the image is tiled.
        /// </summary>
        public WrapMode WrapMode { get; set; } = WrapMode.Tile;

        /// <inheritdoc/>
        public override Brush CreateBrush(RectangleF rect)
        {
            if (Image == null)
                return new SolidBrush(Color.Transparent);
            TextureBrush brush = new TextureBrush(Image, WrapMode);
            brush.TranslateTransform(rect.Left, rect.Top);
            return brush;
        }
    }
}
