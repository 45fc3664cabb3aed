// Stands in for Visual Studio's IUIService: dialogs, messages and the dialog font of the designer host.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DesignTimeHost {
	public class DesignerUIService : IUIService {
		readonly Hashtable styles = new Hashtable { { "DialogFont", Control.DefaultFont }, { "HighlightColor", SystemColors.Highlight } };
		public IDictionary Styles {
			get { return styles; }
		}
		public bool CanShowComponentEditor(object component) {
			return TypeDescriptor.GetEditor(component, typeof(ComponentEditor)) != null;
		}
		public bool ShowComponentEditor(object component, IWin32Window parent) {
			var editor = TypeDescriptor.GetEditor(component, typeof(ComponentEditor)) as WindowsFormsComponentEditor;
			return editor != null && editor.EditComponent(component, parent);
		}
		public IWin32Window GetDialogOwnerWindow() {
			return null;
		}
		public void SetUIDirty() {
		}
		public virtual DialogResult ShowDialog(Form form) {
			return form.ShowDialog();
		}
		public void ShowError(string message) {
			MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		public void ShowError(Exception ex) {
			ShowError(ex.Message);
		}
		public void ShowError(Exception ex, string message) {
			ShowError(message + Environment.NewLine + ex.Message);
		}
		public void ShowMessage(string message) {
			MessageBox.Show(message);
		}
		public void ShowMessage(string message, string caption) {
			MessageBox.Show(message, caption);
		}
		public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons) {
			return MessageBox.Show(message, caption, buttons);
		}
		public bool ShowToolWindow(Guid toolWindow) {
			return false;
		}
	}
}
