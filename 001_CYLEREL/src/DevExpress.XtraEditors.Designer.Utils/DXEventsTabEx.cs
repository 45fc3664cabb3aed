using System;
using System.Drawing;
using System.Windows.Forms.Design;

namespace DevExpress.XtraEditors.Designer.Utils {
	public class DXEventsTabEx : EventsTab {
		Bitmap bitmap;
		public DXEventsTabEx(IServiceProvider serviceProvider) : base(serviceProvider) { }
		public override Bitmap Bitmap { get { return bitmap ?? (bitmap = new Bitmap(16, 16)); } }
	}
}
