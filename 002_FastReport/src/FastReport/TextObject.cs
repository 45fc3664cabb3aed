using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// An object that prints text.
    /// </summary>
    public partial class TextObject : TextObjectBase
    {
        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public Font Font { get; set; } = DrawUtils.DefaultReportFont;

        /// <summary>
        /// Gets or sets the fill of the text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase TextFill { get; set; } = new SolidFill(Color.Black);

        /// <summary>
        /// Gets or sets the color of the text (of a solid text fill).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color TextColor
        {
            get { return TextFill is SolidFill ? ((SolidFill)TextFill).Color : Color.Black; }
            set { TextFill = new SolidFill(value); }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment.
        /// </summary>
        public HorzAlign HorzAlign { get; set; }

        /// <summary>
        /// Gets or sets the vertical alignment.
        /// </summary>
        public VertAlign VertAlign { get; set; }

        /// <summary>
        /// Gets or sets the text rotation, in degrees.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.AngleEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int Angle { get; set; }

        /// <summary>
        /// Gets or sets whether long lines wrap.
        /// </summary>
        public bool WordWrap { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the object's width fits the text.
        /// </summary>
        public bool AutoWidth { get; set; }

        /// <summary>
        /// Gets or sets whether the text goes right to left.
        /// </summary>
        public bool RightToLeft { get; set; }

        /// <summary>
        /// Gets or sets the ratio of the font's width.
        /// </summary>
        public float FontWidthRatio { get; set; } = 1;

        /// <summary>
        /// Gets or sets the offset of the first tab stop.
        /// </summary>
        public float FirstTabOffset { get; set; }

        /// <summary>
        /// Gets or sets the distance between tab stops.
        /// </summary>
        public float TabWidth { get; set; } = 58;

        /// <summary>
        /// Gets or sets the line height (0 = the font's).
        /// </summary>
        public float LineHeight { get; set; }

        /// <summary>
        /// Gets or sets whether the text is clipped to the object's bounds.
        /// </summary>
        public bool Clip { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the text is drawn as it will print.
        /// </summary>
        public bool Wysiwyg { get; set; }

        /// <summary>
        /// Gets or sets whether each line is underlined.
        /// </summary>
        public bool Underlines { get; set; }

        /// <summary>
        /// Gets or sets whether the last line of a justified paragraph is justified too.
        /// </summary>
        public bool ForceJustify { get; set; }

        /// <summary>
        /// Gets or sets how the text is drawn.
        /// </summary>
        public TextRenderType TextRenderType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the text can be edited in the preview.
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Gets the conditions of the highlight.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.List<HighlightCondition> Highlight { get; private set; } = new System.Collections.Generic.List<HighlightCondition>();

        /// <summary>
        /// Gets whether the text holds HTML tags to draw.
        /// </summary>
        [Browsable(false)]
        public bool HasHtmlTags
        {
            get { return TextRenderType == TextRenderType.HtmlTags; }
        }

        /// <inheritdoc/>
        public override void ApplyStyle(StyleBase style)
        {
            base.ApplyStyle(style);
            if (style.ApplyTextFill)
                TextFill = style.TextFill.Clone();
            if (style.ApplyFont)
                Font = style.Font;
        }

        /// <inheritdoc/>
        public override void AssignFormat(ReportComponentBase source)
        {
            base.AssignFormat(source);
            TextObject text = source as TextObject;
            if (text == null)
                return;
            Font = text.Font;
            TextFill = text.TextFill.Clone();
            HorzAlign = text.HorzAlign;
            VertAlign = text.VertAlign;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public TextObject()
        {
            BaseName = "Text";
        }
    }
}
