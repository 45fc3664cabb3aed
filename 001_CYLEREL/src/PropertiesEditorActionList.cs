/*
 * Supplies a single smart-tag command, "All Properties...", that opens a modal
 * PropertiesEditorForm for the component. The item binds to EditProperties by method name, and
 * DesignerActionListHelper finds it through ActionName. Renaming either one breaks that reflective
 * call.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils.Design;

namespace DevExpress.Utils.Design {
	public class PropertiesEditorActionList : DesignerActionList {
		public const string ActionName = "All Properties...";
		public PropertiesEditorActionList(IComponent component) : base(component) {
		}
		public override DesignerActionItemCollection GetSortedActionItems() {
			return new DesignerActionItemCollection { new DesignerActionMethodItem(this, "EditProperties", ActionName, string.Empty) };
		}
		public void EditProperties() {
			BaseDesignerActionListGlyphHelper.HideSmartPanel(Component);
			IUIService uiService = GetService(typeof(IUIService)) as IUIService;
			using (PropertiesEditorForm form = new PropertiesEditorForm()) {
				form.Text = Component.Site.Name;
				form.InitEditingObject(Component);
				// Owner is null when no IUIService is available, so the dialog then opens without
				// an explicit owner.
				IWin32Window owner = uiService?.GetDialogOwnerWindow();
				form.ShowDialog(owner);
			}
		}
	}
}
