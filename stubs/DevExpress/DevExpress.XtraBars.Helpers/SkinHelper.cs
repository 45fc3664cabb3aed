// Stands in for DevExpress.XtraBars.Helpers.SkinHelper (DevExpress.XtraBars): fills galleries with the skins and a skin's palettes.
using System;
using System.Linq;
using DevExpress.Skins;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Helpers {
	public static class SkinHelper {
		public static void InitSkinGallery(PopupGalleryEdit edit, bool clearItems, bool vectorSkinsOnly, bool sortByName) {
			var items = edit.Properties.Gallery.Items;
			if(clearItems)
				items.Clear();
			var skins = SkinManager.Default.Skins.Where(x => !vectorSkinsOnly || x.CommonSkin.IsVectorBasedSkin());
			if(sortByName)
				skins = skins.OrderBy(x => x.SkinName, StringComparer.OrdinalIgnoreCase);
			items.AddRange(skins.Select(x => new GalleryItem(x.SkinName, x.SkinName)));
		}
		public static void InitSkinPaletteGallery(PopupGalleryEdit edit, ISkinProvider provider, bool clearItems, bool sortByName) {
			var items = edit.Properties.Gallery.Items;
			if(clearItems)
				items.Clear();
			var skin = SkinManager.Default.Skins[provider.SkinName];
			if(skin == null)
				return;
			items.Add(new GalleryItem("Default", Skin.DefaultSkinPaletteName));
			var palettes = skin.CommonSkin.CustomSvgPalettes.Keys.Select(x => x.Name);
			if(sortByName)
				palettes = palettes.OrderBy(x => x, StringComparer.OrdinalIgnoreCase);
			items.AddRange(palettes.Select(x => new GalleryItem(x, x)));
		}
	}
}
