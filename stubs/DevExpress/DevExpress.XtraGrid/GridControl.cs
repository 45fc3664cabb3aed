// Stands in for DevExpress.XtraGrid.GridControl (DevExpress.XtraGrid): a control that shows a data source through its main view.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid {
	public class GridControl : UserControl {
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.CellSelect, RowHeadersVisible = false };
		BaseView mainView;
		object dataSource;
		public GridControl() {
			Controls.Add(grid);
			grid.CurrentCellChanged += (s, e) => {
				var view = mainView as GridView;
				if(view != null) view.RaiseFocusedRowChanged();
			};
		}
		public DataGridView Grid { get { return grid; } }
		public BaseView MainView {
			get { return mainView; }
			set {
				mainView = value;
				mainView.GridControl = this;
			}
		}
		public object DataSource {
			get { return dataSource; }
			set {
				dataSource = value;
				RefreshDataSource();
			}
		}
		public void RefreshDataSource() {
			if(mainView != null)
				mainView.RefreshData();
		}
	}
}
