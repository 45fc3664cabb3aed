// Stands in for DevExpress.XtraEditors.XtraMessageBoxArgs (DevExpress.XtraEditors).
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class XtraMessageBoxArgs {
		public IWin32Window Owner { get; set; }
		public string Caption { get; set; }
		public string Text { get; set; }
		public DialogResult[] Buttons { get; set; }
	}
}
