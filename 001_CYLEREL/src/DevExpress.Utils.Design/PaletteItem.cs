/*
 * Represents a skin palette chosen by name, tagged with a kind that separates regular entries from
 * the default placeholder. Regular items compare by name only, case-sensitively, so kind plays no
 * part. The Default subclass, named "(Default)", clones to itself, matches only its own instance
 * and contributes an empty parameter string.
 */
using DevExpress.LookAndFeel;
using System.Diagnostics;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("PaletteItem(Name:{Name})")]
	public class PaletteItem : ConfigurationObjectBase<PaletteItem> {
		readonly string palette;
		readonly PaletteKind kind;
		/// <summary>
		/// This public constructor always yields Regular items; other kinds come through the
		/// protected constructor, as DefaultPaletteItem does.
		/// </summary>
		public PaletteItem(string palette)
			: this(palette, PaletteKind.Regular) {
		}
		protected PaletteItem(string palette, PaletteKind kind) {
			Guard.ArgumentNotNull(palette, "palette");
			this.palette = palette;
			this.kind = kind;
		}
		public string Name {
			get { return palette; }
		}
		public PaletteKind Kind {
			get {
				return kind;
			}
		}
		protected override bool EqualsTo(PaletteItem other) {
			return object.Equals(this.Name, other.Name);
		}
		protected override PaletteItem CloneCore() {
			return new PaletteItem(palette, kind);
		}
		protected override string BuildParams() {
			return palette;
		}
		public override string ToString() {
			return palette;
		}
	}
	[DebuggerDisplay("DefaultPaletteItem")]
	public class DefaultPaletteItem : PaletteItem {
		const string DefaultPaletteName = "(Default)";
		public DefaultPaletteItem()
			: base(DefaultPaletteName, PaletteKind.Default) {
		}
		protected override PaletteItem CloneCore() {
			return this;
		}
		protected override string BuildParams() {
			return string.Empty;
		}
		protected override bool EqualsTo(PaletteItem other) {
			return object.ReferenceEquals(other, this);
		}
		public override string ToString() {
			return DefaultPaletteName;
		}
	}
}
