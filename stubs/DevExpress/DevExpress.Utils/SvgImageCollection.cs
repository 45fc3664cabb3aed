// Stands in for DevExpress.Utils.SvgImageCollection (DevExpress.Utils): a component holding named SVG images.
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Resources;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils {
	[Designer("DevExpress.Utils.Design.SvgImageCollectionDesigner, CYLEREL")]
	[DesignerSerializer("DevExpress.Utils.Design.SvgImageCollectionCodeDomSerializer, CYLEREL", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	public class SvgImageCollection : Component {
		readonly SvgImageInfoCollection imageInfos = new SvgImageInfoCollection();
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Editor("DevExpress.Utils.Design.SvgImageInfoCollectionEditor, CYLEREL", typeof(UITypeEditor))]
		public SvgImageInfoCollection ImageInfos { get { return imageInfos; } }
		public int Count { get { return imageInfos.Count; } }
		public void Add(string name, SvgImage image) {
			imageInfos.Add(new SvgImageInfo(name, new SvgBitmap(image)));
		}
		public void Add(string name, string resourceName, Type resourceType) {
			Add(name, (SvgImage)new ResourceManager(resourceType).GetObject(resourceName));
		}
		public void Clear() {
			imageInfos.Clear();
		}
	}
}
