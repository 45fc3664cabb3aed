// Stands in for DevExpress.XtraEditors.SimpleButton (DevExpress.XtraEditors).
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class SimpleButton : Button {
	}
}
