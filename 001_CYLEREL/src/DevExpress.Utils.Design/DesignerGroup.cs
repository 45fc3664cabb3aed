using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevExpress.Utils.Design {
	public class DesignerGroup : Collection<DesignerItem> {
		public DesignerGroup(string caption) {
			Caption = caption;
		}
		public string Caption { get; private set; }
		public DesignerItem Add(string caption, string description, Type frameType, Image largeImage, Image smallImage) {
			var item = new DesignerItem(caption, description, frameType, largeImage, smallImage);
			Add(item);
			return item;
		}
	}
}
