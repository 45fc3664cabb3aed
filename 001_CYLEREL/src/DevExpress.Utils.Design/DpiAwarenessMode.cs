/*
 * Wraps a DPI-awareness kind as a settings value whose parameter string and display text are the
 * enum name. The Default subclass is a sentinel: it clones to itself, its EqualsTo accepts only
 * the same instance, and it emits an empty parameter string. That keeps a default choice apart
 * from an explicitly chosen SystemAware mode.
 */
using DevExpress.Utils.DPI;
using System.Diagnostics;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("DpiAwarenessMode(Kind={Kind})")]
	public class DpiAwarenessMode : ConfigurationObjectBase<DpiAwarenessMode> {
		readonly DpiAwarenessKind kind;
		public DpiAwarenessMode(DpiAwarenessKind kind) {
			this.kind = kind;
		}
		protected override bool EqualsTo(DpiAwarenessMode other) {
			return kind == other.kind;
		}
		protected override DpiAwarenessMode CloneCore() {
			return new DpiAwarenessMode(kind);
		}
		protected override string BuildParams() {
			return kind.ToString();
		}
		public override string ToString() {
			return kind.ToString();
		}
		public DpiAwarenessKind Kind { get { return kind; } }
	}
	[DebuggerDisplay("DefaultDpiAwarenessMode")]
	public class DefaultDpiAwarenessMode : DpiAwarenessMode {
		public DefaultDpiAwarenessMode()
			: base(DpiAwarenessKind.SystemAware) {
		}
		protected override DpiAwarenessMode CloneCore() {
			return this;
		}
		protected override string BuildParams() {
			return string.Empty;
		}
		protected override bool EqualsTo(DpiAwarenessMode other) {
			// Identity only, so a separate new DpiAwarenessMode(SystemAware) is not matched here
			// despite having the same kind.
			return object.ReferenceEquals(other, this);
		}
		public override string ToString() {
			return "(Default)";
		}
	}
}
