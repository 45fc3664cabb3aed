/*
 * Read-only lists of skins and palettes with case-insensitive lookup by name. A lookup returns the
 * first match; when nothing matches, it returns the fallback's result, or null without a fallback.
 * GetDefaultPalette uses Single, so it throws unless exactly one Default-kind palette is present.
 * Lists from SkinItem.LoadPalettes for vector skins meet that rule, but the empty list returned
 * for other skins does not.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.Utils.Design {
	public class SkinItemCollection
		: ReadOnlyCollection<SkinItem> {
		public SkinItemCollection(IList<SkinItem> list)
			: base(list) {
		}
		public SkinItem GetSkin(string skinName, Func<SkinItem> fallback = null) {
			var result = this.FirstOrDefault(x => string.Equals(x.Name, skinName, StringComparison.OrdinalIgnoreCase));
			if(result == null && fallback != null)
				result = fallback();
			return result;
		}
	}
	public class PaletteItemCollection : ReadOnlyCollection<PaletteItem> {
		public PaletteItemCollection(IList<PaletteItem> list)
			: base(list) {
		}
		public PaletteItem GetPalette(string paletteName, Func<PaletteItem> fallback = null) {
			var result = this.FirstOrDefault(x => string.Equals(x.Name, paletteName, StringComparison.OrdinalIgnoreCase));
			if(result == null && fallback != null)
				result = fallback();
			return result;
		}
	}
	static class PaletteItemCollectionExtensions {
		public static PaletteItem GetDefaultPalette(this PaletteItemCollection @this) {
			return @this.Single(x => x.Kind == DevExpress.LookAndFeel.PaletteKind.Default);
		}
	}
}
