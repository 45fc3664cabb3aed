using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public class DesignTimeEditorForm : Form {
		public DesignTimeEditorForm() {
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}
		protected void ApplyDialogFont(IServiceProvider provider) {
			IUIService uiService = provider == null ? null : provider.GetService(typeof(IUIService)) as IUIService;
			Font font = uiService == null ? null : uiService.Styles["DialogFont"] as Font;
			if(font != null)
				Font = font;
		}
	}
}
