// Stands in for DevExpress.XtraEditors.PictureEdit (DevExpress.XtraEditors): shows the image that is its edit value.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors {
	public class PictureEdit : PictureBox {
		readonly RepositoryItemPictureEdit properties = new RepositoryItemPictureEdit();
		public PictureEdit() {
			SizeMode = PictureBoxSizeMode.Zoom;
		}
		public RepositoryItemPictureEdit Properties { get { return properties; } }
		public object EditValue {
			get { return Image; }
			set { Image = value as Image; }
		}
	}
}
