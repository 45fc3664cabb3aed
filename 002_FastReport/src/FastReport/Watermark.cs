using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// A text and a picture printed behind or over the contents of each page.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Watermark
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
