using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.Utils.Design {
	public class XtraFrame : XtraUserControl {
		static ImageList designerImages16;
		public static ImageList DesignerImages16 {
			get {
				if(designerImages16 == null) {
					designerImages16 = new ImageList { ImageSize = new Size(16, 16) };
					for(int i = 0; i < 16; i++)
						designerImages16.Images.Add(new Bitmap(16, 16));
				}
				return designerImages16;
			}
		}
	}
}
