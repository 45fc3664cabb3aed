using System;

namespace DevExpress.Utils.Design.AppearanceObjectEditorExtend {
	public class AppearanceObjectEditorPocoViewModel : AppearanceObjectEditorViewModel {
		public AppearanceObjectEditorPocoViewModel(AppearanceObject copyEditingValue, string currentAppearanceName)
			: base(copyEditingValue, currentAppearanceName) {
		}
		public event EventHandler Updated;
		public override AppearanceObjectEditorModel SelectedTemplateAppearance {
			get { return base.SelectedTemplateAppearance; }
			set {
				if(ReferenceEquals(base.SelectedTemplateAppearance, value))
					return;
				OnSelectedTemplateAppearanceChanging();
				base.SelectedTemplateAppearance = value;
				OnSelectedTemplateAppearanceChanged();
			}
		}
		public override bool UpdateTrigger {
			get { return base.UpdateTrigger; }
			set {
				base.UpdateTrigger = value;
				if(Updated != null)
					Updated(this, EventArgs.Empty);
			}
		}
		public bool CanAddToCollection() {
			return SelectedTemplateAppearance != null && CanAddToCollection(null);
		}
		public new bool CanSave() {
			return SelectedTemplateAppearance != null && base.CanSave();
		}
	}
}
