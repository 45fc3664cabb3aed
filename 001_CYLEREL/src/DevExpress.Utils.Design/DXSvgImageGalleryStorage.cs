using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils.Design {
	public class DXSvgImageGalleryStorage {
		static readonly string[] GalleryUris = { "images/actions/add.svg", "images/actions/remove.svg", "images/actions/edit.svg", "images/navigation/home.svg" };
		public static readonly DXSvgImageGalleryStorage Default = CreateDefault();
		readonly List<DXSvgImageGalleryItem> items = new List<DXSvgImageGalleryItem>();
		public event EventHandler LoadStarted;
		public event EventHandler LoadComplete;
		public bool IsLoaded { get; private set; }
		static DXSvgImageGalleryStorage CreateDefault() {
			var storage = new DXSvgImageGalleryStorage();
			storage.Load();
			return storage;
		}
		public IList<DXSvgImageGalleryItem> Items { get { return items; } }
		public void Load() {
			if(IsLoaded)
				return;
			if(LoadStarted != null)
				LoadStarted(this, EventArgs.Empty);
			foreach(string uri in GalleryUris) {
				string svg = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\"><rect x=\"2\" y=\"2\" width=\"28\" height=\"28\" fill=\"#FFFFFF\" stroke=\"#808080\"/></svg>";
				items.Add(new DXSvgImageGalleryItem(uri, new SvgImage(new MemoryStream(Encoding.UTF8.GetBytes(svg)))));
			}
			IsLoaded = true;
			if(LoadComplete != null)
				LoadComplete(this, EventArgs.Empty);
		}
	}
}
