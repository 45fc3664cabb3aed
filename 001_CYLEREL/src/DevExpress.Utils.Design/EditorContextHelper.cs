using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public class EditorContextHelper : ITypeDescriptorContext, IWindowsFormsEditorService {
		readonly IDesigner designer;
		readonly PropertyDescriptor property;
		Form dropDownForm;
		public EditorContextHelper(IDesigner designer, PropertyDescriptor property) {
			this.designer = designer;
			this.property = property;
		}
		public IContainer Container { get { return designer.Component.Site == null ? null : designer.Component.Site.Container; } }
		public object Instance { get { return designer.Component; } }
		public PropertyDescriptor PropertyDescriptor { get { return property; } }
		public object GetService(Type serviceType) {
			if(serviceType == typeof(IWindowsFormsEditorService) || serviceType == typeof(ITypeDescriptorContext))
				return this;
			ISite site = designer.Component.Site;
			return site == null ? null : site.GetService(serviceType);
		}
		public bool OnComponentChanging() {
			var changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(changeService != null)
				changeService.OnComponentChanging(Instance, property);
			return true;
		}
		public void OnComponentChanged() {
			var changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(changeService != null)
				changeService.OnComponentChanged(Instance, property, null, null);
		}
		public DialogResult ShowDialog(Form dialog) {
			var uiService = GetService(typeof(IUIService)) as IUIService;
			return uiService != null ? uiService.ShowDialog(dialog) : dialog.ShowDialog();
		}
		public void DropDownControl(Control control) {
			using(dropDownForm = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = Cursor.Position, ClientSize = control.Size }) {
				control.Dock = DockStyle.Fill;
				dropDownForm.Controls.Add(control);
				dropDownForm.Deactivate += (s, e) => CloseDropDown();
				dropDownForm.ShowDialog();
				dropDownForm.Controls.Remove(control);
			}
			dropDownForm = null;
		}
		public void CloseDropDown() {
			if(dropDownForm != null)
				dropDownForm.Close();
		}
		public static IDesigner GetDesigner(IComponent component) {
			var host = component.Site == null ? null : component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
			return host == null ? null : host.GetDesigner(component);
		}
		public static object EditValue(IDesigner designer, object component, string propertyName) {
			PropertyDescriptor property = TypeDescriptor.GetProperties(component)[propertyName];
			var editor = property.GetEditor(typeof(UITypeEditor)) as UITypeEditor;
			if(editor == null)
				return null;
			var context = new EditorContextHelper(designer, property);
			object value = property.GetValue(component);
			object newValue = editor.EditValue(context, context, value);
			if(!property.IsReadOnly && !Equals(value, newValue))
				property.SetValue(component, newValue);
			return newValue;
		}
	}
}
