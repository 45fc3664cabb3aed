// Stands in for DevExpress.Utils.ISupportsListArrange (DevExpress.Utils): a list that can put its items in order.
namespace DevExpress.Utils {
	public interface ISupportsListArrange {
		void Arrange();
	}
}
