using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Net;
using FastReport.DataVisualization.Charting;
using System.Xml;
using FastReport.Barcode;
using FastReport.Format;
using FastReport.Matrix;
using FastReport.Utils;

namespace FastReport.Import.StimulSoft
{
    /// <summary>
    /// Converts the values of a StimulSoft report (.mrt) to FastReport's.
    /// </summary>
    public static class UnitsConverter
    {
        /// <summary>
        /// Converts "True"/"False" to a bool.
        /// </summary>
        public static bool ConvertBool(string str)
        {
            // Only "true" in any letter case, with or without surrounding blanks, gives true.
            // Anything else, including "1" or "yes", gives false.
            return str.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Converts an invariant number to a float.
        /// </summary>
        public static float ConvertFloat(string str)
        {
            float result;
            // On failure TryParse leaves result at 0, so an empty or malformed value becomes 0
            // instead of throwing.
            float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            return result;
        }

        /// <summary>
        /// Converts an invariant number to an int.
        /// </summary>
        public static int ConvertInt(string str)
        {
            // Math.Round rounds halves to the even neighbour: "2.5" gives 2, "3.5" gives 4, and
            // "abc" gives 0.
            return (int)Math.Round(ConvertFloat(str));
        }

        /// <summary>
        /// Converts a colour: a name, "[r:g:b]", "[a:r:g:b]" or "#rrggbb".
        /// </summary>
        public static Color ConvertColor(string str)
        {
            str = str.Trim();
            if (str.StartsWith("[") && str.EndsWith("]"))
            {
                // The channels inside the brackets are separated by colons. For example,
                // "[255:0:0]" gives red and "[128:255:0:0]" gives half-transparent red, with alpha
                // first. Each channel must be 0 to 255 or Color.FromArgb throws.
                string[] parts = str.Substring(1, str.Length - 2).Split(':');
                int[] channels = Array.ConvertAll(parts, ConvertInt);
                // Exactly four parts are read as a:r:g:b. Any other count is read as r:g:b from
                // the first three parts.
                return channels.Length == 4 ? Color.FromArgb(channels[0], channels[1], channels[2], channels[3]) : Color.FromArgb(channels[0], channels[1], channels[2]);
            }
            if (str.StartsWith("#"))
                return ColorTranslator.FromHtml(str);
            // An unknown name gives a colour whose IsKnownColor is false, and that becomes
            // Transparent. A misspelt name therefore yields no visible colour rather than an
            // error.
            Color color = Color.FromName(str);
            return color.IsKnownColor ? color : Color.Transparent;
        }

        /// <summary>
        /// Converts a brush: a colour, "EmptyBrush", "GradientBrush,start,end,angle",
        /// "GlareBrush,start,end,angle,..." or "HatchBrush,style,fore,back".
        /// </summary>
        public static FillBase ConvertBrush(string str)
        {
            // Colours use ':' inside brackets and never ',', so splitting on commas does not cut a
            // colour apart. The kind names are matched case-sensitively.
            string[] parts = str.Split(',');
            switch (parts[0].Trim())
            {
                case "EmptyBrush":
                    return new SolidFill(Color.Transparent);
                case "GradientBrush":
                // A glare brush is imported as a plain linear gradient, and its fields after the
                // angle are ignored. Both kinds need at least four comma-separated parts.
                case "GlareBrush":
                    LinearGradientFill gradient = new LinearGradientFill();
                    gradient.StartColor = ConvertColor(parts[1]);
                    gradient.EndColor = ConvertColor(parts[2]);
                    gradient.Angle = ConvertInt(parts[3]);
                    return gradient;
                case "HatchBrush":
                    HatchFill hatch = new HatchFill();
                    // Enum.Parse is case-sensitive here and throws on a style name that HatchStyle
                    // does not have.
                    hatch.Style = (HatchStyle)Enum.Parse(typeof(HatchStyle), parts[1].Trim());
                    hatch.ForeColor = ConvertColor(parts[2]);
                    hatch.BackColor = ConvertColor(parts[3]);
                    return hatch;
                case "SolidBrush":
                    return new SolidFill(ConvertColor(parts[1]));
            }
            // Without a kind prefix the whole string is a colour. For example, "Red" or
            // "[0:0:255]" gives a solid fill.
            return new SolidFill(ConvertColor(str));
        }

        /// <summary>
        /// Returns the main colour of a fill.
        /// </summary>
        public static Color ConvertBrushToColor(FillBase fill)
        {
            if (fill is LinearGradientFill)
                return (fill as LinearGradientFill).StartColor;
            if (fill is HatchFill)
                return (fill as HatchFill).ForeColor;
            // A null fill or any other fill type gives Transparent, because 'is' is false for
            // null.
            return fill is SolidFill ? (fill as SolidFill).Color : Color.Transparent;
        }

        /// <summary>
        /// Converts the sides of a border: "None", "All" or a list such as "Top, Left".
        /// </summary>
        public static BorderLines ConvertBorderSides(string str)
        {
            BorderLines lines = BorderLines.None;
            foreach (string side in str.Split(','))
            {
                BorderLines line;
                // Matching ignores case, and unrecognised tokens are skipped. An empty or
                // unrecognised value therefore gives None.
                if (Enum.TryParse(side.Trim(), true, out line))
                    lines |= line;
            }
            return lines;
        }

        /// <summary>
        /// Converts a line style: Solid, Dash, DashDot, DashDotDot, Dot, Double.
        /// </summary>
        public static LineStyle ConvertLineStyle(string str)
        {
            LineStyle style;
            // An unknown or empty style name falls back to Solid.
            return Enum.TryParse(str.Trim(), true, out style) ? style : LineStyle.Solid;
        }

        /// <summary>
        /// Converts a border: "sides;color;size;style;shadow;shadowSize;shadowColor".
        /// </summary>
        public static Border ConvertBorder(string str)
        {
            string[] parts = str.Split(';');
            Border border = new Border();
            // Split always yields at least one part, so only the sides are required. Each missing
            // trailing field keeps the new Border's default; for example, "All;Red" sets only the
            // sides and colour.
            border.Lines = ConvertBorderSides(parts[0]);
            if (parts.Length > 1)
                border.Color = ConvertColor(parts[1]);
            if (parts.Length > 2)
                border.Width = ConvertFloat(parts[2]);
            if (parts.Length > 3)
                border.Style = ConvertLineStyle(parts[3]);
            if (parts.Length > 4)
                border.Shadow = ConvertBool(parts[4]);
            if (parts.Length > 5)
                border.ShadowWidth = ConvertFloat(parts[5]);
            if (parts.Length > 6)
                border.ShadowColor = ConvertColor(parts[6]);
            return border;
        }

        /// <summary>
        /// Converts a dash style of a chart's line.
        /// </summary>
        public static ChartDashStyle ConvertBorderChartDashStyle(string str)
        {
            switch (str.Trim())
            {
                case "Dash":
                    return ChartDashStyle.Dash;
                case "DashDot":
                    return ChartDashStyle.DashDot;
                case "DashDotDot":
                    return ChartDashStyle.DashDotDot;
                case "Dot":
                    return ChartDashStyle.Dot;
                // None maps to NotSet, which MSChartObject.Draw treats as having no border line.
                case "None":
                    return ChartDashStyle.NotSet;
            }
            // Solid and every unrecognised name end here.
            return ChartDashStyle.Solid;
        }

        /// <summary>
        /// Converts a cap style of a line's end.
        /// </summary>
        public static CapStyle ConvertCapStyle(string str)
        {
            CapStyle style;
            return Enum.TryParse(str.Trim(), true, out style) ? style : CapStyle.None;
        }

        /// <summary>
        /// Converts the check style of a check box.
        /// </summary>
        public static CheckedSymbol ConvertCheckSymbol(string str)
        {
            // The check glyphs are folded onto Cross, Plus or Fill, and any other name gives
            // Check.
            switch (str.Trim())
            {
                case "Cross":
                case "CrossRectangle":
                case "CrossCircle":
                    return CheckedSymbol.Cross;
                case "Plus":
                    return CheckedSymbol.Plus;
                case "Rectangle":
                case "Dot":
                case "DotCircle":
                case "DotRectangle":
                    return CheckedSymbol.Fill;
            }
            return CheckedSymbol.Check;
        }

        /// <summary>
        /// Converts a horizontal alignment of text to a content alignment.
        /// </summary>
        public static ContentAlignment ConvertContentAlignment(string str)
        {
            // Only the horizontal part is converted, so the result is always in the middle row.
            switch (str.Trim())
            {
                case "Center":
                    return ContentAlignment.MiddleCenter;
                case "Right":
                    return ContentAlignment.MiddleRight;
            }
            return ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Converts a horizontal alignment of text.
        /// </summary>
        public static HorzAlign ConvertTextAlignmentToHorzAlign(string str)
        {
            // Unknown or empty values give Left.
            switch (str.Trim())
            {
                case "Center":
                    return HorzAlign.Center;
                case "Right":
                    return HorzAlign.Right;
                case "Width":
                    return HorzAlign.Justify;
            }
            return HorzAlign.Left;
        }

        /// <summary>
        /// Converts a vertical alignment of text.
        /// </summary>
        public static VertAlign ConvertTextAlignmentToVertAlign(string str)
        {
            switch (str.Trim())
            {
                case "Center":
                    return VertAlign.Center;
                case "Bottom":
                    return VertAlign.Bottom;
            }
            return VertAlign.Top;
        }

        /// <summary>
        /// Converts a text format (the element's type: NumberFormat, CurrencyFormat, DateFormat, ...).
        /// </summary>
        public static FormatBase ConvertFormat(XmlNode node)
        {
            XmlAttribute type = node.Attributes["type"];
            // Takes the last dotted segment of the type and removes every "Sti" from it; for
            // example, "A.B.StiDateFormat" gives "DateFormat". A missing type attribute gives ""
            // and so a general format.
            switch (type == null ? "" : type.Value.Substring(type.Value.LastIndexOf('.') + 1).Replace("Sti", ""))
            {
                case "NumberFormat":
                    return new NumberFormat();
                case "CurrencyFormat":
                    return new CurrencyFormat();
                case "PercentageFormat":
                    return new PercentFormat();
                case "BooleanFormat":
                    return new BooleanFormat();
                case "DateFormat":
                    DateFormat date = new DateFormat();
                    // node["StringFormat"] is the first child element of that name. Without one,
                    // the format keeps its default pattern.
                    if (node["StringFormat"] != null)
                        date.Format = node["StringFormat"].InnerText;
                    return date;
                case "TimeFormat":
                    TimeFormat time = new TimeFormat();
                    if (node["StringFormat"] != null)
                        time.Format = node["StringFormat"].InnerText;
                    return time;
                case "CustomFormat":
                    CustomFormat custom = new CustomFormat();
                    if (node["StringFormat"] != null)
                        custom.Format = node["StringFormat"].InnerText;
                    return custom;
            }
            return new GeneralFormat();
        }

        /// <summary>
        /// Decodes the character entities of a text.
        /// </summary>
        public static string ConvertRTF(string str)
        {
            // Turns entities such as "&lt;" and "&amp;" back into characters and leaves the rest
            // of the text unchanged.
            return WebUtility.HtmlDecode(str);
        }

        /// <summary>
        /// Converts the report's units.
        /// </summary>
        public static PageUnits ConverPageUnits(string str)
        {
            // Unknown or empty names give Centimeters. GetPixelsInUnit uses the same fallback, so
            // the two stay consistent.
            switch (str.Trim())
            {
                case "Inches":
                    return PageUnits.Inches;
                case "Millimeters":
                    return PageUnits.Millimeters;
                case "HundredthsOfInch":
                    return PageUnits.HundrethsOfInch;
            }
            return PageUnits.Centimeters;
        }

        /// <summary>
        /// Returns the pixels in one report unit.
        /// </summary>
        public static float GetPixelsInUnit(PageUnits unit)
        {
            // Multiplying a length in the given unit by this value gives pixels.
            switch (unit)
            {
                case PageUnits.Inches:
                    return Units.Inches;
                case PageUnits.Millimeters:
                    return Units.Millimeters;
                case PageUnits.HundrethsOfInch:
                    return Units.HundrethsOfInch;
            }
            return Units.Centimeters;
        }

        /// <summary>
        /// Sets the page size of a named paper: A3, A4, A5, B5, Letter, Legal, Executive.
        /// </summary>
        public static void ConvertPaperSize(string str, ReportPage page)
        {
            SizeF size;
            // Sizes are portrait width by height in millimetres. Letter is 8.5 × 11 inches, and
            // 8.5 × 25.4 = 215.9 by 11 × 25.4 = 279.4. A4 and any unknown name give 210 × 297.
            switch (str.Trim())
            {
                case "A3":
                    size = new SizeF(297, 420);
                    break;
                case "A5":
                    size = new SizeF(148, 210);
                    break;
                case "B5":
                    size = new SizeF(176, 250);
                    break;
                case "Letter":
                    size = new SizeF(215.9f, 279.4f);
                    break;
                case "Legal":
                    size = new SizeF(215.9f, 355.6f);
                    break;
                case "Executive":
                    size = new SizeF(184.1f, 266.7f);
                    break;
                default:
                    size = new SizeF(210, 297);
                    break;
            }
            page.PaperWidth = size.Width;
            page.PaperHeight = size.Height;
        }

        /// <summary>
        /// Returns the size of a rectangle "x,y,width,height".
        /// </summary>
        public static Size ConvertSize(string str)
        {
            // Reads parts 2 and 3 of the same "x,y,width,height" string whose parts 0 and 1
            // ConvertPoint reads. For example, "10,20,100.4,50.6" gives 100 × 51. Fewer than four
            // parts throws.
            string[] parts = str.Split(',');
            return new Size(ConvertInt(parts[2]), ConvertInt(parts[3]));
        }

        /// <summary>
        /// Returns the location of a rectangle "x,y,width,height".
        /// </summary>
        public static Point ConvertPoint(string str)
        {
            string[] parts = str.Split(',');
            return new Point(ConvertInt(parts[0]), ConvertInt(parts[1]));
        }

        /// <summary>
        /// Converts a series' type (StiClusteredColumnSeries, StiLineSeries, ...) to a chart type.
        /// </summary>
        public static SeriesChartType ConvertChartType(string str)
        {
            // For example, "X.StiStackedBarSeries" becomes "StackedBar" and so Bar.
            string name = str.Substring(str.LastIndexOf('.') + 1).Replace("Sti", "").Replace("Series", "");
            // The first match wins, so the order of tests matters: "SplineArea" gives Area, not
            // Spline. Contains is case-sensitive, and an unmatched name such as "ClusteredColumn"
            // gives Column.
            if (name.Contains("Doughnut"))
                return SeriesChartType.Doughnut;
            if (name.Contains("Pie"))
                return SeriesChartType.Pie;
            if (name.Contains("Bar"))
                return SeriesChartType.Bar;
            if (name.Contains("Area"))
                return SeriesChartType.Area;
            if (name.Contains("Spline"))
                return SeriesChartType.Spline;
            if (name.Contains("Line"))
                return SeriesChartType.Line;
            if (name.Contains("Bubble"))
                return SeriesChartType.Bubble;
            if (name.Contains("Scatter"))
                return SeriesChartType.Point;
            return SeriesChartType.Column;
        }

        /// <summary>
        /// Sets the barcode kind of a barcode object from a StimulSoft symbology type.
        /// </summary>
        public static void ConvertBarcodeSymbology(string str, BarcodeObject barcode)
        {
            // Only QR codes are carried over; every other symbology becomes Code 128.
            if (str.Contains("QRCode"))
                barcode.Barcode = new BarcodeQR();
            else
                barcode.Barcode = new Barcode128();
        }

        /// <summary>
        /// Returns the aggregate of a cross-tab's summary cell.
        /// </summary>
        public static MatrixAggregateFunction GetMatrixAggregateFunction(XmlNode node)
        {
            // A missing Summary element or an unrecognised value gives Sum.
            if (node["Summary"] == null)
                return MatrixAggregateFunction.Sum;
            switch (node["Summary"].InnerText.Trim())
            {
                case "None":
                    return MatrixAggregateFunction.None;
                case "Average":
                    return MatrixAggregateFunction.Avg;
                case "Min":
                    return MatrixAggregateFunction.Min;
                case "Max":
                    return MatrixAggregateFunction.Max;
                case "Count":
                    return MatrixAggregateFunction.Count;
                case "CountDistinct":
                    return MatrixAggregateFunction.CountDistinct;
            }
            return MatrixAggregateFunction.Sum;
        }
    }
}
