// Stands in for DevExpress.XtraEditors.LabelControlAppearanceObject (DevExpress.XtraEditors).
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
	public class LabelControlAppearanceObject : AppearanceObject {
		protected override AppearanceOptions CreateOptions() {
			return new LabelControlAppearanceOptions();
		}
	}
}
