// Stands in for DevExpress.Utils.Svg.SvgImage (DevExpress.Data): a vector image read from an .svg file, rendered by the Svg package.
using System;
using System.Drawing;
using System.IO;
using Svg;

namespace DevExpress.Utils.Svg {
	[Serializable]
	public class SvgImage {
		readonly byte[] data;
		[NonSerialized]
		SvgDocument document;
		public SvgImage(Stream stream) {
			using(var buffer = new MemoryStream()) {
				stream.CopyTo(buffer);
				data = buffer.ToArray();
			}
		}
		public static SvgImage FromFile(string fileName) {
			using(var stream = File.OpenRead(fileName))
				return new SvgImage(stream);
		}
		internal SvgDocument Document {
			get { return document ?? (document = SvgDocument.Open<SvgDocument>(new MemoryStream(data))); }
		}
		public double Width { get { return Document.GetDimensions().Width; } }
		public double Height { get { return Document.GetDimensions().Height; } }
	}
}
