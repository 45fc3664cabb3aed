// Stands in for DevExpress.Skins.SvgPaletteKey (DevExpress.Utils).
namespace DevExpress.Skins {
	public class SvgPaletteKey {
		public SvgPaletteKey(string name) {
			Name = name;
		}
		public string Name { get; private set; }
	}
}
