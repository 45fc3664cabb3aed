using System;
using System.Drawing;

namespace DevExpress.Utils.Design {
	public class DesignerItem {
		public DesignerItem(string caption, string description, Type frameType, Image largeImage, Image smallImage) {
			Caption = caption;
			Description = description;
			FrameType = frameType;
			LargeImage = largeImage;
			SmallImage = smallImage;
		}
		public string Caption { get; private set; }
		public string Description { get; private set; }
		public Type FrameType { get; private set; }
		public Image LargeImage { get; private set; }
		public Image SmallImage { get; private set; }
	}
}
