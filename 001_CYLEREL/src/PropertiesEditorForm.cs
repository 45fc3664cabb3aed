/*
 * A designer form that edits one object through PropertiesEditorDesigner pages. When the object
 * has a property typed as RepositoryItem or a subclass, InitEditingObject passes "Options" to the
 * base initialiser. That is the caption of the page the designer adds in that case.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils.Design {
	public partial class PropertiesEditorForm : BaseDesignerForm {
		public PropertiesEditorForm() {
			InitializeComponent();
		}
		protected override string RegistryStorePath {
			get { return base.RegistryStorePath + "CommonDesigner"; }
		}
		protected override void CreateDesigner() {
			ActiveDesigner = new PropertiesEditorDesigner(this);
		}
		public override void InitEditingObject(object editingObject) {
			if(EditingObjectContainsRepositoryItem(editingObject)) {
				base.InitEditingObject(editingObject, "Options");
			} else {
				base.InitEditingObject(editingObject);
			}
			NavBar.Elements.First().HeaderVisible = false;
		}
		internal bool EditingObjectContainsRepositoryItem(object editingObject = null) {
			// Uses the argument when given, else EditingComponent, and returns false when both are
			// null. Only declared property types are checked, not property values.
			Type componentType = editingObject == null ? EditingComponent?.GetType() : editingObject.GetType();
			if(componentType == null) return false;
			return TypeDescriptor.GetProperties(editingObject ?? EditingComponent).Cast<PropertyDescriptor>().Any(x => typeof(RepositoryItem).IsAssignableFrom(x.PropertyType));
		}
	}
}
