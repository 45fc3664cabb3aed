// Stands in for FastReport.DataVisualization (FastReport's copy of MS Chart), which can't be had here.
using System.ComponentModel;
using System.Drawing;

namespace FastReport.DataVisualization.Charting
{
    /// <summary>
    /// A chart area: the plot with its four axes, background, border and 3D settings.
    /// </summary>
    public class ChartArea : ChartNamedElement
    {
        private Axis axisX;
        private Axis axisY;
        private Axis axisX2;
        private Axis axisY2;

        /// <summary>
        /// Gets or sets the primary X axis.
        /// </summary>
        public Axis AxisX
        {
            get { return axisX; }
            set { axisX = Named(value, "X axis"); }
        }

        /// <summary>
        /// Gets or sets the primary Y axis.
        /// </summary>
        public Axis AxisY
        {
            get { return axisY; }
            set { axisY = Named(value, "Y axis"); }
        }

        /// <summary>
        /// Gets or sets the secondary X axis.
        /// </summary>
        public Axis AxisX2
        {
            get { return axisX2; }
            set { axisX2 = Named(value, "Secondary X axis"); }
        }

        /// <summary>
        /// Gets or sets the secondary Y axis.
        /// </summary>
        public Axis AxisY2
        {
            get { return axisY2; }
            set { axisY2 = Named(value, "Secondary Y axis"); }
        }

        /// <summary>
        /// Gets the four axes: X, Y, secondary X, secondary Y.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Axis[] Axes
        {
            get { return new Axis[] { AxisX, AxisY, AxisX2, AxisY2 }; }
        }

        /// <summary>
        /// Gets the 3D settings.
        /// </summary>
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();

        /// <summary>
        /// Gets or sets the back colour.
        /// </summary>
        public Color BackColor { get; set; } = Color.Empty;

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
        /// Gets or sets the border colour.
        /// </summary>
        public Color BorderColor { get; set; } = Color.Black;

        /// <summary>
        /// Gets or sets the border dash style.
        /// </summary>
        public ChartDashStyle BorderDashStyle { get; set; }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public int BorderWidth { get; set; } = 1;

        /// <summary>
        /// Gets or sets the shadow colour.
        /// </summary>
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);

        /// <summary>
        /// Gets or sets the shadow offset.
        /// </summary>
        public int ShadowOffset { get; set; }

        private static Axis Named(Axis axis, string name)
        {
            axis.Name = name;
            return axis;
        }

        /// <summary>
        /// Initializes a chart area with no name (the collection names it).
        /// </summary>
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisX2 = new Axis();
            AxisY2 = new Axis();
        }

        /// <summary>
        /// Initializes a chart area of the given name.
        /// </summary>
        public ChartArea(string name) : this()
        {
            Name = name;
        }
    }
}
