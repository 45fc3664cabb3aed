using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DevExpress.Utils.Design {
	public static class WinFormsSettingsDesigner {
		public static void Show(IServiceProvider serviceProvider) {
			using(var form = new Form { Text = "DevExpress Project Settings", Size = new Size(520, 640), StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false }) {
				form.Controls.Add(new WinFormsSettingsViewHost(serviceProvider) { Dock = DockStyle.Fill });
				var uiService = serviceProvider.GetService(typeof(IUIService)) as IUIService;
				if(uiService != null)
					uiService.ShowDialog(form);
				else
					form.ShowDialog();
			}
		}
	}
}
