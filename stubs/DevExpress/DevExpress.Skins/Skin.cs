// Stands in for DevExpress.Skins.Skin (DevExpress.Utils): a skin's common part with its SVG palettes.
using System.Collections.Generic;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins {
	public class Skin {
		public const string DefaultSkinPaletteName = "DefaultSkinPalette";
		readonly bool vectorBased;
		public Skin(bool vectorBased) {
			this.vectorBased = vectorBased;
			CustomSvgPalettes = new Dictionary<SvgPaletteKey, SvgPalette>();
		}
		public Dictionary<SvgPaletteKey, SvgPalette> CustomSvgPalettes { get; private set; }
		public bool IsVectorBasedSkin() {
			return vectorBased;
		}
	}
}
