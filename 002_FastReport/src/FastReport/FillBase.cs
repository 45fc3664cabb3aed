using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The base of the fills of report objects.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class FillBase : IFRSerializable
    {
        /// <summary>
        /// Creates the brush that paints the rectangle with the fill.
        /// </summary>
        public abstract Brush CreateBrush(RectangleF rect);

        /// <summary>
        /// Returns a copy of the fill.
        /// </summary>
        public FillBase Clone()
        {
            return (FillBase)MemberwiseClone();
        }

        /// <inheritdoc/>
        public void Serialize(FRWriter writer)
        {
            writer.WriteProperties(this);
        }

        /// <inheritdoc/>
        public void Deserialize(FRReader reader)
        {
            reader.ReadProperties(this);
        }
    }
}
