// Stands in for DevExpress.Utils.Drawing.GraphicsCache (DevExpress.Utils).
using System.Drawing;

namespace DevExpress.Utils.Drawing {
	public class GraphicsCache {
		public GraphicsCache(Graphics graphics) {
			Graphics = graphics;
		}
		public Graphics Graphics { get; private set; }
		public Pen GetPen(Color color) {
			return new Pen(color);
		}
		public Brush GetSolidBrush(Color color) {
			return new SolidBrush(color);
		}
		public void DrawRectangle(Pen pen, Rectangle bounds) {
			Graphics.DrawRectangle(pen, bounds);
		}
		public void FillRectangle(Brush brush, Rectangle bounds) {
			Graphics.FillRectangle(brush, bounds);
		}
	}
}
