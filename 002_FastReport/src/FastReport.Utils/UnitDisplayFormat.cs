using System;
using System.ComponentModel;
using System.Globalization;

namespace FastReport.Utils
{
    /// <summary>
    /// Shows a size in millimeters as the user reads it ("12.5") and reads it back.
    /// </summary>
    public class UnitDisplayFormat : TypeConverter
    {
        /// <inheritdoc/>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return Convert.ToSingle(value).ToString("0.##", CultureInfo.CurrentCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <inheritdoc/>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        /// <inheritdoc/>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return Converter.StringToFloat((string)value, true);
            return base.ConvertFrom(context, culture, value);
        }
    }
}
