using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport
{
    /// <summary>
    /// The base of the objects printed on report pages: border, fill, style, growing and hyperlink.
    /// </summary>
    public partial class ReportComponentBase : ComponentBase
    {
        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Border Border { get; set; } = new Border();

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase Fill { get; set; } = new SolidFill();

        /// <summary>
        /// Gets or sets the color of a solid fill.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color FillColor
        {
            get { return Fill is SolidFill ? ((SolidFill)Fill).Color : Color.Transparent; }
            set { Fill = new SolidFill(value); }
        }

        /// <summary>
        /// Gets or sets the name of the report style applied to the object.
        /// </summary>
        public string Style { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the style applied to even rows.
        /// </summary>
        public string EvenStyle { get; set; } = "";

        /// <summary>
        /// Gets or sets whether the object grows to fit its contents.
        /// </summary>
        public bool CanGrow { get; set; }

        /// <summary>
        /// Gets or sets whether the object shrinks to fit its contents.
        /// </summary>
        public bool CanShrink { get; set; }

        /// <summary>
        /// Gets or sets whether the object grows to the bottom of its band.
        /// </summary>
        public bool GrowToBottom { get; set; }

        /// <summary>
        /// Gets or sets how the object moves when an object above it grows or shrinks.
        /// </summary>
        public ShiftMode ShiftMode { get; set; } = ShiftMode.Always;

        /// <summary>
        /// Gets or sets the pages the object is printed on.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.FlagsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public PrintOn PrintOn { get; set; } = PrintOn.FirstPage | PrintOn.LastPage | PrintOn.OddPages | PrintOn.EvenPages | PrintOn.RepeatedBand | PrintOn.SinglePage;

        /// <summary>
        /// Gets or sets whether the object is exported.
        /// </summary>
        public bool Exportable { get; set; } = true;

        /// <summary>
        /// Gets or sets the bookmark expression.
        /// </summary>
        public string Bookmark { get; set; } = "";

        /// <summary>
        /// Gets or sets the hyperlink.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Hyperlink Hyperlink { get; set; } = new Hyperlink();

        /// <summary>
        /// Gets or sets the name of the script method called before the object is printed.
        /// </summary>
        public string BeforePrintEvent { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the script method called after the object is printed.
        /// </summary>
        public string AfterPrintEvent { get; set; } = "";

        /// <summary>
        /// Gets whether the object's fill is not transparent.
        /// </summary>
        [Browsable(false)]
        public bool HasFill
        {
            get { return !(Fill is SolidFill) || ((SolidFill)Fill).Color.A != 0; }
        }

        /// <summary>
        /// Gets whether the object's border has lines or a shadow.
        /// </summary>
        [Browsable(false)]
        public bool HasBorder
        {
            get { return Border.Lines != BorderLines.None || Border.Shadow; }
        }

        /// <summary>
        /// Draws the object at its place on the page.
        /// </summary>
        public virtual void Draw(FRPaintEventArgs e)
        {
            ObjectPainter.Draw(this, e);
        }

        /// <summary>
        /// Applies the border and fill of the style, as its flags say.
        /// </summary>
        public virtual void ApplyStyle(StyleBase style)
        {
            if (style.ApplyBorder)
                Border = style.Border.Clone();
            if (style.ApplyFill)
                Fill = style.Fill.Clone();
        }

        /// <summary>
        /// Copies the format of another object: its border and fill.
        /// </summary>
        public virtual void AssignFormat(ReportComponentBase source)
        {
            Border = source.Border.Clone();
            Fill = source.Fill.Clone();
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public ReportComponentBase()
        {
            Flags |= Flags.CanGroup;
        }
    }
}
