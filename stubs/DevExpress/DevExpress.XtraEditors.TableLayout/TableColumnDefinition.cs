// Stands in for DevExpress.XtraEditors.TableLayout.TableColumnDefinition (DevExpress.XtraEditors): a column of a table layout.
namespace DevExpress.XtraEditors.TableLayout {
	public class TableColumnDefinition {
		public TableColumnDefinition() {
			Length = new TableDefinitionLength(40);
		}
		public TableDefinitionLength Length { get; private set; }
	}
}
