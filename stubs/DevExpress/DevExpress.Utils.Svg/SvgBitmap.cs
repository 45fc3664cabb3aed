// Stands in for DevExpress.Utils.Svg.SvgBitmap (DevExpress.Data): an SVG image rendered to bitmaps of a given size.
using System.Drawing;

namespace DevExpress.Utils.Svg {
	public class SvgBitmap {
		public SvgBitmap(SvgImage image) {
			SvgImage = image;
		}
		public SvgImage SvgImage { get; private set; }
		public static SvgBitmap FromFile(string fileName) {
			return new SvgBitmap(SvgImage.FromFile(fileName));
		}
		public Image Render(ISvgPaletteProvider palette) {
			return Render(new Size((int)System.Math.Ceiling(SvgImage.Width), (int)System.Math.Ceiling(SvgImage.Height)), palette);
		}
		public Image Render(Size size, ISvgPaletteProvider palette) {
			return SvgImage.Document.Draw(size.Width, size.Height);
		}
	}
}
