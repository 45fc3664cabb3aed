// Stands in for DevExpress.XtraGrid.Views.Grid.GridView (DevExpress.XtraGrid): shows the rows of a grid control's data source in columns, unbound cells asked for by an event.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid {
	public class GridView : BaseView {
		readonly Collection<GridColumn> columns = new Collection<GridColumn>();
		public Collection<GridColumn> Columns { get { return columns; } }
		public event EventHandler<CustomColumnDataEventArgs> CustomUnboundColumnData;
		public event EventHandler FocusedRowChanged;
		IList Rows { get { return GridControl == null ? null : GridControl.DataSource as IList; } }
		DataGridView Grid { get { return GridControl.Grid; } }
		public int FocusedRowHandle {
			get { return Grid.CurrentCell == null ? -1 : Grid.CurrentCell.RowIndex; }
			set {
				if(value >= 0 && value < Grid.Rows.Count && Grid.Columns.Count > 0)
					Grid.CurrentCell = Grid[Math.Max(0, Grid.CurrentCell == null ? 0 : Grid.CurrentCell.ColumnIndex), value];
			}
		}
		public int GetRowHandle(int dataSourceIndex) {
			return dataSourceIndex;
		}
		public object GetRow(int rowHandle) {
			return Rows != null && rowHandle >= 0 && rowHandle < Rows.Count ? Rows[rowHandle] : null;
		}
		public object GetFocusedRow() {
			return GetRow(FocusedRowHandle);
		}
		public object GetRowCellValue(int rowHandle, GridColumn column) {
			object row = GetRow(rowHandle);
			if(row == null)
				return null;
			if(column.UnboundType == UnboundColumnType.Bound)
				return row.GetType().GetProperty(column.FieldName).GetValue(row, null);
			var e = new CustomColumnDataEventArgs(column, rowHandle, row);
			if(CustomUnboundColumnData != null)
				CustomUnboundColumnData(this, e);
			return e.Value;
		}
		public GridHitInfo CalcHitInfo(Point point) {
			DataGridView.HitTestInfo hit = Grid.HitTest(point.X, point.Y);
			bool inCell = hit.Type == DataGridViewHitTestType.Cell;
			return new GridHitInfo { HitPoint = point, RowHandle = inCell ? hit.RowIndex : -1, Column = inCell ? columns[hit.ColumnIndex] : null };
		}
		protected internal override void RefreshData() {
			int focused = FocusedRowHandle;
			Grid.Rows.Clear();
			Grid.Columns.Clear();
			foreach(GridColumn column in columns) {
				DataGridViewColumn gridColumn = column.UnboundType == UnboundColumnType.Boolean ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
				gridColumn.HeaderText = column.Caption;
				gridColumn.Width = column.Width;
				gridColumn.Visible = column.Visible;
				gridColumn.ReadOnly = column.OptionsColumn.ReadOnly;
				Grid.Columns.Add(gridColumn);
			}
			if(Rows == null || columns.Count == 0)
				return;
			for(int row = 0; row < Rows.Count; row++) {
				var values = new object[columns.Count];
				for(int i = 0; i < values.Length; i++)
					values[i] = GetRowCellValue(row, columns[i]);
				Grid.Rows.Add(values);
			}
			FocusedRowHandle = Math.Min(focused, Rows.Count - 1);
		}
		internal void RaiseFocusedRowChanged() {
			if(FocusedRowChanged != null)
				FocusedRowChanged(this, EventArgs.Empty);
		}
	}
}
