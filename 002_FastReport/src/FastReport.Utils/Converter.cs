using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace FastReport.Utils
{
    /// <summary>
    /// Converts values to and from the invariant strings that the report file uses.
    /// </summary>
    public static partial class Converter
    {
        /// <summary>
        /// Converts a value to its invariant string.
        /// </summary>
        public static string ToString(object value)
        {
            if (value == null)
                return "";
            if (value is string)
                return (string)value;
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is float)
                return ((float)value).ToString(CultureInfo.InvariantCulture);
            if (value is double)
                return ((double)value).ToString(CultureInfo.InvariantCulture);
            if (value is decimal)
                return ((decimal)value).ToString(CultureInfo.InvariantCulture);
            if (value is Enum)
                return value.ToString();
            if (value is Font)
            {
                Font f = (Font)value;
                string result = (String.IsNullOrEmpty(f.OriginalFontName) ? f.Name : f.OriginalFontName) + ", " + f.Size.ToString(CultureInfo.InvariantCulture) + "pt";
                if (f.Style != FontStyle.Regular)
                    result += ", style=" + f.Style.ToString();
                return result;
            }
            if (value is Type)
                return ((Type)value).FullName;
            if (value is Image)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    ((Image)value).Save(stream, ImageFormat.Png);
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            if (value is FloatCollection)
            {
                StringBuilder sb = new StringBuilder();
                foreach (float f in (FloatCollection)value)
                    sb.Append(sb.Length == 0 ? "" : ",").Append(f.ToString(CultureInfo.InvariantCulture));
                return sb.ToString();
            }
            if (value is string[])
                return String.Join("\r\n", (string[])value);
            if (value is IConvertible)
                return ((IConvertible)value).ToString(CultureInfo.InvariantCulture);
            return TypeDescriptor.GetConverter(value).ConvertToInvariantString(value);
        }

        /// <summary>
        /// Converts an invariant string to a value of the given type.
        /// </summary>
        public static object FromString(Type type, string value)
        {
            if (type == typeof(string))
                return value;
            if (type == typeof(float))
                return float.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(double))
                return double.Parse(value, CultureInfo.InvariantCulture);
            if (type == typeof(decimal))
                return decimal.Parse(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Font))
            {
                string[] parts = value.Split(',');
                float size = parts.Length > 1 ? float.Parse(parts[1].Trim().Replace("pt", ""), CultureInfo.InvariantCulture) : 10;
                FontStyle style = FontStyle.Regular;
                if (parts.Length > 2)
                    style = (FontStyle)Enum.Parse(typeof(FontStyle), value.Substring(value.IndexOf("style=") + 6));
                return new Font(parts[0].Trim(), size, style);
            }
            if (type == typeof(Type))
            {
                Type result = Type.GetType(value);
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (result == null)
                        result = assembly.GetType(value);
                }
                return result;
            }
            if (typeof(Image).IsAssignableFrom(type))
                return String.IsNullOrEmpty(value) ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
            if (type == typeof(FloatCollection))
            {
                FloatCollection list = new FloatCollection();
                foreach (string f in value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    list.Add(float.Parse(f, CultureInfo.InvariantCulture));
                return list;
            }
            if (type == typeof(string[]))
                return value.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            if (typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }

        /// <summary>
        /// Returns the value as text through a type converter of the given type.
        /// </summary>
        public static string ToString(object value, Type converterType)
        {
            return ((TypeConverter)Activator.CreateInstance(converterType)).ConvertToString(value);
        }

        /// <summary>
        /// Returns the value a text stands for, through a type converter of the given type.
        /// </summary>
        public static object FromString(string value, Type converterType)
        {
            return ((TypeConverter)Activator.CreateInstance(converterType)).ConvertFromString(value);
        }

        /// <summary>
        /// Determines whether values of the type can be converted to strings and back.
        /// </summary>
        public static bool CanConvert(Type type)
        {
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(DateTime) ||
                type == typeof(Color) || type == typeof(Font) || type == typeof(Type) || typeof(Image).IsAssignableFrom(type) ||
                type == typeof(FloatCollection) || type == typeof(string[]))
                return true;
            if (!type.IsValueType)
                return false;
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            return converter.CanConvertFrom(typeof(string)) && converter.CanConvertTo(typeof(string));
        }

        /// <summary>
        /// Converts a string to a float, accepting both '.' and ',' as the decimal separator.
        /// </summary>
        public static float StringToFloat(string value, bool removeNonDigit)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '.' || c == ',')
                    sb.Append('.');
                else if (!removeNonDigit || Char.IsDigit(c) || c == '-')
                    sb.Append(c);
            }
            float result;
            float.TryParse(sb.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// Rounds a value to the given number of decimal digits.
        /// </summary>
        public static float DecreasePrecision(float value, int digits)
        {
            return (float)Math.Round(value, digits);
        }

        /// <summary>
        /// Escapes a string for use in XML.
        /// </summary>
        public static string ToXml(string value)
        {
            return System.Security.SecurityElement.Escape(value ?? "");
        }
    }
}
