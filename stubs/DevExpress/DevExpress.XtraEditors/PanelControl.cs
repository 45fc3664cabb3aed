// Stands in for DevExpress.XtraEditors.PanelControl (DevExpress.Utils).
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors {
	public class PanelControl : Panel, ISupportInitialize {
		public void BeginInit() {
			SuspendLayout();
		}
		public void EndInit() {
			ResumeLayout();
		}
	}
}
