// Stands in for DevExpress.Utils.DPI.DpiAwarenessKind (DevExpress.Utils).
namespace DevExpress.Utils.DPI {
	public enum DpiAwarenessKind {
		Unaware,
		SystemAware,
		PerMonitor,
		PerMonitorV2
	}
}
