using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Format;

namespace ExportStyles
{
    /// <summary>
    /// The look of an export matrix cell: font, colors, fill, border, alignment and format;
    /// cells that look alike share one.
    /// </summary>
    public class FontSource
    {
        /// <summary>Gets or sets the font.</summary>
        public Font Font { get; set; } = FastReport.Utils.DrawUtils.DefaultReportFont;

        /// <summary>Gets or sets the text fill.</summary>
        public FillBase TextFill { get; set; } = new SolidFill(Color.Black);

        /// <summary>Gets the text color.</summary>
        public Color TextColor
        {
            // A text fill that isn't solid counts as black here, and so also in Key.
            get { return TextFill is SolidFill ? ((SolidFill)TextFill).Color : Color.Black; }
        }

        /// <summary>Gets or sets the cell fill.</summary>
        public FillBase Fill { get; set; } = new SolidFill();

        /// <summary>Gets the color of the cell fill.</summary>
        public Color FillColor
        {
            get { return FastReport.Export.ExportUtils.GetColor(Fill); }
        }

        /// <summary>Gets or sets the border.</summary>
        public Border Border { get; set; } = new Border();

        /// <summary>Gets or sets the format of the value.</summary>
        public FormatBase Format { get; set; } = new GeneralFormat();

        /// <summary>Gets or sets the horizontal alignment.</summary>
        public HorzAlign HorzAlign { get; set; }

        /// <summary>Gets or sets the vertical alignment.</summary>
        public VertAlign VertAlign { get; set; }

        /// <summary>Gets or sets the text rotation in degrees.</summary>
        public int Angle { get; set; }

        /// <summary>Gets or sets the padding.</summary>
        public Padding Padding { get; set; }

        /// <summary>Gets or sets whether long lines wrap.</summary>
        public bool WordWrap { get; set; } = true;

        /// <summary>Gets or sets whether the text goes right to left.</summary>
        public bool RightToLeft { get; set; }

        /// <summary>Gets or sets the offset of the first tab stop.</summary>
        public float FirstTabOffset { get; set; }

        /// <summary>Gets or sets the ratio of the font's width.</summary>
        public float FontWidthRatio { get; set; } = 1;

        /// <summary>Gets or sets whether the last line of a paragraph is justified.</summary>
        public bool ForceJustify { get; set; }

        /// <summary>Gets or sets the line height (0 = the font's).</summary>
        public float LineHeight { get; set; }

        /// <summary>Gets or sets whether each line is underlined.</summary>
        public bool Underlines { get; set; }

        /// <summary>Returns the horizontal alignment.</summary>
        public HorzAlign GetHorzAlign()
        {
            return HorzAlign;
        }

        /// <summary>Returns the vertical alignment.</summary>
        public VertAlign GetVertAlign()
        {
            return VertAlign;
        }

        private string Key
        {
            get
            {
                // Equals and GetHashCode depend only on this string. A property left out of it is
                // ignored when cells are matched. Fill counts only by its color and type name, and
                // TextFill only through TextColor. A null Font adds nothing.
                return (Font == null ? "" : Font.ToString()) + TextColor + FillColor + Fill.GetType().Name + Border.Lines + Border.Color + Border.Width + Border.Style +
                    FormatKey + HorzAlign + VertAlign + Angle + Padding + WordWrap + RightToLeft + FirstTabOffset + FontWidthRatio + ForceJustify + LineHeight + Underlines;
            }
        }

        private string FormatKey
        {
            get
            {
                // Key needs this so that two format instances of the same type and settings give
                // the same key. It is the type name, then each public property's value after a
                // ';'.
                string result = Format.GetType().Name;
                foreach (System.Reflection.PropertyInfo property in Format.GetType().GetProperties())
                    result += ";" + property.GetValue(Format, null);
                return result;
            }
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // Key is rebuilt on every call. A FontSource changed after going into a dictionary or
            // set gets a new hash and can no longer be found there.
            return obj is FontSource && ((FontSource)obj).Key == Key;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        /// <summary>
        /// Initializes the look of an object: a text object's font, alignment and format, any object's fill and border.
        /// </summary>
        public FontSource(ReportComponentBase obj)
        {
            // Fill, Border and TextFill go through Clone(). Font and Format are kept by reference,
            // so changing the object's Format object changes this look too.
            Fill = obj.Fill.Clone();
            Border = obj.Border.Clone();
            TextObject text = obj as TextObject;
            // An object that isn't a TextObject keeps the defaults set above: the default font,
            // black text, general format and word wrap on.
            if (text == null)
                return;
            Font = text.Font;
            TextFill = text.TextFill.Clone();
            Format = text.Format;
            HorzAlign = text.HorzAlign;
            VertAlign = text.VertAlign;
            Angle = text.Angle;
            Padding = text.Padding;
            WordWrap = text.WordWrap;
            RightToLeft = text.RightToLeft;
            FirstTabOffset = text.FirstTabOffset;
            FontWidthRatio = text.FontWidthRatio;
            ForceJustify = text.ForceJustify;
            LineHeight = text.LineHeight;
            Underlines = text.Underlines;
        }
    }
}
