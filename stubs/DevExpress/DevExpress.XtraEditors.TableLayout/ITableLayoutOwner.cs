// Stands in for DevExpress's table layout owner contract (DevExpress.XtraEditors): an item whose elements are placed in a table.
namespace DevExpress.XtraEditors.TableLayout {
	public interface ITableLayoutOwner {
		TableOptions OptionsTableLayout { get; }
	}
}
