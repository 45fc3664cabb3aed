using System;
using System.Windows.Forms.Design;

namespace DevExpress.XtraEditors.Designer.Utils {
	public class DXEventsTabEx : EventsTab {
		public DXEventsTabEx(IServiceProvider serviceProvider) : base(serviceProvider) { }
	}
}
