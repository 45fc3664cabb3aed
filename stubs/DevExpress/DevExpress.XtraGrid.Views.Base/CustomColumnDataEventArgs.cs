// Stands in for DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs (DevExpress.XtraGrid): asks for the value of an unbound cell.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base {
	/// <summary>
	/// Lacks the IsGetData and IsSetData flags of DevExpress.
	/// </summary>
	public class CustomColumnDataEventArgs : EventArgs {
		public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object row) {
			Column = column;
			ListSourceRowIndex = listSourceRowIndex;
			Row = row;
		}
		public GridColumn Column { get; private set; }
		public int ListSourceRowIndex { get; private set; }
		public object Row { get; private set; }
		public object Value { get; set; }
	}
}
