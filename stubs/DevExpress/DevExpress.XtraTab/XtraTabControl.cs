// Stands in for DevExpress.XtraTab.XtraTabControl (DevExpress.XtraEditors).
using System.Windows.Forms;

namespace DevExpress.XtraTab {
	/// <summary>
	/// Unlike DevExpress, this stub derives from the WinForms TabControl.
	/// </summary>
	public class XtraTabControl : TabControl {
	}
}
