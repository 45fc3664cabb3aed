using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	[System.ComponentModel.ToolboxItem(false)]
	public class WinFormsSettingsEmptyView : WinSettingsViewBase {
		public WinFormsSettingsEmptyView(IServiceProvider host, DevExpress.Design.UI.IServiceContainer serviceContainer)
			: base(host) {
			var convertButton = new WinSettingsViewButton { Text = "Convert to a DevExpress project", Dock = DockStyle.Top };
			convertButton.Click += (s, e) => {
				serviceContainer.Resolve<IVsWinFormsProjectConverterService>().ToDevExpressProject();
				serviceContainer.Resolve<IWinFormsSettingsViewHostService>().RequestTransition(WinFormsSettingsViewKind.Detail);
			};
			Controls.Add(convertButton);
			Controls.Add(new Label {
				Text = "This project does not reference the DevExpress libraries. Convert it to a DevExpress project to edit its settings.",
				Dock = DockStyle.Top, Height = 48, Font = new WinSettingsViewCaptionAppearanceObject().Font
			});
		}
	}
}
