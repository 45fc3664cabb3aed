// Stands in for DevExpress.Skins.ISkinProvider (DevExpress.Utils).
namespace DevExpress.Skins {
	public interface ISkinProvider {
		string SkinName { get; }
	}
}
