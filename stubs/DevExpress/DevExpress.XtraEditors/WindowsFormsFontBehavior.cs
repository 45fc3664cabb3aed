// Stands in for DevExpress.XtraEditors.WindowsFormsFontBehavior (DevExpress.Utils).
namespace DevExpress.XtraEditors {
	public enum WindowsFormsFontBehavior {
		Default,
		ForceWindowsFont,
		UseTahoma,
		ForceSegoeUI,
		UseWindowsFont
	}
}
