/*
 * Design-time editing for a property that holds images. The editor wraps each Image in an
 * ImageWrapper so the collection form can edit it with the image editor, and previews the selected
 * item in a PictureEdit. It turns the wrappers back into an Image array when the form commits. The
 * type converter displays the property as an image count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Design;
using DevExpress.Utils.Design.Internal;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.Utils.Behavior.Design {
	public class BannerBehaviorPropertiesImagesCollectionEditor : DXCollectionEditor {
		public BannerBehaviorPropertiesImagesCollectionEditor(Type type) : base(type) { }
		/// <summary>
		/// Every new item is an empty ImageWrapper, whatever type is requested.
		/// </summary>
		protected override object CreateCustomInstance(Type itemType) {
			return new ImageWrapper();
		}
		/// <summary>
		/// ImageWrapper is the only type offered for new items.
		/// </summary>
		protected override ItemTypeInfo[] CreateNewItemTypeInfos() {
			return new ItemTypeInfo[] { new ItemTypeInfo { Type = typeof(ImageWrapper) } };
		}
		/// <summary>
		/// All items share the same caption.
		/// </summary>
		protected override string GetDisplayText(object value) {
			return "Image";
		}
		protected override UISettings GetCollectionEditorUISettings() {
			return new UISettings() { PreviewControl = new ImageDXCollectionPreviewControl() };
		}
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			return base.EditValue(context, provider, value);
		}
		/// <summary>
		/// Keeps the list order; a wrapper with no image becomes a null array entry.
		/// </summary>
		public override object SetEditValueFromCollectionForm(object editValue) {
			IEnumerable<ImageWrapper> images = editValue as IEnumerable<ImageWrapper>;
			return images.Select(e => e.Image).ToArray();
		}
		/// <summary>
		/// A value that is not a sequence of images gives an empty list.
		/// </summary>
		public override object SetEditValueToCollectionForm(object editValue) {
			List<ImageWrapper> list = new List<ImageWrapper>();
			IEnumerable<Image> images = editValue as IEnumerable<Image>;
			if(images != null) {
				foreach(var item in images) {
					list.Add(new ImageWrapper() { Image = item });
				}
			}
			return list;
		}
	}
	public class BannerBehaviorPropertiesImagesTypeConverter : TypeConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if(destinationType == typeof(string)) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// Example: a sequence of three images is shown as "Images [3]".
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string)) {
				var values = value as IEnumerable<Image>;
				if(values != null) {
					return "Images [" + values.Count() + "]";
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
			return true;
		}
	}
	public class ImageWrapper {
		[Editor(typeof(DXImageEditor), typeof(UITypeEditor))]
		public Image Image { get; set; }
	}
	public class ImageDXCollectionPreviewControl : IDXCollectionEditorPreviewControl {
		DevExpress.XtraEditors.PictureEdit pictureEdit;
		/// <summary>
		/// The menu and focus are turned off so the control only previews the image.
		/// </summary>
		public ImageDXCollectionPreviewControl() {
			pictureEdit = new XtraEditors.PictureEdit();
			pictureEdit.Properties.ShowMenu = false;
			pictureEdit.Properties.AllowFocused = false;
		}
		public Control Control {
			get { return pictureEdit; }
		}
		public void OnCollectionChanged(CollectionChangedEventArgs args) { }
		public void OnCollectionChanging(CollectionChangingEventArgs args) { }
		/// <summary>
		/// Shows the changed item's image, or clears the preview when the item is not an
		/// ImageWrapper.
		/// </summary>
		public void OnItemChanged(PropertyItemChangedEventArgs args) {
			var imageWrapper = args.Item as ImageWrapper;
			pictureEdit.EditValue = imageWrapper == null ? null : imageWrapper.Image;
		}
		/// <summary>
		/// Shows the newly selected item's image, or clears the preview when nothing usable is
		/// selected.
		/// </summary>
		public void OnSelectedItemChanged(SelectedItemChangedEventArgs args) {
			var imageWrapper = args.SelectedItem as ImageWrapper;
			pictureEdit.EditValue = imageWrapper == null ? null : imageWrapper.Image;
		}
	}
}
