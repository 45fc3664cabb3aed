// Stands in for DevExpress.XtraGrid.Columns.GridColumn (DevExpress.XtraGrid): a column of a grid view.
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Columns {
	public class GridColumn {
		readonly OptionsColumn optionsColumn = new OptionsColumn();
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public bool Visible { get; set; }
		public int Width { get; set; }
		public object Tag { get; set; }
		public UnboundColumnType UnboundType { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public OptionsColumn OptionsColumn { get { return optionsColumn; } }
	}
}
