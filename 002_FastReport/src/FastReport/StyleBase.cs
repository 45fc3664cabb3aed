using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The look that a style gives to report objects: border, fill, text fill and font,
    /// each applied only if its Apply flag is set.
    /// </summary>
    public class StyleBase : IFRSerializable
    {
        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Border Border { get; set; } = new Border();

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase Fill { get; set; } = new SolidFill();

        /// <summary>
        /// Gets or sets the text fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase TextFill { get; set; } = new SolidFill(Color.Black);

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public Font Font { get; set; } = DrawUtils.DefaultReportFont;

        /// <summary>
        /// Gets or sets whether the border is applied.
        /// </summary>
        public bool ApplyBorder { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the fill is applied.
        /// </summary>
        public bool ApplyFill { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the text fill is applied.
        /// </summary>
        public bool ApplyTextFill { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the font is applied.
        /// </summary>
        public bool ApplyFont { get; set; } = true;

        /// <inheritdoc/>
        public virtual void Serialize(FRWriter writer)
        {
            writer.ItemName = GetType().Name;
            writer.WriteProperties(this);
        }

        /// <inheritdoc/>
        public void Deserialize(FRReader reader)
        {
            reader.ReadProperties(this);
        }
    }
}
