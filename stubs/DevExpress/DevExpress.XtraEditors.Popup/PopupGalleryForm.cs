// Stands in for DevExpress.XtraEditors.Popup.PopupGalleryForm (DevExpress.XtraBars): the gallery of a PopupGalleryEdit with OK and Cancel buttons.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraEditors.Popup {
	public class PopupGalleryForm : PopupBaseForm {
		readonly SimpleButton okButton;
		readonly SimpleButton closeButton;
		readonly GalleryControl galleryControl;
		public PopupGalleryForm(PopupBaseEdit ownerEdit)
			: base(ownerEdit) {
			Gallery = CreatePopupGalleryEditGallery();
			Gallery.Items.AddRange(((PopupGalleryEdit)ownerEdit).Properties.Gallery.Items);
			galleryControl = CreateGalleryControl();
			galleryControl.Dock = DockStyle.Fill;
			galleryControl.Gallery.Items.AddRange(Gallery.Items);
			galleryControl.RefreshItems();
			galleryControl.SelectedItem = Gallery.Items.FirstOrDefault(x => object.Equals(x.Value, ownerEdit.EditValue));
			okButton = CreateSimpleButton();
			closeButton = CreateSimpleButton();
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.Add(closeButton);
			buttons.Controls.Add(okButton);
			Controls.Add(galleryControl);
			Controls.Add(buttons);
			okButton.Click += (s, e) => ClosePopup(((GalleryItem)galleryControl.SelectedItem).Value);
			closeButton.Click += (s, e) => Close();
			galleryControl.SelectedIndexChanged += (s, e) => UpdateButtons();
			galleryControl.DoubleClick += (s, e) => okButton.PerformClick();
			UpdateButtons();
		}
		public PopupGalleryEditGallery Gallery { get; private set; }
		public GalleryControl GalleryControl {
			get { return galleryControl; }
		}
		public SimpleButton OkButton {
			get { return okButton; }
		}
		public SimpleButton CloseButton {
			get { return closeButton; }
		}
		protected virtual SimpleButton CreateSimpleButton() {
			return new SimpleButton();
		}
		protected virtual GalleryControl CreateGalleryControl() {
			return new GalleryControl();
		}
		protected virtual PopupGalleryEditGallery CreatePopupGalleryEditGallery() {
			return new PopupGalleryEditGallery();
		}
		protected virtual void UpdateButtons() {
			okButton.Text = "OK";
			closeButton.Text = "Cancel";
			okButton.Enabled = galleryControl.SelectedItem != null;
		}
	}
}
