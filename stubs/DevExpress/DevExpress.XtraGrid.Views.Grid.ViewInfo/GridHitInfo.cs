// Stands in for DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo (DevExpress.XtraGrid): the row and column under a point of a grid view.
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	public class GridHitInfo : BaseHitInfo {
		public int RowHandle { get; set; }
		public GridColumn Column { get; set; }
		public bool InRowCell { get { return RowHandle >= 0 && Column != null; } }
	}
}
