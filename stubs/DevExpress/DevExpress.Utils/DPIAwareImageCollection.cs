// Stands in for DevExpress.Utils.DPIAwareImageCollection (DevExpress.Utils): a component holding images at the default DPI with versions for higher DPIs.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils {
	[Designer("DevExpress.Utils.Design.DPIAwareImageCollectionDesigner, CYLEREL")]
	public class DPIAwareImageCollection : Component, ISupportsHighDPI, ISupportsListArrange, IImageCollection {
		static readonly int[] SupportedDPIs = { 96, 120, 144, 192 };
		readonly DefaultImageList images = new DefaultImageList();
		public DPIAwareImageCollection() {
			ImageSize = new Size(16, 16);
		}
		public Size ImageSize { get; set; }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DefaultImageList Images { get { return images; } }
		IEnumerable<int> ISupportsHighDPI.GetSupportedDPIList() {
			return SupportedDPIs;
		}
		void ISupportsListArrange.Arrange() {
			var sorted = images.OrderBy(x => x.ImageInfo.Name).ToList();
			for(int i = 0; i < sorted.Count; i++)
				images.Move(images.IndexOf(sorted[i]), i);
		}
		void IImageCollection.AddImage(Image image, string name) {
			images.Add(new DefaultImage(name, image));
		}
	}
}
