// Stands in for DevExpress.XtraEditors.BaseEdit (DevExpress.XtraEditors): an editor of one EditValue, set up by its repository item.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class BaseEdit : Control {
		readonly RepositoryItem properties;
		object editValue;
		public BaseEdit() {
			properties = CreateRepositoryItemCore();
			properties.OwnerEdit = this;
			Font = properties.Appearance.Font;
		}
		protected virtual RepositoryItem CreateRepositoryItemCore() {
			return new RepositoryItem();
		}
		public RepositoryItem Properties {
			get { return properties; }
		}
		public virtual object EditValue {
			get { return editValue; }
			set {
				if(object.Equals(editValue, value))
					return;
				editValue = value;
				OnEditValueChanged();
			}
		}
		public event EventHandler EditValueChanged;
		protected virtual void OnEditValueChanged() {
			if(EditValueChanged != null)
				EditValueChanged(this, EventArgs.Empty);
		}
		protected virtual void OnPropertiesChanged() {
			Invalidate(true);
		}
	}
}
