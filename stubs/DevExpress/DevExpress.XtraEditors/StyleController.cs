// Stands in for DevExpress.XtraEditors.StyleController (DevExpress.XtraEditors): a component whose style editors share.
using System.ComponentModel;

namespace DevExpress.XtraEditors {
	public class StyleController : Component {
	}
}
