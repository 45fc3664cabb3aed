/*
 * Opens an editor by running a smart-tag action on a component designer: a PropertiesEditorForm
 * maps to the "All Properties..." action, any other editor to "Run Designer". InvokeActionMethod
 * searches every action list for method items with that display name. It calls each match's public
 * parameterless method through reflection.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using DevExpress.Utils.Design;

namespace DevExpress.Utils.Design {
	public static class DesignerActionListHelper {
		public static void InvokeDesignerEditorForm(DesignTimeEditorForm editor, IDesigner designer) {
			if(editor is PropertiesEditorForm) {
				InvokeActionMethod(PropertiesEditorActionList.ActionName, designer);
				return;
			}
			InvokeActionMethod("Run Designer", designer);
		}
		public static void InvokeActionMethod(string name, IDesigner designer) {
			ComponentDesigner componentDesigner = designer as ComponentDesigner;
			foreach (DesignerActionList actionList in componentDesigner.ActionLists) {
				foreach(DesignerActionItem actionItem in actionList.GetSortedActionItems()) {
					if(actionItem.DisplayName == name && actionItem is DesignerActionMethodItem)
						actionList.GetType().GetMethod(((DesignerActionMethodItem)actionItem).MemberName).Invoke(actionList, null);
				} 
			}
		}
	}
}
