using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	public class DesignerNavBarElement : ToolStripLabel {
		public DesignerNavBarElement(string caption)
			: base(caption) {
			Font = new Font(Control.DefaultFont, FontStyle.Bold);
			Available = !string.IsNullOrEmpty(caption);
		}
		public bool HeaderVisible {
			get { return Available; }
			set { Available = value; }
		}
	}
}
