// Stands in for DevExpress.XtraGrid.Columns.OptionsColumn (DevExpress.XtraGrid): what a grid column allows.
namespace DevExpress.XtraGrid.Columns {
	public class OptionsColumn {
		public bool ReadOnly { get; set; }
	}
}
