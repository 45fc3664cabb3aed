// Stands in for DevExpress.XtraTreeList.Nodes.TreeListNode (DevExpress.XtraTreeList): a node of a tree list, over a tree view node.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes {
	public class TreeListNode {
		public TreeListNode(TreeNode node) {
			TreeNode = node;
			node.Tag = this;
		}
		public TreeNode TreeNode { get; private set; }
		public object DataRecord { get; set; }
		public bool Expanded {
			get { return TreeNode.IsExpanded; }
			set {
				if(value) TreeNode.Expand();
				else TreeNode.Collapse();
			}
		}
		public IEnumerable<TreeListNode> Nodes { get { return TreeNode.Nodes.Cast<TreeNode>().Select(x => (TreeListNode)x.Tag); } }
	}
}
