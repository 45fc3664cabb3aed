// Stands in for DevExpress.Utils.About.ProductKind (DevExpress.Utils): the products usage events are told for.
namespace DevExpress.Utils.About {
	public enum ProductKind : byte {
		DXperienceWin = 1
	}
}
