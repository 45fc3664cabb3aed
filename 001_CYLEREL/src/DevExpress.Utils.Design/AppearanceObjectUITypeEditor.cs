/*
 * Opens a modal appearance editor from a property grid and writes the accepted result back into
 * the edited AppearanceObject. When several components are selected and their values differ, it
 * edits a fresh object. It then copies the result into each component's appearance through the
 * merge descriptor's inner descriptors.
 */
namespace DevExpress.Utils.Design {
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	public class AppearanceObjectUITypeEditor : UITypeEditor {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if(provider != null) {
				IWindowsFormsEditorService svc = ((IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService)));
				if(svc != null) {
					bool merging = false;
					// A null value under a MergePropertyDescriptor with an object array instance
					// marks a multi-selection; the descriptor type is matched by name alone.
					if(value == null && context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.GetType().Name == "MergePropertyDescriptor" && context.Instance is object[]) {
						value = new DevExpress.Utils.AppearanceObject();
						merging = true;
					}
					DevExpress.Utils.AppearanceObject ao = value as DevExpress.Utils.AppearanceObject;
					// Any value that is not an AppearanceObject comes back as null without showing
					// the dialog.
					if(ao == null) return ao;
					AppearanceObjectEditorForm dlg = new AppearanceObjectEditorForm();
					string name = string.Empty;
					if(context != null && context.PropertyDescriptor != null && context.PropertyDescriptor.ComponentType != null) {
						// For example, component type MyControl and display name Appearance give
						// the title "MyControl - Appearance".
						name = context.PropertyDescriptor.ComponentType.Name + " - " + context.PropertyDescriptor.DisplayName;
					}
					dlg.Init(value, provider, name);
					if(svc.ShowDialog(dlg) == DialogResult.OK) {
						context.OnComponentChanging();
						ao.Reset();
						ao.Assign(dlg.ResultValue);
						if(merging) {
							// The private descriptors field is read by reflection; descriptor i
							// pairs with instance i, so each selected component receives its own
							// copy of the result.
							FieldInfo fi = context.PropertyDescriptor.GetType().GetField("descriptors", BindingFlags.NonPublic | BindingFlags.Instance);
							PropertyDescriptor[] descriptors = fi.GetValue(context.PropertyDescriptor) as PropertyDescriptor[];
							for(int i = 0; i < descriptors.Length; i++) {
								DevExpress.Utils.AppearanceObject appType = descriptors[i].GetValue(((object[])context.Instance)[i]) as DevExpress.Utils.AppearanceObject;
								appType.Reset();
								appType.Assign(ao);
							}
						}
						context.OnComponentChanged();
					}
				}
			}
			return value;
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
	}
}
