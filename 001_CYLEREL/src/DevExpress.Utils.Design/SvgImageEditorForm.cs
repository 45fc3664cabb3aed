using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils.Svg;
using DevExpress.XtraTab;

namespace DevExpress.Utils.Design {
	public class SvgImageEditorForm : Form {
		readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
		readonly XtraTabPage resourcesPage = new XtraTabPage { Text = "Project Resources" };
		readonly XtraTabPage imageGalleryPage = new XtraTabPage { Text = "DevExpress Gallery" };
		readonly RadioButton localResource = new RadioButton { Text = "Local resource", Location = new Point(8, 8), AutoSize = true };
		readonly RadioButton projectResource = new RadioButton { Text = "Project resource file", Location = new Point(140, 8), AutoSize = true };
		readonly ComboBox resources = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(8, 36), Width = 200 };
		readonly ListBox items = new ListBox { Location = new Point(8, 64), Size = new Size(200, 200) };
		readonly PictureBox picture = new PictureBox { Location = new Point(216, 36), Size = new Size(228, 228), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.CenterImage };
		readonly Button importButton = new Button { Text = "Import...", Location = new Point(8, 272) };
		readonly Button clearButton = new Button { Text = "Clear", Location = new Point(88, 272) };
		readonly ListView gallery = new ListView { Dock = DockStyle.Fill, View = View.LargeIcon, HideSelection = false, LargeImageList = new ImageList { ImageSize = new Size(32, 32) } };
		readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
		SvgImageEditorViewModel viewModel;
		bool updating;
		public SvgImageEditorForm() {
			Text = "Image Picker";
			ClientSize = new Size(470, 380);
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			Options = new SvgImageEditorOptions();
			resourcesPage.Controls.AddRange(new Control[] { localResource, projectResource, resources, items, picture, importButton, clearButton });
			imageGalleryPage.Controls.Add(gallery);
			tabControl.TabPages.Add(resourcesPage);
			tabControl.TabPages.Add(imageGalleryPage);
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
			buttons.Controls.Add(okButton);
			Controls.Add(tabControl);
			Controls.Add(buttons);
			AcceptButton = okButton;
			okButton.Click += (s, e) => OnOkClick();
			localResource.CheckedChanged += (s, e) => { if(!updating) viewModel.UseLocalResource = localResource.Checked; };
			resources.SelectedIndexChanged += (s, e) => { if(!updating) viewModel.SelectedResource = resources.SelectedItem as string; };
			items.SelectedIndexChanged += (s, e) => { if(!updating) viewModel.SelectedItem = items.SelectedItem as string; };
			items.AllowDrop = true;
			items.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
			items.DragDrop += (s, e) => viewModel.ImportResources((string[])e.Data.GetData(DataFormats.FileDrop));
			importButton.Click += (s, e) => {
				if(viewModel.UseLocalResource) viewModel.ImportLocalResource();
				else viewModel.ImportProjectResource();
			};
			clearButton.Click += (s, e) => viewModel.Clear();
		}
		public SvgImageEditorOptions Options { get; private set; }
		public XtraTabPage ImageGalleryPage { get { return imageGalleryPage; } }
		public object EditValue { get; set; }
		public void Init(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			EditValue = value;
			if(!Options.UseDefaultPicker)
				resourcesPage.PageVisible = false;
			if(Options.PickerContentShowMode == ImagePickerContentShowMode.ProjectResourceScope)
				localResource.Enabled = false;
			gallery.MultiSelect = Options.AllowGalleryMultiSelect;
			if(imageGalleryPage.PageVisible)
				LoadGallery();
			if(!Options.UseDefaultPicker)
				return;
			viewModel = ViewModelSource.Create(() => new SvgImageEditorViewModel(value as SvgImage, typeof(SvgImage), provider));
			viewModel.ClientSize = picture.Size;
			((INotifyPropertyChanged)viewModel).PropertyChanged += (s, e) => UpdateResourcesPage();
			UpdateResourcesPage();
		}
		void LoadGallery() {
			DXSvgImageGalleryStorage.Default.Load();
			foreach(DXSvgImageGalleryItem item in DXSvgImageGalleryStorage.Default.Items) {
				gallery.LargeImageList.Images.Add(new SvgBitmap(item.SvgImage).Render(gallery.LargeImageList.ImageSize, null));
				gallery.Items.Add(new ListViewItem(item.Name, gallery.LargeImageList.Images.Count - 1) { Tag = item });
			}
		}
		void UpdateResourcesPage() {
			if(updating)
				return;
			updating = true;
			localResource.Checked = viewModel.UseLocalResource;
			projectResource.Checked = !viewModel.UseLocalResource;
			resources.Enabled = items.Enabled = !viewModel.UseLocalResource;
			clearButton.Enabled = viewModel.UseLocalResource;
			if(!resources.Items.Cast<string>().SequenceEqual(viewModel.Resources)) {
				resources.Items.Clear();
				resources.Items.AddRange(viewModel.Resources.ToArray());
			}
			resources.SelectedItem = viewModel.SelectedResource;
			if(!items.Items.Cast<string>().SequenceEqual(viewModel.Items)) {
				items.Items.Clear();
				items.Items.AddRange(viewModel.Items.ToArray());
			}
			items.SelectedItem = viewModel.SelectedItem;
			picture.Image = viewModel.DisplayImage;
			updating = false;
		}
		void OnOkClick() {
			if(viewModel == null || tabControl.SelectedTab == imageGalleryPage)
				return;
			viewModel.Apply();
			EditValue = viewModel.EditValue;
		}
		public ResourceInfo GetSelectedImageResourceInfo() {
			return viewModel == null ? null : viewModel.SelectedItemResourceInfo;
		}
		public IEnumerable<DXSvgImageGalleryItem> GetGalleryValues() {
			return gallery.SelectedItems.Cast<ListViewItem>().Select(x => (DXSvgImageGalleryItem)x.Tag).ToList();
		}
	}
}
