using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public class DXImageEditor : UITypeEditor {
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			var editorService = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if(editorService == null)
				return value;
			Type propertyType = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : typeof(Image);
			using(DXImagePickerForm form = DXImageEditorFactory.CreateForm(provider, null, propertyType, value))
				return editorService.ShowDialog(form) == DialogResult.OK ? form.EditValue : value;
		}
	}
}
