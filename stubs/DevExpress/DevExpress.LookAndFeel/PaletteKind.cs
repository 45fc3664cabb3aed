// Stands in for DevExpress.LookAndFeel.PaletteKind (DevExpress.Utils).
namespace DevExpress.LookAndFeel {
	public enum PaletteKind {
		Default,
		Regular
	}
}
