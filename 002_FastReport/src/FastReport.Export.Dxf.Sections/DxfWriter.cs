using System.Drawing;
using System.Globalization;
using System.Text;

namespace FastReport.Export.Dxf.Sections
{
    /// <summary>
    /// Writes DXF group code/value pairs.
    /// </summary>
    public static class DxfWriter
    {
        private static readonly Color[] colors =
        {
            Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.Gray, Color.Silver
        };

        /// <summary>
        /// Appends a group code and its value, each on its own line.
        /// </summary>
        public static void Pair(StringBuilder sb, int code, string value)
        {
            sb.Append(code).Append('\n').Append(value).Append('\n');
        }

        /// <summary>
        /// Appends a group code and a number.
        /// </summary>
        public static void Pair(StringBuilder sb, int code, float value)
        {
            Pair(sb, code, ((double)value).ToString("0.###", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Returns the AutoCAD color index nearest to the color (7 draws black on white paper).
        /// </summary>
        public static int ColorIndex(Color color)
        {
            int best = 7;
            int distance = int.MaxValue;
            for (int i = 1; i < colors.Length; i++)
            {
                Color c = i == 7 ? Color.Black : colors[i];
                int d = (c.R - color.R) * (c.R - color.R) + (c.G - color.G) * (c.G - color.G) + (c.B - color.B) * (c.B - color.B);
                if (d < distance)
                {
                    distance = d;
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// Returns the name of the line type of a line style.
        /// </summary>
        public static string LineTypeName(LineStyle style)
        {
            switch (style)
            {
                case LineStyle.Dash:
                    return "DASHED";
                case LineStyle.Dot:
                    return "DOT";
                case LineStyle.DashDot:
                    return "DASHDOT";
                case LineStyle.DashDotDot:
                    return "DIVIDE";
                default:
                    return "CONTINUOUS";
            }
        }
    }
}
