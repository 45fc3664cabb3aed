using System.ComponentModel;
using System.Drawing;

namespace FastReport.Map
{
    /// <summary>
    /// The color scale of a map: the legend of its layers' color ranges.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColorScale
    {
        /// <summary>
        /// Gets or sets whether the scale is shown.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Gets or sets where the scale is placed.
        /// </summary>
        public ScaleDock Dock { get; set; } = ScaleDock.BottomLeft;

        /// <summary>
        /// Gets or sets the font of the values.
        /// </summary>
        public Font Font { get; set; } = new Font("Tahoma", 8);

        /// <summary>
        /// Gets or sets the color of the values.
        /// </summary>
        public Color TextColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string TitleText { get; set; } = "";

        /// <summary>
        /// Gets or sets the font of the title.
        /// </summary>
        public Font TitleFont { get; set; } = new Font("Tahoma", 8, FontStyle.Bold);

        /// <summary>
        /// Gets or sets the color of the title.
        /// </summary>
        public Color TitleColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Border Border { get; set; } = new Border();

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor
        {
            get { return Border.Color; }
            set { Border.Color = value; }
        }

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FillBase Fill { get; set; } = new SolidFill(Color.White);

        /// <summary>
        /// Gets or sets the format string of the values.
        /// </summary>
        public string Format { get; set; } = "#,0.00";

        /// <summary>
        /// Gets or sets whether the scale is hidden when there is no data.
        /// </summary>
        public bool HideIfNoData { get; set; } = true;

        /// <summary>
        /// Gets or sets the text shown when there is no data.
        /// </summary>
        public string NoDataText { get; set; } = "No data";
    }
}
