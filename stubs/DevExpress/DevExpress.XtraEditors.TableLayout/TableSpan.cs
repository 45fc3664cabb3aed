// Stands in for DevExpress.XtraEditors.TableLayout.TableSpan (DevExpress.XtraEditors): cells of a table layout merged into one.
namespace DevExpress.XtraEditors.TableLayout {
	public class TableSpan {
		public int RowIndex { get; set; }
		public int ColumnIndex { get; set; }
		public int RowSpan { get; set; }
		public int ColumnSpan { get; set; }
	}
}
