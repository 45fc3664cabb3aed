using System.Windows.Forms;

namespace DevExpress.Utils.Design.Internal {
	public class DXCollectionPropertyGrid : PropertyGrid {
		public void ShowTabEvents(bool show) {
			ShowEventsButton(show);
		}
	}
}
