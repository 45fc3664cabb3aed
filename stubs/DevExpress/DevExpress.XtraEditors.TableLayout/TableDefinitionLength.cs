// Stands in for DevExpress.XtraEditors.TableLayout.TableDefinitionLength (DevExpress.XtraEditors): the length of a table row or column, in pixels.
namespace DevExpress.XtraEditors.TableLayout {
	public class TableDefinitionLength {
		public TableDefinitionLength(double value) {
			Value = value;
		}
		public double Value { get; set; }
	}
}
