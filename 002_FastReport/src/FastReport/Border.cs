using System.ComponentModel;
using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// The border of a report object: which lines are drawn, each line's look and a shadow.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Border
    {
        /// <summary>
        /// Gets or sets which lines are drawn.
        /// </summary>
        public BorderLines Lines { get; set; }

        /// <summary>
        /// Gets or sets whether a shadow is drawn.
        /// </summary>
        public bool Shadow { get; set; }

        /// <summary>
        /// Gets or sets the shadow width.
        /// </summary>
        public float ShadowWidth { get; set; } = 4;

        /// <summary>
        /// Gets or sets the shadow color.
        /// </summary>
        public Color ShadowColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets the left line.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BorderLine LeftLine { get; private set; } = new BorderLine();

        /// <summary>
        /// Gets the top line.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BorderLine TopLine { get; private set; } = new BorderLine();

        /// <summary>
        /// Gets the right line.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BorderLine RightLine { get; private set; } = new BorderLine();

        /// <summary>
        /// Gets the bottom line.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BorderLine BottomLine { get; private set; } = new BorderLine();

        /// <summary>
        /// Gets or sets the color of all lines.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color Color
        {
            get { return LeftLine.Color; }
            set { LeftLine.Color = TopLine.Color = RightLine.Color = BottomLine.Color = value; }
        }

        /// <summary>
        /// Gets or sets the style of all lines.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LineStyle Style
        {
            get { return LeftLine.Style; }
            set { LeftLine.Style = TopLine.Style = RightLine.Style = BottomLine.Style = value; }
        }

        /// <summary>
        /// Gets or sets the width of all lines.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float Width
        {
            get { return LeftLine.Width; }
            set { LeftLine.Width = TopLine.Width = RightLine.Width = BottomLine.Width = value; }
        }

        /// <summary>
        /// Returns a copy of the border.
        /// </summary>
        public Border Clone()
        {
            Border result = (Border)MemberwiseClone();
            result.LeftLine = LeftLine.Clone();
            result.TopLine = TopLine.Clone();
            result.RightLine = RightLine.Clone();
            result.BottomLine = BottomLine.Clone();
            return result;
        }
    }
}
