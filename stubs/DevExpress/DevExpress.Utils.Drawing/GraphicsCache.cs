// Stands in for DevExpress.Utils.Drawing.GraphicsCache (DevExpress.Utils).
using System.Drawing;

namespace DevExpress.Utils.Drawing {
	public class GraphicsCache {
		public GraphicsCache(Graphics graphics) {
			Graphics = graphics;
		}
		public Graphics Graphics { get; private set; }
	}
}
