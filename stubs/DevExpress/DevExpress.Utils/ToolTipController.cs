// Stands in for DevExpress.Utils.ToolTipController (DevExpress.Utils): a component that shows hints for controls.
using System.ComponentModel;

namespace DevExpress.Utils {
	/// <summary>
	/// This stub shows no hints, unlike the DevExpress controller.
	/// </summary>
	public class ToolTipController : Component {
	}
}
