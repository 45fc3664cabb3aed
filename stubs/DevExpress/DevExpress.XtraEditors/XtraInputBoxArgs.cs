// Stands in for DevExpress.XtraEditors.XtraInputBoxArgs (DevExpress.XtraEditors).
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class XtraInputBoxArgs {
		public IWin32Window Owner { get; set; }
		public string Caption { get; set; }
		public string Prompt { get; set; }
		public object DefaultResponse { get; set; }
	}
}
