// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
// Drawing is a renderer's work and is not rebuilt here: the report's chart object draws a placeholder.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A chart: its areas, series, legends and titles, its background, border and palette,
    /// and the serializer that saves and loads them.
    /// </summary>
    public class Chart : Control
    {
        private Color backColor = Color.White;

        /// <summary>
        /// Gets the chart areas.
        /// </summary>
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();

        /// <summary>
        /// Gets the series.
        /// </summary>
        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();

        /// <summary>
        /// Gets the legends.
        /// </summary>
        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();

        /// <summary>
        /// Gets the titles.
        /// </summary>
        public ChartNamedElementCollection<Title> Titles { get; } = new ChartNamedElementCollection<Title>();

        /// <summary>
        /// Gets or sets the back colour.
        /// </summary>
        public override Color BackColor
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Gets or sets the second colour of a gradient.
        /// </summary>
        public Color BackSecondaryColor { get; set; } = Color.Empty;

        /// <summary>
        /// Gets or sets the background gradient.
        /// </summary>
        public GradientStyle BackGradientStyle { get; set; }

        /// <summary>
        /// Gets or sets the background hatching.
        /// </summary>
        public ChartHatchStyle BackHatchStyle { get; set; }

        /// <summary>
        /// Gets the frame drawn around the chart.
        /// </summary>
        public BorderSkin BorderSkin { get; } = new BorderSkin();

        /// <summary>
        /// Gets or sets the colour of the border line.
        /// </summary>
        public Color BorderlineColor { get; set; } = Color.White;

        /// <summary>
        /// Gets or sets the dash style of the border line (NotSet: no border line).
        /// </summary>
        public ChartDashStyle BorderlineDashStyle { get; set; }

        /// <summary>
        /// Gets or sets the width of the border line.
        /// </summary>
        public int BorderlineWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets the palette the series' colours are taken from.
        /// </summary>
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;

        /// <summary>
        /// Gets the serializer that saves and loads the chart.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartSerializer Serializer { get; }

        /// <summary>
        /// Initializes an empty chart.
        /// </summary>
        public Chart()
        {
            Serializer = new ChartSerializer(this);
        }
    }
}
