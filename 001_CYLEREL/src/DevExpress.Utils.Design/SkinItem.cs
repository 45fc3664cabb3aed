/*
 * Wraps a skin container as a selectable settings value and lists the palettes it offers. For a
 * non-vector skin, LoadPalettes returns an empty collection. For a vector skin, it puts the shared
 * default palette first, followed by the skin's custom SVG palettes sorted by name. Two items are
 * equal only when they hold the very same container instance.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Extensions;
using System.Diagnostics;
using System.Linq;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("SkinItem(Name:{Name})")]
	public class SkinItem : ConfigurationObjectBase<SkinItem> {
		readonly SkinContainer skin;
		public SkinItem(SkinContainer skin) {
			Guard.ArgumentNotNull(skin, "skin");
			this.skin = skin;
		}
		public SkinItem(string skinStyle) : this(SkinManager.Default.Skins[skinStyle]) {
		}
		public PaletteItemCollection LoadPalettes() {
			if(!skin.CommonSkin.IsVectorBasedSkin()) {
				return new PaletteItemCollection(new PaletteItem[] { });
			}
			var customPalettes = skin.CommonSkin
				.CustomSvgPalettes
				.Select(x => new PaletteItem(x.Key.Name))
				.OrderBy(x => x.Name);
			// For example, a vector skin with custom palettes "Violet" and "Amber" yields
			// [(Default), Amber, Violet], with exactly one Default-kind entry.
			var palletes = DefaultWinFormsProjectSettings.Palette.Yield().Concat(customPalettes).ToList();
			return new PaletteItemCollection(palletes);
		}
		public string Name {
			get { return skin.SkinName; }
		}
		public bool ContainsPalettes() {
			// Unlike LoadPalettes, this does not check whether the skin is vector based.
			return skin.CommonSkin.CustomSvgPalettes.Any();
		}
		protected override bool EqualsTo(SkinItem other) {
			return object.ReferenceEquals(other.skin, this.skin);
		}
		protected override SkinItem CloneCore() {
			return new SkinItem(skin);
		}
		protected override string BuildParams() {
			// Regular skins emit "Skin/" plus the skin name; the default subclass overrides this
			// with an empty string.
			return "Skin/" + Name;
		}
		public override string ToString() {
			return Name;
		}
	}
	[DebuggerDisplay("DefaultSkinItem")]
	public class DefaultSkinItem : SkinItem {
		public DefaultSkinItem()
			: base(SkinStyle.DevExpress) {
		}
		protected override SkinItem CloneCore() {
			return this;
		}
		protected override string BuildParams() {
			return string.Empty;
		}
		protected override bool EqualsTo(SkinItem other) {
			return object.ReferenceEquals(other, this);
		}
		public override string ToString() {
			return "(Default)";
		}
	}
}
