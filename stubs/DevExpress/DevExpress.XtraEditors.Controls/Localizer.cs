// Stands in for DevExpress.XtraEditors.Controls.Localizer (DevExpress.XtraEditors): the editors' strings in the active language (English here).
namespace DevExpress.XtraEditors.Controls {
	public class Localizer {
		static readonly string[] english = { "Equals", "Does not equal", "Is greater than", "Is less than", "Is less than or equal to", "Is greater than or equal to", "And", "Or" };
		static Localizer active = new Localizer();
		public static Localizer Active {
			get { return active; }
			set { active = value ?? new Localizer(); }
		}
		public virtual string GetLocalizedString(StringId id) {
			return english[(int)id];
		}
	}
}
