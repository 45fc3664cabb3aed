using System.Diagnostics;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("DefaultApplicationFont")]
	public class DefaultApplicationFont : ApplicationFont {
		public DefaultApplicationFont()
			: base(FontUtils.GetDefaultFontFamily(), FontUtils.GetDefaultFontSize()) {
		}
		protected override ApplicationFont CloneCore() {
			return this;
		}
		protected override string BuildParams() {
			return string.Empty;
		}
		protected override bool EqualsTo(ApplicationFont other) {
			return object.ReferenceEquals(other, this);
		}
		public override string ToString() {
			return "(Default)";
		}
	}
}
