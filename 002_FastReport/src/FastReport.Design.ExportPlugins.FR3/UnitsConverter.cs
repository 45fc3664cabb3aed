using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport.Barcode;
using FastReport.Data;
using FastReport.Map;

namespace FastReport.Design.ExportPlugins.FR3
{
    /// <summary>
    /// Converts FastReport .NET values to the values of a FastReport 3 (.fr3) report.
    /// </summary>
    public static class UnitsConverter
    {
        /// <summary>
        /// Converts border lines to the frame's set (left 1, right 2, top 4, bottom 8).
        /// </summary>
        public static string ConvertBorderLines(BorderLines lines)
        {
            return ((int)lines).ToString();
        }

        /// <summary>
        /// Converts a colour to a Delphi TColor ($00BBGGRR; clNone for transparent).
        /// </summary>
        public static string ColorToTColor(Color color)
        {
            if (color.A == 0)
                return "536870911";
            return (color.B << 16 | color.G << 8 | color.R).ToString();
        }

        /// <summary>
        /// Converts a line style to the frame's style.
        /// </summary>
        public static string ConvertLineStyle(LineStyle style)
        {
            return "fs" + style.ToString();
        }

        /// <summary>
        /// Converts a font size in points to Delphi's font height (negative pixels at 96 dpi).
        /// </summary>
        public static string ConvertFontSize(float size)
        {
            return (-(int)System.Math.Round(size * 96 / 72)).ToString();
        }

        /// <summary>
        /// Converts a font style to Delphi's set (bold 1, italic 2, underline 4, strikeout 8).
        /// </summary>
        public static string ConvertFontStyle(FontStyle style)
        {
            return ((int)style).ToString();
        }

        /// <summary>
        /// Converts a horizontal alignment.
        /// </summary>
        public static string ConvertHorzAlign(HorzAlign align)
        {
            return align == HorzAlign.Justify ? "haBlock" : "ha" + align.ToString();
        }

        /// <summary>
        /// Converts a vertical alignment.
        /// </summary>
        public static string ConvertVertAlign(VertAlign align)
        {
            return "va" + align.ToString();
        }

        /// <summary>
        /// Converts a shape kind.
        /// </summary>
        public static string ConvertShapeKind(ShapeKind shape)
        {
            return shape == ShapeKind.RoundRectangle ? "skRoundRectangle" : "sk" + shape.ToString();
        }

        /// <summary>
        /// Converts a barcode kind.
        /// </summary>
        public static string ConvertBarcodeType(BarcodeBase barcode)
        {
            return barcode is BarcodeQR ? "bcCodeQR" : "bcCode128";
        }

        /// <summary>
        /// Converts the checked symbol of a check box.
        /// </summary>
        public static string ConvertCheckedSymbol(CheckedSymbol symbol)
        {
            return symbol == CheckedSymbol.Fill ? "csLineCross" : "cs" + symbol.ToString();
        }

        /// <summary>
        /// Converts the dock of a map's colour scale.
        /// </summary>
        public static string ConvertScaleDock(ScaleDock dock)
        {
            return "sd" + dock.ToString();
        }

        /// <summary>
        /// Converts a dash style to a pen style.
        /// </summary>
        public static string ConvertDashStyle(DashStyle style)
        {
            return style == DashStyle.Custom ? "psSolid" : "ps" + style.ToString();
        }

        /// <summary>
        /// Converts the total function of a map layer.
        /// </summary>
        public static string ConvertTotalType(TotalType type)
        {
            return "ft" + type.ToString();
        }

        /// <summary>
        /// Converts the label kind of a map layer.
        /// </summary>
        public static string ConvertMapLabelKind(MapLabelKind kind)
        {
            return "mlk" + kind.ToString();
        }

        /// <summary>
        /// Converts the palette of a map layer.
        /// </summary>
        public static string ConvertMapPalette(MapPalette palette)
        {
            return "pal" + palette.ToString();
        }
    }
}
