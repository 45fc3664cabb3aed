using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	public static class ImageCollectionAction {
		public static void FillCommandList(IImageCollection imageCollection, Func<Command, object> addCommand) {
			addCommand(new Command("Add Images...", () => AddImagesFromFiles(imageCollection)));
		}
		static void AddImagesFromFiles(IImageCollection imageCollection) {
			using(var dialog = new OpenFileDialog { Multiselect = true, Title = "Add Images", Filter = "Image files (*.gif, *.jpg, *.jpeg, *.bmp, *.png)|*.gif;*.jpg;*.jpeg;*.bmp;*.png|All Files (*.*)|*.*" }) {
				if(dialog.ShowDialog() != DialogResult.OK)
					return;
				foreach(string fileName in dialog.FileNames)
					using(Image image = Image.FromFile(fileName))
						imageCollection.AddImage(new Bitmap(image), Path.GetFileNameWithoutExtension(fileName));
			}
		}
		public class Command {
			readonly Action execute;
			public Command(string text, Action execute) {
				Text = text;
				this.execute = execute;
			}
			public string Text { get; private set; }
			public void Execute() {
				execute();
			}
		}
	}
}
