// Stands in for DevExpress.XtraEditors.TileItemElementCollection (DevExpress.XtraEditors): the elements of a tile.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors {
	public class TileItemElementCollection : Collection<TileItemElement> {
		int lockCount;
		public void BeginUpdate() {
			lockCount++;
		}
		public void EndUpdate() {
			lockCount--;
		}
	}
}
