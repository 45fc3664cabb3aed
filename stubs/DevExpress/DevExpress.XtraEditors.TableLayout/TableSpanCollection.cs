// Stands in for DevExpress.XtraEditors.TableLayout.TableSpanCollection (DevExpress.XtraEditors): the spans of a table layout.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.TableLayout {
	public class TableSpanCollection : Collection<TableSpan> {
		int lockCount;
		public void BeginUpdate() {
			lockCount++;
		}
		public void EndUpdate() {
			lockCount--;
		}
	}
}
