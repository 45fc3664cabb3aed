/*
 * Turns report, chart, drawing and Windows Forms values into display text. The numeric methods
 * print the number with the current culture's default ToString and append a suffix fetched from
 * StringTable by a fixed id. The enum methods run a chain of equality tests and return the
 * StringTable text for the first match, or a fallback id when nothing matches. The methods are
 * static, keep no state and can be called in any order. Many ids recur across methods:
 * GradientStyle.Center, HorzAlign.Center and StringAlignment.Center, for example, all yield the
 * text of one shared id.
 */
using FastReport;
using FastReport.DataVisualization.Charting;
using Localization4;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReportFormatting
{
    /// <summary>
    /// The class holds no fields, so each result depends only on the argument and on what
    /// StringTable returns for the fixed ids.
    /// </summary>
    internal static class ValueFormatter
    {
        /// <summary>
        /// Every method here carries NoInlining, so the JIT keeps each one as a real call instead
        /// of folding its body into the callers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatFloatAsMillimeters(float a)
        {
            // The value is divided by the RDL import's Millimeter size factor before formatting,
            // so an input equal to that factor prints as "1" followed by the suffix. The digits
            // and decimal separator follow the current culture, and NaN or infinity print as the
            // culture's symbols plus the suffix.
            return (a / FastReport.Import.RDL.SizeUnitsP.Millimeter).ToString() + StringTable.GetString(6654);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatFloatWithUnitSuffix(float a)
        {
            // This uses the same suffix id as FormatFloatAsMillimeters but does no division, so
            // the number is printed exactly as passed.
            return a.ToString() + StringTable.GetString(6654);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string BoolToLowerString(bool a)
        {
            // bool.ToString gives "True" or "False". Lowering it makes the result exactly "true"
            // or "false", and neither word has a letter whose lower case changes with the culture.
            return a.ToString().ToLower();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatIntWithSuffix(int a)
        {
            // This uses suffix id 6684, which FormatFloatWithSuffix shares, not the 6654 suffix of
            // the float helpers above. A negative value keeps the culture's minus sign.
            return a.ToString() + StringTable.GetString(6684);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ColorToName(Color a)
        {
            // ToKnownColor returns 0 for any colour that is not a KnownColor member, such as one
            // built with Color.FromArgb or Color.Empty. For example, Color.FromArgb(255, 0, 0) has
            // the Name "ffff0000", so it returns "Red" only through this branch, and every other
            // unnamed ARGB colour returns "Red" as well.
            if (a.ToKnownColor() == 0)
            {
                return Color.Red.Name;
            }
            // Known colours, including system colours such as Control, return their own name.
            return a.Name;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string LineStyleToString(LineStyle a)
        {
            // Only Dot, Dash and Double get their own text. Every other LineStyle value, Solid
            // included, falls through to id 46678.
            if (a == LineStyle.Dot)
            {
                // Dot and Dash reuse the ids that ChartDashStyleToString uses, so both mappings
                // show the same text for these two styles.
                return StringTable.GetString(276418);
            }
            if (a == LineStyle.Dash)
            {
                return StringTable.GetString(276434);
            }
            if (a == LineStyle.Double)
            {
                return StringTable.GetString(26386);
            }
            return StringTable.GetString(46678);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GradientStyleToString(GradientStyle a)
        {
            // GradientStyle.None and any value not listed here reach fallback id 75170, which
            // TickMarkStyleToString also uses for its unmatched cases.
            if (a == GradientStyle.Center)
            {
                // This id, 145042, is the same one the centre cases of the alignment mappings
                // below return.
                return StringTable.GetString(145042);
            }
            if (a == GradientStyle.DiagonalLeft)
            {
                return StringTable.GetString(289140);
            }
            if (a == GradientStyle.DiagonalRight)
            {
                return StringTable.GetString(289168);
            }
            if (a == GradientStyle.HorizontalCenter)
            {
                return StringTable.GetString(289198);
            }
            if (a == GradientStyle.LeftRight)
            {
                return StringTable.GetString(289096);
            }
            if (a == GradientStyle.TopBottom)
            {
                return StringTable.GetString(289118);
            }
            if (a == GradientStyle.VerticalCenter)
            {
                return StringTable.GetString(289234);
            }
            return StringTable.GetString(75170);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FontStyleToString(FontStyle a)
        {
            // FontStyle is a flags enum and this test checks equality, so only plain Italic
            // matches. Bold | Italic, Regular and Bold all get id 24528.
            if (a == FontStyle.Italic)
            {
                return StringTable.GetString(106060);
            }
            return StringTable.GetString(24528);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FontFamilyName(FontFamily a)
        {
            // FontFamily is a reference type, so a null argument throws NullReferenceException
            // here instead of returning text.
            return a.Name;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string HorizontalAlignToString(HorzAlign a)
        {
            // HorzAlign.Left and Justify both end at id 21796. StringAlignment.Near and the
            // left-side ContentAlignment values produce the same text.
            if (a == HorzAlign.Center)
            {
                return StringTable.GetString(145042);
            }
            if (a == HorzAlign.Right)
            {
                return StringTable.GetString(144028);
            }
            return StringTable.GetString(21796);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string VerticalAlignToString(VertAlign a)
        {
            // Top is the fallback, so VertAlign.Top shares id 21808 with the top-row
            // ContentAlignment values.
            if (a == VertAlign.Center)
            {
                return StringTable.GetString(276496);
            }
            if (a == VertAlign.Bottom)
            {
                return StringTable.GetString(144042);
            }
            return StringTable.GetString(21808);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string RotationToString(int a)
        {
            // Only an exact 90 matches and gets id 289576. Angles of 0, 180, 270 and -90 all get
            // id 490962.
            if (a == 90)
            {
                return StringTable.GetString(289576);
            }
            return StringTable.GetString(490962);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string FormatFloatWithSuffix(float a)
        {
            // This is the float counterpart of FormatIntWithSuffix and uses the same suffix id.
            // For example, 2.5f prints as "2.5" or "2,5" depending on the culture.
            return a.ToString() + StringTable.GetString(6684);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string PictureBoxSizeModeToString(PictureBoxSizeMode a)
        {
            // Normal and CenterImage are not tested, so both yield id 29780.
            if (a == PictureBoxSizeMode.AutoSize)
            {
                return StringTable.GetString(24482);
            }
            if (a == PictureBoxSizeMode.StretchImage)
            {
                return StringTable.GetString(289590);
            }
            if (a == PictureBoxSizeMode.Zoom)
            {
                return StringTable.GetString(490976);
            }
            return StringTable.GetString(29780);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string SeriesChartTypeToString(SeriesChartType a)
        {
            // Six chart types are listed. Every other SeriesChartType value, Column and Spline
            // among them, yields id 50898, which is also the LegendStyle fallback.
            if (a == SeriesChartType.Area)
            {
                return StringTable.GetString(53964);
            }
            if (a == SeriesChartType.Bar)
            {
                return StringTable.GetString(69986);
            }
            if (a == SeriesChartType.Doughnut)
            {
                return StringTable.GetString(70354);
            }
            if (a == SeriesChartType.Line)
            {
                return StringTable.GetString(70198);
            }
            if (a == SeriesChartType.Pie)
            {
                return StringTable.GetString(70344);
            }
            if (a == SeriesChartType.Bubble)
            {
                return StringTable.GetString(70292);
            }
            return StringTable.GetString(50898);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ChartColorPaletteToString(ChartColorPalette a)
        {
            // The None palette and the named palettes not listed here, such as Bright or Berry,
            // reach id 52336.
            if (a == ChartColorPalette.EarthTones)
            {
                return StringTable.GetString(289266);
            }
            if (a == ChartColorPalette.Excel)
            {
                return StringTable.GetString(289290);
            }
            if (a == ChartColorPalette.Grayscale)
            {
                return StringTable.GetString(289304);
            }
            if (a == ChartColorPalette.Light)
            {
                return StringTable.GetString(53014);
            }
            if (a == ChartColorPalette.Pastel)
            {
                return StringTable.GetString(289326);
            }
            if (a == ChartColorPalette.SemiTransparent)
            {
                return StringTable.GetString(289342);
            }
            return StringTable.GetString(52336);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string DockingAlignmentToString(Docking a, StringAlignment b)
        {
            // The twelve tests cover every pairing of the four Docking sides with the three
            // StringAlignment values. The final return is therefore reached only for values
            // outside those enum members, and it repeats the Top/Near id. For example,
            // Docking.Left with StringAlignment.Far returns id 289418.
            if (a == Docking.Top && b == StringAlignment.Near)
            {
                return StringTable.GetString(286624);
            }
            if (a == Docking.Top && b == StringAlignment.Center)
            {
                return StringTable.GetString(286642);
            }
            if (a == Docking.Top && b == StringAlignment.Far)
            {
                return StringTable.GetString(286664);
            }
            if (a == Docking.Left && b == StringAlignment.Near)
            {
                return StringTable.GetString(289376);
            }
            if (a == Docking.Left && b == StringAlignment.Center)
            {
                return StringTable.GetString(289394);
            }
            if (a == Docking.Left && b == StringAlignment.Far)
            {
                return StringTable.GetString(289418);
            }
            if (a == Docking.Right && b == StringAlignment.Near)
            {
                return StringTable.GetString(289442);
            }
            if (a == Docking.Right && b == StringAlignment.Center)
            {
                return StringTable.GetString(289462);
            }
            if (a == Docking.Right && b == StringAlignment.Far)
            {
                return StringTable.GetString(289488);
            }
            if (a == Docking.Bottom && b == StringAlignment.Near)
            {
                return StringTable.GetString(286762);
            }
            if (a == Docking.Bottom && b == StringAlignment.Center)
            {
                return StringTable.GetString(286786);
            }
            if (a == Docking.Bottom && b == StringAlignment.Far)
            {
                return StringTable.GetString(286814);
            }
            return StringTable.GetString(286624);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string LegendStyleToString(LegendStyle a)
        {
            // LegendStyle.Column is not tested, so it reaches fallback id 50898.
            if (a == LegendStyle.Table)
            {
                return StringTable.GetString(165550);
            }
            if (a == LegendStyle.Row)
            {
                return StringTable.GetString(50368);
            }
            return StringTable.GetString(50898);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string LightStyleToString(LightStyle a)
        {
            // LightStyle.None reaches the fallback, which returns the Simplistic id, so None and
            // Simplistic show the same text.
            if (a == LightStyle.Simplistic)
            {
                return StringTable.GetString(289548);
            }
            if (a == LightStyle.Realistic)
            {
                return StringTable.GetString(289564);
            }
            return StringTable.GetString(289548);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ChartDashStyleToString(ChartDashStyle a)
        {
            // DashDot, DashDotDot, Solid and NotSet all fall through to id 46678, the same text
            // LineStyleToString uses for its unmatched styles.
            if (a == ChartDashStyle.Dot)
            {
                return StringTable.GetString(276418);
            }
            if (a == ChartDashStyle.Dash)
            {
                return StringTable.GetString(276434);
            }
            return StringTable.GetString(46678);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ContentAlignmentToHorizontal(ContentAlignment a)
        {
            // The nine-position alignment is reduced to its column, so MiddleCenter gives the
            // centre text and TopRight gives the right text. The final return repeats the left id
            // and is reached only for values outside the nine members, such as a bitwise
            // combination of them.
            if (a == ContentAlignment.BottomCenter || a == ContentAlignment.MiddleCenter || a == ContentAlignment.TopCenter)
            {
                return StringTable.GetString(145042);
            }
            if (a == ContentAlignment.BottomLeft || a == ContentAlignment.MiddleLeft || a == ContentAlignment.TopLeft)
            {
                return StringTable.GetString(21796);
            }
            if (a == ContentAlignment.BottomRight || a == ContentAlignment.MiddleRight || a == ContentAlignment.TopRight)
            {
                return StringTable.GetString(144028);
            }
            return StringTable.GetString(21796);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string ContentAlignmentToVertical(ContentAlignment a)
        {
            // Here the alignment is reduced to its row instead. The middle row uses id 276496, the
            // VertAlign centre text, not the horizontal centre id 145042.
            if (a == ContentAlignment.TopCenter || a == ContentAlignment.TopLeft || a == ContentAlignment.TopRight)
            {
                return StringTable.GetString(21808);
            }
            if (a == ContentAlignment.MiddleCenter || a == ContentAlignment.MiddleLeft || a == ContentAlignment.MiddleRight)
            {
                return StringTable.GetString(276496);
            }
            if (a == ContentAlignment.BottomCenter || a == ContentAlignment.BottomLeft || a == ContentAlignment.BottomRight)
            {
                return StringTable.GetString(144042);
            }
            return StringTable.GetString(21808);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string AxisEnabledToString(AxisEnabled a)
        {
            // Only False is tested, so AxisEnabled.Auto and True both yield id 20014.
            if (a == AxisEnabled.False)
            {
                return StringTable.GetString(20026);
            }
            return StringTable.GetString(20014);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string TickMarkStyleToString(TickMarkStyle a)
        {
            // TickMarkStyle.None is not tested, so it reaches fallback id 75170, shared with
            // GradientStyleToString.
            if (a == TickMarkStyle.InsideArea)
            {
                return StringTable.GetString(289514);
            }
            if (a == TickMarkStyle.OutsideArea)
            {
                return StringTable.GetString(289530);
            }
            if (a == TickMarkStyle.AcrossAxis)
            {
                return StringTable.GetString(281214);
            }
            return StringTable.GetString(75170);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string StringAlignmentToString(StringAlignment a)
        {
            // Center is the fallback, so Center and any out-of-range value yield id 145042.
            if (a == StringAlignment.Near)
            {
                return StringTable.GetString(21796);
            }
            if (a == StringAlignment.Far)
            {
                return StringTable.GetString(144028);
            }
            return StringTable.GetString(145042);
        }
    }
}
