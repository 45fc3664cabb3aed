// Stands in for DevExpress.XtraTreeList.TreeListHitInfo (DevExpress.XtraTreeList): the node under a point of a tree list.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList {
	public class TreeListHitInfo {
		public HitInfoType HitInfoType { get; set; }
		public TreeListNode Node { get; set; }
	}
}
