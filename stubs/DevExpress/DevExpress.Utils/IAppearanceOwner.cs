// Stands in for DevExpress.Utils.IAppearanceOwner (DevExpress.Utils).
namespace DevExpress.Utils {
	public interface IAppearanceOwner {
	}
}
