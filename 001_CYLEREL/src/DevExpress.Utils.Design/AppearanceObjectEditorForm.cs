using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Design.AppearanceObjectEditorExtend;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;

namespace DevExpress.Utils.Design {
	public class AppearanceObjectEditorForm : DesignTimeEditorForm {
		readonly AppearanceObjectListBox lbTemplates = new AppearanceObjectListBox { Dock = DockStyle.Fill, IntegralHeight = false };
		readonly PropertyGrid pgAppearance = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
		readonly AppearancePreview preview = new AppearancePreview { Dock = DockStyle.Bottom, Height = 72 };
		readonly SimpleButton btnAdd = new SimpleButton { Text = "Save as Template..." };
		readonly SimpleButton btnSave = new SimpleButton { Text = "Save" };
		readonly SimpleButton btnRename = new SimpleButton { Text = "Rename..." };
		readonly SimpleButton btnDelete = new SimpleButton { Text = "Delete" };
		AppearanceObjectEditorPocoViewModel viewModel;
		bool updating;
		public AppearanceObjectEditorForm() {
			Text = "Appearance Editor";
			ClientSize = new Size(640, 420);
			MinimumSize = new Size(480, 320);
			var commands = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
			foreach(SimpleButton button in new[] { btnAdd, btnSave, btnRename, btnDelete }) {
				button.Size = new Size(116, 25);
				commands.Controls.Add(button);
			}
			var templates = new Panel { Dock = DockStyle.Left, Width = 272, Padding = new Padding(8) };
			templates.Controls.Add(lbTemplates);
			templates.Controls.Add(commands);
			var properties = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
			properties.Controls.Add(pgAppearance);
			properties.Controls.Add(preview);
			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
			var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Size = new Size(80, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right };
			var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right };
			buttons.Controls.AddRange(new Control[] { ok, cancel });
			ok.Location = new Point(buttons.Width - 176, 8);
			cancel.Location = new Point(buttons.Width - 88, 8);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { properties, templates, buttons });
			lbTemplates.MeasureItem += (s, e) => e.ItemHeight = Math.Max(e.ItemHeight, Model(e.Index).AppearanceObject.Font.Height + 6);
			lbTemplates.DrawItem += OnDrawTemplate;
			lbTemplates.SelectedIndexChanged += (s, e) => {
				if(!updating && lbTemplates.SelectedItem != null)
					viewModel.SelectedTemplateAppearance = (AppearanceObjectEditorModel)lbTemplates.SelectedItem;
			};
			pgAppearance.PropertyValueChanged += (s, e) => preview.Invalidate();
			btnAdd.Click += (s, e) => viewModel.AddToCollection(InputArgs(AppearanceObjectEditorViewModel.DefaultNewName));
			btnSave.Click += (s, e) => viewModel.Save();
			btnRename.Click += (s, e) => viewModel.Rename(viewModel.SelectedTemplateAppearance, InputArgs(viewModel.SelectedTemplateAppearance.TemplateName));
			btnDelete.Click += (s, e) => viewModel.Delete(viewModel.SelectedTemplateAppearance, new XtraMessageBoxArgs {
				Owner = this, Caption = "Delete Template", Buttons = new[] { DialogResult.Yes, DialogResult.No },
				Text = "Delete the '" + viewModel.SelectedTemplateAppearance.TemplateName + "' template?"
			});
			NotifyHelper.CanExecuteChanged += OnCanExecuteChanged;
		}
		public AppearanceObject ResultValue { get; private set; }
		public void Init(object value, IServiceProvider provider, string name) {
			ApplyDialogFont(provider);
			var copy = new AppearanceObject();
			copy.Assign(value as AppearanceObject);
			viewModel = new AppearanceObjectEditorPocoViewModel(copy, name);
			viewModel.Updated += (s, e) => UpdateView();
			UpdateView();
		}
		AppearanceObjectEditorModel Model(int index) {
			return (AppearanceObjectEditorModel)lbTemplates.Items[index];
		}
		XtraInputBoxArgs InputArgs(string defaultResponse) {
			return new XtraInputBoxArgs { Owner = this, Caption = AppearanceObjectEditorViewModel.DefaultCaption, Prompt = AppearanceObjectEditorViewModel.DefaultPrompt, DefaultResponse = defaultResponse };
		}
		void OnDrawTemplate(object sender, DrawItemEventArgs e) {
			e.DrawBackground();
			if(e.Index < 0)
				return;
			AppearanceObject appearance = Model(e.Index).AppearanceObject;
			Rectangle bounds = Rectangle.Inflate(e.Bounds, -2, -2);
			using(var brush = new SolidBrush(appearance.BackColor.IsEmpty ? SystemColors.Window : appearance.BackColor))
				e.Graphics.FillRectangle(brush, bounds);
			Color fore = appearance.ForeColor.IsEmpty ? SystemColors.WindowText : appearance.ForeColor;
			TextRenderer.DrawText(e.Graphics, Model(e.Index).TemplateName, appearance.Font, bounds, fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			if((e.State & DrawItemState.Selected) != 0) {
				using(var pen = new Pen(SystemColors.Highlight, 2))
					e.Graphics.DrawRectangle(pen, bounds);
			}
		}
		void UpdateView() {
			if(viewModel == null)
				return;
			updating = true;
			AppearanceObjectEditorModel selected = viewModel.SelectedTemplateAppearance;
			lbTemplates.BeginUpdate();
			lbTemplates.Items.Clear();
			foreach(AppearanceObjectEditorModel model in viewModel.TemplateAppearances)
				lbTemplates.Items.Add(model);
			lbTemplates.CalculateViewInfo();
			lbTemplates.SelectedItem = selected;
			lbTemplates.EndUpdate();
			object appearance = selected == null ? null : selected.AppearanceObject;
			if(pgAppearance.SelectedObject != appearance)
				pgAppearance.SelectedObject = appearance;
			preview.SetAppearance(new[] { appearance });
			UpdateButtons();
			updating = false;
		}
		void UpdateButtons() {
			AppearanceObjectEditorModel selected = viewModel.SelectedTemplateAppearance;
			btnAdd.Enabled = viewModel.CanAddToCollection();
			btnSave.Enabled = viewModel.CanSave();
			btnRename.Enabled = btnDelete.Enabled = selected != null && (selected.ModelState & AppearanceViewModelState.AllowDelete) != 0;
		}
		void OnCanExecuteChanged(object sender, string methodName) {
			if(sender == viewModel)
				UpdateButtons();
		}
		protected override void OnFormClosing(FormClosingEventArgs e) {
			if(DialogResult == DialogResult.OK && viewModel != null && viewModel.SelectedTemplateAppearance != null)
				ResultValue = viewModel.SelectedTemplateAppearance.AppearanceObject;
			base.OnFormClosing(e);
		}
		protected override void OnFormClosed(FormClosedEventArgs e) {
			NotifyHelper.CanExecuteChanged -= OnCanExecuteChanged;
			base.OnFormClosed(e);
		}
		protected override void Dispose(bool disposing) {
			if(disposing)
				NotifyHelper.CanExecuteChanged -= OnCanExecuteChanged;
			base.Dispose(disposing);
		}
	}
}
