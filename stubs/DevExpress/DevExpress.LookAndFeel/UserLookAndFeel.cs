// Stands in for DevExpress.LookAndFeel.UserLookAndFeel (DevExpress.Utils).
using DevExpress.Utils;

namespace DevExpress.LookAndFeel {
	public class UserLookAndFeel {
		public UserLookAndFeel() {
			TouchScaleFactor = 1f;
			TouchUIMode = DefaultBoolean.Default;
		}
		public float TouchScaleFactor { get; set; }
		public DefaultBoolean TouchUIMode { get; set; }
	}
}
