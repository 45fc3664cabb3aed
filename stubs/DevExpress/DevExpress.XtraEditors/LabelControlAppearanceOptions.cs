// Stands in for DevExpress.XtraEditors.LabelControlAppearanceOptions (DevExpress.XtraEditors).
using DevExpress.Utils;

namespace DevExpress.XtraEditors {
	public class LabelControlAppearanceOptions : AppearanceOptions {
	}
}
