// Stands in for DevExpress.XtraEditors.TableLayout.TableRowDefinition (DevExpress.XtraEditors): a row of a table layout.
namespace DevExpress.XtraEditors.TableLayout {
	public class TableRowDefinition {
		public TableRowDefinition() {
			Length = new TableDefinitionLength(20);
		}
		public TableDefinitionLength Length { get; private set; }
	}
}
