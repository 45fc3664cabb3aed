using System.Drawing;
using System.Windows.Forms;
using FastReport.Design;

namespace FastReport
{
    /// <summary>
    /// The base of the smart tags: a small menu of quick choices shown by an object in the page view.
    /// </summary>
    public class SmartTagBase
    {
        /// <summary>
        /// Gets the object the smart tag belongs to.
        /// </summary>
        public ComponentBase Obj { get; private set; }

        /// <summary>
        /// Gets the designer.
        /// </summary>
        public Designer Designer
        {
            get { return Obj.Report.Designer; }
        }

        /// <summary>
        /// Adds the smart tag's items to the menu.
        /// </summary>
        protected virtual void CreateItems(ToolStripItemCollection items)
        {
        }

        /// <summary>
        /// Shows the smart tag's menu at the location of the control.
        /// </summary>
        public ContextMenuStrip Show(Control control, Point location)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            CreateItems(menu.Items);
            menu.Show(control, location);
            return menu;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTagBase"/> class.
        /// </summary>
        public SmartTagBase(ComponentBase obj)
        {
            Obj = obj;
        }
    }
}
