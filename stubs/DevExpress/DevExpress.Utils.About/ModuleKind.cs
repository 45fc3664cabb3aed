// Stands in for DevExpress.Utils.About.ModuleKind (DevExpress.Utils): the modules usage events are told for.
namespace DevExpress.Utils.About {
	public enum ModuleKind : byte {
		Controls = 1
	}
}
