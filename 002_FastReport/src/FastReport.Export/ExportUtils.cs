using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using FastReport.Utils;

namespace FastReport.Export
{
    /// <summary>
    /// Helpers the exports share: page sizes, colors, numbers and text written to streams.
    /// </summary>
    public static class ExportUtils
    {
        /// <summary>
        /// Returns the paper width of the page in millimeters (its height when landscape pages are turned).
        /// </summary>
        public static float GetPageWidth(ReportPage page)
        {
            return page.UnlimitedWidth ? Math.Max(page.PaperWidth, GetContentSize(page).Width / Units.Millimeters + page.LeftMargin + page.RightMargin) : page.PaperWidth;
        }

        /// <summary>
        /// Returns the paper height of the page in millimeters.
        /// </summary>
        public static float GetPageHeight(ReportPage page)
        {
            return page.UnlimitedHeight ? Math.Max(page.PaperHeight, GetContentSize(page).Height / Units.Millimeters + page.TopMargin + page.BottomMargin) : page.PaperHeight;
        }

        private static SizeF GetContentSize(ReportPage page)
        {
            float right = 0;
            float bottom = 0;
            foreach (Base obj in page.AllObjects)
            {
                if (obj is ComponentBase)
                {
                    right = Math.Max(right, ((ComponentBase)obj).AbsRight);
                    bottom = Math.Max(bottom, ((ComponentBase)obj).AbsBottom);
                }
            }
            return new SizeF(right, bottom);
        }

        /// <summary>
        /// Writes a number with a point and at most the given digits after it.
        /// </summary>
        public static string FloatToString(double value, int digits)
        {
            return Math.Round(value, digits).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a number with a point and at most two digits after it.
        /// </summary>
        public static string FloatToString(double value)
        {
            return FloatToString(value, 2);
        }

        /// <summary>
        /// Writes the text to the stream in UTF-8.
        /// </summary>
        public static void Write(Stream stream, string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Writes the text and a line break to the stream in UTF-8.
        /// </summary>
        public static void WriteLine(Stream stream, string value)
        {
            Write(stream, value + "\r\n");
        }

        /// <summary>
        /// Returns two hex digits of a byte.
        /// </summary>
        public static string HexEncode(byte value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// Returns the color as #RRGGBB.
        /// </summary>
        public static string GetHtmlColor(Color color)
        {
            return "#" + HexEncode(color.R) + HexEncode(color.G) + HexEncode(color.B);
        }

        /// <summary>
        /// Returns the color's parts as fractions of 1, "r g b" (as PostScript and PDF write them).
        /// </summary>
        public static string ColorToRGBString(Color color)
        {
            return FloatToString(color.R / 255.0, 3) + " " + FloatToString(color.G / 255.0, 3) + " " + FloatToString(color.B / 255.0, 3);
        }

        /// <summary>
        /// Returns the color of a fill: its own for a solid fill, the start color of a gradient, else transparent.
        /// </summary>
        public static Color GetColor(FillBase fill)
        {
            if (fill is SolidFill)
                return ((SolidFill)fill).Color;
            if (fill is LinearGradientFill)
                return ((LinearGradientFill)fill).StartColor;
            if (fill is GlassFill)
                return ((GlassFill)fill).Color;
            return Color.Transparent;
        }

        /// <summary>
        /// Returns the color that stands for the fill, as <see cref="GetColor"/>.
        /// </summary>
        public static Color GetFillColor(FillBase fill)
        {
            return GetColor(fill);
        }

        /// <summary>
        /// Saves the image as JPEG of the given quality (0..100).
        /// </summary>
        public static void SaveJpeg(Image image, Stream stream, int quality)
        {
            ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.MimeType == "image/jpeg");
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                image.Save(stream, codec, parameters);
            }
        }

        /// <summary>
        /// Returns a path inside a zip package: forward slashes, no leading slash.
        /// </summary>
        public static string NormalizeZipPath(string path)
        {
            return path.Replace('\\', '/').TrimStart('/');
        }

        /// <summary>
        /// Returns the spreadsheet number format ("#,##0.00", "0.00%", "$#,##0.00", a date's pattern) of a value format;
        /// "General" for the others. Currencies may be written as accounting formats.
        /// </summary>
        public static string ConvertFormat(FastReport.Format.FormatBase format, bool currencyToAccounting, bool quoteSymbol)
        {
            FastReport.Format.NumberFormat number = format as FastReport.Format.NumberFormat;
            if (number != null)
            {
                string digits = "#,##0" + (number.DecimalDigits > 0 ? "." + new string('0', number.DecimalDigits) : "");
                if (format is FastReport.Format.PercentFormat)
                    return digits.Substring(2) + "%";
                FastReport.Format.CurrencyFormat currency = format as FastReport.Format.CurrencyFormat;
                if (currency == null)
                    return digits;
                string symbol = quoteSymbol ? "\"" + currency.CurrencySymbol + "\"" : currency.CurrencySymbol;
                return currencyToAccounting ? "_-" + symbol + "* " + digits + "_-" : symbol + digits;
            }
            if (format is FastReport.Format.CustomFormat)
                return ((FastReport.Format.CustomFormat)format).Format;
            return "General";
        }
    }
}
