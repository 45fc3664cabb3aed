using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport.Barcode
{
    /// <summary>
    /// The base of the barcode kinds of a <see cref="BarcodeObject"/>.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class BarcodeBase : IFRSerializable
    {
        /// <summary>
        /// Gets or sets the color of the bars.
        /// </summary>
        public Color Color { get; set; } = Color.Black;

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
