// Stands in for DevExpress.Skins.SkinManager (DevExpress.Utils): the registered skins and the palettes of the vector ones.
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins {
	public class SkinManager {
		static readonly SkinManager defaultManager = new SkinManager();
		readonly SkinContainerCollection skins = new SkinContainerCollection();
		SkinManager() {
			Register(SkinStyle.DevExpress, false);
			Register(SkinStyle.DevExpressDark, false);
			Register(SkinStyle.VisualStudio2013Blue, false);
			Register(SkinStyle.Seven, false);
			Register(SkinStyle.Basic, true, "Blue Dark", "Pine Light", "Violet Light");
			Register(SkinStyle.Bezier, true, "Aquarelle", "Dragonfly", "Fireball", "Sky Blue");
			Register(SkinStyle.Office2019Colorful, true, "Amber", "Forest", "Plum");
		}
		void Register(string name, bool vector, params string[] palettes) {
			var skin = new Skin(vector);
			foreach(var palette in palettes)
				skin.CustomSvgPalettes.Add(new SvgPaletteKey(palette), new SvgPalette());
			skins.Add(new SkinContainer(name, skin));
		}
		public static SkinManager Default {
			get { return defaultManager; }
		}
		public SkinContainerCollection Skins {
			get { return skins; }
		}
	}
}
