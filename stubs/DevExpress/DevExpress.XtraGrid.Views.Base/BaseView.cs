// Stands in for DevExpress.XtraGrid.Views.Base.BaseView (DevExpress.XtraGrid): a view that shows a grid control's data.
namespace DevExpress.XtraGrid.Views.Base {
	public abstract class BaseView {
		public GridControl GridControl { get; internal set; }
		protected internal abstract void RefreshData();
	}
}
