// Stands in for DevExpress.XtraTreeList.TreeList (DevExpress.XtraTreeList): a tree built from a flat data source by key and parent fields, over a tree view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList {
	public class TreeList : UserControl {
		readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		object dataSource;
		public TreeList() {
			Controls.Add(tree);
			tree.AfterSelect += (s, e) => {
				if(FocusedNodeChanged != null) FocusedNodeChanged(this, EventArgs.Empty);
			};
		}
		public event EventHandler FocusedNodeChanged;
		public TreeView TreeView { get { return tree; } }
		public string KeyFieldName { get; set; }
		public string ParentFieldName { get; set; }
		public string DisplayFieldName { get; set; }
		public IEnumerable<TreeListNode> Nodes { get { return tree.Nodes.Cast<TreeNode>().Select(x => (TreeListNode)x.Tag); } }
		public object DataSource {
			get { return dataSource; }
			set {
				dataSource = value;
				RefreshDataSource();
			}
		}
		public TreeListNode FocusedNode {
			get { return tree.SelectedNode == null ? null : (TreeListNode)tree.SelectedNode.Tag; }
			set { tree.SelectedNode = value == null ? null : value.TreeNode; }
		}
		public object GetDataRecordByNode(TreeListNode node) {
			return node == null ? null : node.DataRecord;
		}
		public object GetFocusedRow() {
			return GetDataRecordByNode(FocusedNode);
		}
		public TreeListNode FindNodeByRecord(object record) {
			return this.FlattenNodes().FirstOrDefault(x => ReferenceEquals(x.DataRecord, record));
		}
		IEnumerable<TreeListNode> FlattenNodes() {
			var stack = new Stack<TreeListNode>(Nodes);
			while(stack.Count > 0) {
				TreeListNode node = stack.Pop();
				yield return node;
				foreach(TreeListNode child in node.Nodes) stack.Push(child);
			}
		}
		public TreeListHitInfo CalcHitInfo(Point point) {
			TreeNode node = tree.GetNodeAt(point);
			return new TreeListHitInfo { HitInfoType = node == null ? HitInfoType.None : HitInfoType.Cell, Node = node == null ? null : (TreeListNode)node.Tag };
		}
		public void RefreshDataSource() {
			object focused = GetFocusedRow();
			tree.BeginUpdate();
			tree.Nodes.Clear();
			var records = (dataSource as IEnumerable ?? new object[0]).Cast<object>().ToList();
			var nodes = new Dictionary<object, TreeListNode>();
			foreach(object record in records)
				nodes[Field(record, KeyFieldName)] = new TreeListNode(new TreeNode(Convert.ToString(Field(record, DisplayFieldName)))) { DataRecord = record };
			foreach(object record in records) {
				TreeListNode parent;
				TreeNode node = nodes[Field(record, KeyFieldName)].TreeNode;
				if(nodes.TryGetValue(Field(record, ParentFieldName), out parent)) parent.TreeNode.Nodes.Add(node);
				else tree.Nodes.Add(node);
			}
			tree.ExpandAll();
			tree.EndUpdate();
			FocusedNode = FindNodeByRecord(focused);
		}
		static object Field(object record, string name) {
			return record.GetType().GetProperty(name).GetValue(record, null);
		}
	}
}
