using System;
using System.Drawing;

namespace DevExpress.Utils.Design {
	public class ItemTypeInfo {
		public ItemTypeInfo() {
			UseDefaultDisplayNameBehavior = true;
		}
		public Type Type { get; set; }
		public string DisplayName { get; set; }
		public Image Image { get; set; }
		public bool UseDefaultDisplayNameBehavior { get; set; }
	}
}
