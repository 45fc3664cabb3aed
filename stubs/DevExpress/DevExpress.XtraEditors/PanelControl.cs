// Stands in for DevExpress.XtraEditors.PanelControl (DevExpress.Utils).
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class PanelControl : Panel {
	}
}
