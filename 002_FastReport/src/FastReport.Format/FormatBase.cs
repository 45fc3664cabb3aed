using System.ComponentModel;
using FastReport.Utils;

namespace FastReport.Format
{
    /// <summary>
    /// The base of the value formats of text objects.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class FormatBase : IFRSerializable
    {
        /// <summary>
        /// Returns the value as text in this format.
        /// </summary>
        public abstract string FormatValue(object value);

        /// <summary>
        /// Returns a sample value shown in this format.
        /// </summary>
        public virtual string GetSampleValue()
        {
            return "";
        }

        /// <summary>
        /// Returns a copy of the format.
        /// </summary>
        public FormatBase Clone()
        {
            return (FormatBase)MemberwiseClone();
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
