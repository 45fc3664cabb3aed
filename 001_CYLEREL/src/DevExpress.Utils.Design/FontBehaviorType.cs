/*
 * Wraps a WinForms font behavior as a settings value that prints and emits its enum name. The
 * Default subclass clones to itself, its EqualsTo accepts only the same instance, and it emits an
 * empty parameter string. The Custom subclass inherits all of that and changes only the display
 * text. Distinct Default and Custom instances therefore never match each other, though both carry
 * WindowsFormsFontBehavior.Default.
 */
using DevExpress.XtraEditors;
using DevExpress.Utils.Design.Extensions;
using System.Diagnostics;

namespace DevExpress.Utils.Design {
	[DebuggerDisplay("FontBehaviorType(Behavior={behavior})")]
	public class FontBehaviorType : ConfigurationObjectBase<FontBehaviorType> {
		readonly WindowsFormsFontBehavior behavior;
		public FontBehaviorType(WindowsFormsFontBehavior behavior) {
			this.behavior = behavior;
		}
		protected override bool EqualsTo(FontBehaviorType other) {
			return FontBehaviorTypeHelper.AreEqual(this, other);
		}
		protected override FontBehaviorType CloneCore() {
			return new FontBehaviorType(behavior);
		}
		protected override string BuildParams() {
			return behavior.ToString();
		}
		public override string ToString() {
			return behavior.ToString();
		}
		public WindowsFormsFontBehavior Behavior {
			get { return behavior; }
		}
	}
	[DebuggerDisplay("DefaultFontBehaviorType")]
	public class DefaultFontBehaviorType : FontBehaviorType {
		public DefaultFontBehaviorType()
			: base(WindowsFormsFontBehavior.Default) {
		}
		protected override bool EqualsTo(FontBehaviorType other) {
			return object.ReferenceEquals(other, this);
		}
		protected override FontBehaviorType CloneCore() {
			return this;
		}
		protected override string BuildParams() {
			return string.Empty;
		}
		public override string ToString() {
			return "(Default)";
		}
	}
	[DebuggerDisplay("CustomFontBehaviorType")]
	public class CustomFontBehaviorType : DefaultFontBehaviorType {
		public CustomFontBehaviorType()
			: base() {
		}
		public override string ToString() {
			return "(Custom)";
		}
	}
}
