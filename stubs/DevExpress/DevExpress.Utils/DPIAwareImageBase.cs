// Stands in for DevExpress.Utils.DPIAwareImageBase (DevExpress.Utils): an image of a DPI-aware image collection and the list that holds it.
using System.Drawing;
using DevExpress.Utils.Base;

namespace DevExpress.Utils {
	public abstract class DPIAwareImageBase {
		public IXtraCollection OwnerCollection { get; internal set; }
		public abstract Image Image { get; set; }
	}
}
