// Stands in for DevExpress.Utils.Serializing.XtraSerializationVisibility (DevExpress.Data).
namespace DevExpress.Utils.Serializing {
	/// <summary>
	/// Unlike DevExpress, this stub lacks collection kinds such as Collection.
	/// </summary>
	public enum XtraSerializationVisibility {
		Hidden,
		Visible,
		Content
	}
}
