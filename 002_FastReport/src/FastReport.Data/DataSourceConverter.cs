using System;
using System.ComponentModel;
using System.Globalization;

namespace FastReport.Data
{
    /// <summary>
    /// Shows a data source by its name where a property refers to it (the Properties window).
    /// </summary>
    public class DataSourceConverter : ReferenceConverter
    {
        /// <inheritdoc/>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is DataSourceBase)
                return ((DataSourceBase)value).Name;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceConverter"/> class.
        /// </summary>
        public DataSourceConverter() : base(typeof(DataSourceBase))
        {
        }
    }
}
