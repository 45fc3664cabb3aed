// Stands in for DevExpress.XtraBars.BarManager (DevExpress.XtraBars).
using System.ComponentModel;

namespace DevExpress.XtraBars {
	public class BarManager : Component {
	}
}
