using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Design.ImageEditor;

namespace DevExpress.Utils.Design {
	public class DXImagePickerForm : Form {
		readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
		readonly TabPage localPage = new TabPage("Local Resource");
		readonly TabPage projectPage = new TabPage("Project Resource");
		readonly TabPage galleryPage = new TabPage("DevExpress Images");
		readonly PictureBox localPicture = new PictureBox { Location = new Point(8, 8), Size = new Size(300, 240), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom };
		readonly Button localImport = new Button { Text = "Import...", Location = new Point(8, 256) };
		readonly ComboBox resources = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(8, 8), Width = 200 };
		readonly ListBox items = new ListBox { Location = new Point(8, 36), Size = new Size(200, 212) };
		readonly PictureBox projectPicture = new PictureBox { Location = new Point(216, 8), Size = new Size(200, 240), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom };
		readonly Button projectImport = new Button { Text = "Import...", Location = new Point(8, 256) };
		readonly ListView gallery = new ListView { Dock = DockStyle.Fill, View = View.List, HideSelection = false, SmallImageList = new ImageList() };
		readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
		IServiceProvider serviceProvider;
		ImageEditorViewModel viewModel;
		Image localImage;
		bool updating;
		public DXImagePickerForm(DXImagePickerFormOptions options) {
			Text = "Select Image";
			ClientSize = new Size(440, 360);
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			gallery.MultiSelect = options.AllowMultiSelect;
			localPage.Controls.AddRange(new Control[] { localPicture, localImport });
			projectPage.Controls.AddRange(new Control[] { resources, items, projectPicture, projectImport });
			galleryPage.Controls.Add(gallery);
			tabControl.TabPages.AddRange(new[] { localPage, projectPage, galleryPage });
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
			buttons.Controls.Add(okButton);
			Controls.Add(tabControl);
			Controls.Add(buttons);
			AcceptButton = okButton;
			okButton.Click += (s, e) => ApplyChanges();
			localImport.Click += (s, e) => {
				using(var dialog = new OpenFileDialog { Filter = "Image files (*.gif, *.jpg, *.jpeg, *.bmp, *.wmf, *.png)|*.gif;*.jpg;*.jpeg;*.bmp;*.wmf;*.png|All Files (*.*)|*.*" })
					if(dialog.ShowDialog(this) == DialogResult.OK)
						localPicture.Image = localImage = Image.FromFile(dialog.FileName);
			};
			resources.SelectedIndexChanged += (s, e) => { if(!updating) viewModel.SelectedResource = resources.SelectedItem as string; };
			items.SelectedIndexChanged += (s, e) => { if(!updating) viewModel.SelectedItem = items.SelectedItem as string; };
			projectImport.Click += (s, e) => viewModel.ImportProjectResource();
		}
		protected ListView GalleryList { get { return gallery; } }
		public object EditValue { get; set; }
		public IList<ImageInfo> Result { get; private set; }
		public void InitServices(IServiceProvider serviceProvider, ResourcePickerUIWrapper wrapper) {
			this.serviceProvider = serviceProvider;
			viewModel = wrapper.ViewModel;
			EditValue = viewModel.EditValue;
			localPicture.Image = localImage = viewModel.UseLocalResource ? viewModel.Value as Image : null;
			tabControl.SelectedTab = viewModel.UseLocalResource ? localPage : projectPage;
			viewModel.UseLocalResource = false;
			((INotifyPropertyChanged)viewModel).PropertyChanged += (s, e) => UpdateProjectPage();
			UpdateProjectPage();
		}
		public void OnDataLoaded() {
			if(InvokeRequired) {
				BeginInvoke(new Action(OnDataLoaded));
				return;
			}
			gallery.Items.Clear();
			foreach(DXImageGalleryItem item in DXImageGalleryStorage.Default.Items) {
				gallery.SmallImageList.Images.Add(item.Image);
				gallery.Items.Add(new ListViewItem(item.FriendlyName, gallery.SmallImageList.Images.Count - 1) { Tag = item });
			}
		}
		void UpdateProjectPage() {
			updating = true;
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
			projectPicture.Image = viewModel.DisplayImage;
			updating = false;
		}
		void ApplyChanges() {
			var changeSet = new List<ChangeSetItem>();
			DXImageGalleryResourceType resourceType;
			if(tabControl.SelectedTab == localPage) {
				resourceType = DXImageGalleryResourceType.Form;
				if(localImage != null)
					changeSet.Add(new ChangeSetItem(new DXImageGalleryItem("image", null, localImage)));
			} else if(tabControl.SelectedTab == projectPage) {
				resourceType = DXImageGalleryResourceType.Project;
				viewModel.Apply();
				var image = viewModel.EditValue as Image;
				if(image != null)
					changeSet.Add(new ChangeSetItem(viewModel.SelectedItem, new DXImageGalleryItem(viewModel.SelectedItem, null, image)));
			} else {
				resourceType = DXImageGalleryResourceType.DevExpress;
				changeSet.AddRange(gallery.SelectedItems.Cast<ListViewItem>().Select(x => x.Tag).OfType<DXImageGalleryItem>().Select(x => new ChangeSetItem(x)));
			}
			Result = ChangeSetHandlerFactory.Create(serviceProvider, resourceType).ApplyChanges(changeSet.ToArray());
			EditValue = Result.Select(x => x.Image).FirstOrDefault();
		}
	}
}
