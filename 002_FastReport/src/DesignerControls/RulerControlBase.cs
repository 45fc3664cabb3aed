using System.Windows.Forms;
using FastReport.Design;
using FastReport.Utils;
using DesignerHosting;

namespace DesignerControls
{
    /// <summary>
    /// The base of the page view's rulers.
    /// </summary>
    public class RulerControlBase : Control
    {
        private readonly ActiveReportView reportView;

        /// <summary>
        /// Gets or sets the screen offset of the page's zero point along the ruler.
        /// </summary>
        public float Offset { get; set; }

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer
        {
            get { return reportView.Designer; }
        }

        /// <summary>
        /// Gets the page designer.
        /// </summary>
        public ActiveReportView GetPageDesigner()
        {
            return reportView;
        }

        /// <summary>
        /// Gets the page view.
        /// </summary>
        public DesignerPage GetWorkspace()
        {
            return reportView.GetWorkspace();
        }

        /// <summary>
        /// Converts a size at 96 dpi to the screen's.
        /// </summary>
        public int LogicalToDevice(int value)
        {
            return UIUtils.LogicalToDevice(this, value);
        }

        /// <summary>
        /// Snaps a mouse move to the grid; returns false when nothing is left to move.
        /// </summary>
        protected bool CheckMove(ref float deltaX, ref float deltaY)
        {
            if (DesignerEnvironment.DesignerSettings.SnapToGrid)
            {
                float size = DesignerEnvironment.DesignerSettings.GridOptions.SnapSize;
                deltaX = (int)(deltaX / size) * size;
                deltaY = (int)(deltaY / size) * size;
            }
            return deltaX != 0 || deltaY != 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RulerControlBase"/> class.
        /// </summary>
        public RulerControlBase(ActiveReportView reportView)
        {
            this.reportView = reportView;
            DoubleBuffered = true;
        }
    }
}
