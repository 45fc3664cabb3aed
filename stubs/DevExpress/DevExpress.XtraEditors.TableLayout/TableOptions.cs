// Stands in for DevExpress.XtraEditors.TableLayout.TableOptions (DevExpress.XtraEditors): the rows, columns and spans of a table layout.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.TableLayout {
	public class TableOptions {
		readonly Collection<TableRowDefinition> rows = new Collection<TableRowDefinition>();
		readonly Collection<TableColumnDefinition> columns = new Collection<TableColumnDefinition>();
		readonly TableSpanCollection spans = new TableSpanCollection();
		public Collection<TableRowDefinition> Rows { get { return rows; } }
		public Collection<TableColumnDefinition> Columns { get { return columns; } }
		public TableSpanCollection Spans { get { return spans; } }
	}
}
