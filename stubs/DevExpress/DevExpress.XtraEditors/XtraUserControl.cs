// Stands in for DevExpress.XtraEditors.XtraUserControl (DevExpress.Utils).
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
	public class XtraUserControl : UserControl {
		readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		readonly AppearanceObject appearance = new AppearanceObject();
		public XtraUserControl() {
			appearance.Changed += (s, e) => Font = appearance.Font;
		}
		public UserLookAndFeel LookAndFeel {
			get { return lookAndFeel; }
		}
		public AppearanceObject Appearance {
			get { return appearance; }
		}
	}
}
