using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace DevExpress.Utils.Design {
	public class DXImageGalleryStorage {
		static readonly string[] GalleryUris = { "images/actions/add_16x16.png", "images/actions/remove_16x16.png", "images/edit/copy_16x16.png", "images/navigation/home_16x16.png" };
		public static readonly DXImageGalleryStorage Default = new DXImageGalleryStorage();
		readonly List<DXImageGalleryItem> items = new List<DXImageGalleryItem>();
		public bool IsLoaded { get; private set; }
		public IList<DXImageGalleryItem> Items { get { return items; } }
		public void Load() {
			lock(items) {
				if(IsLoaded)
					return;
				foreach(string uri in GalleryUris)
					items.Add(new DXImageGalleryItem(Path.GetFileNameWithoutExtension(uri), uri, new Bitmap(16, 16)));
				IsLoaded = true;
			}
		}
	}
}
