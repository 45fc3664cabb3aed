// Stands in for DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo (DevExpress.XtraGrid): what is under a point of a view.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base.ViewInfo {
	public class BaseHitInfo {
		public Point HitPoint { get; set; }
	}
}
