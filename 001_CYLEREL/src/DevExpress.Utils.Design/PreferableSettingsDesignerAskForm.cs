using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	internal class PreferableSettingsDesignerAskForm : Form {
		readonly RadioButton dxDesignerButton = new RadioButton { Text = "DevExpress Project Settings page", AutoSize = true, Checked = true };
		readonly RadioButton vsDesignerButton = new RadioButton { Text = "Visual Studio's project settings", AutoSize = true };
		readonly CheckBox dontAskAgainCheck = new CheckBox { Text = "Don't ask again", AutoSize = true, Checked = true };
		public PreferableSettingsDesignerAskForm(IServiceProvider serviceProvider) {
			Text = "Project Settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			WindowsFormsDesignTimeSettings.ApplyDesignSettings(this, serviceProvider);
			var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
			panel.Controls.Add(new Label { Text = "Which designer should edit this project's DevExpress settings?", AutoSize = true });
			panel.Controls.AddRange(new Control[] { dxDesignerButton, vsDesignerButton, dontAskAgainCheck, okButton, cancelButton });
			Controls.Add(panel);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}
		public PreferableProjectSettingsDesigner Designer {
			get { return dxDesignerButton.Checked ? PreferableProjectSettingsDesigner.DXSettingsDesigner : PreferableProjectSettingsDesigner.VSSettingsDesigner; }
			set {
				dxDesignerButton.Checked = value == PreferableProjectSettingsDesigner.DXSettingsDesigner;
				vsDesignerButton.Checked = !dxDesignerButton.Checked;
			}
		}
		public bool DontAskAgain {
			get { return dontAskAgainCheck.Checked; }
		}
	}
}
