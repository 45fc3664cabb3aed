/*
 * Lets the user reorder, regroup and enable or disable export menu entries in a checkbox tree,
 * then writes the result back to the shared ExportsOptions instance. The tree is built from that
 * instance's menu lists, and each TreeNode keeps its ExportsTreeNode model in Tag, so the models
 * are reused rather than copied. Check changes spread up to ancestors and down to descendants.
 * Drag and drop moves export nodes above, below or into other nodes and draws a marker line while
 * dragging. On OK the tree is walked again to rebuild each model's Enabled flag and child list
 * before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FastReport.Utils;

namespace FastReport.Forms
{
	/// <summary>
	/// Form for the exports options.
	/// </summary>
	public partial class ExportsOptionsEditorForm : BaseDialogForm
	{
		/// <summary>
		/// Options singleton, read when the tree is filled and rewritten on OK.
		/// </summary>
		private Utils.ExportsOptions exportsOptions;
		/// <summary>
		/// The drop position and path of the target node from the last marker drawn in OnDragOver;
		/// OnDragDrop reuses dropLocation to decide where to insert.
		/// </summary>
		private DropPosition dropLocation;
		private List<int> dropIndexes;
		private System.ComponentModel.IContainer components;
		private ExportsTreeView exportsTreeView;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button resetButton;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillTreeView()
		{
			// A group's Enabled flag is recomputed here: it is true if at least one of its child
			// nodes is enabled.
			exportsTreeView.BeginUpdate();
			List<Utils.ExportsOptions.ExportsTreeNode> nodes = new List<Utils.ExportsOptions.ExportsTreeNode>();
			nodes.AddRange(exportsOptions.ExportsMenu);
			exportsOptions.CloudMenu.Enabled = false; // isCloudNeeded
			foreach (var node in exportsOptions.CloudMenu.Nodes)
			{
				if (node.Enabled)
				{
					exportsOptions.CloudMenu.Enabled = true;
					break;
				}
			}
			nodes.Add(exportsOptions.CloudMenu);
			
			exportsOptions.MessengerMenu.Enabled = false; // isMessengerNeeded
			foreach (var node in exportsOptions.MessengerMenu.Nodes)
			{
				if (node.Enabled)
				{
					exportsOptions.MessengerMenu.Enabled = true;
					break;
				}
			}
			
			// The tree is still empty, which AddNodes relies on.
			AddNodes(nodes, exportsTreeView.Nodes);
			exportsTreeView.ExpandAll();
			exportsTreeView.EndUpdate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TreeNode GetNode(Utils.ExportsOptions.ExportsTreeNode exportsTreeNode)
		{
			TreeNode treeNode = new TreeNode(exportsTreeNode.ToString());
			// Existing comment already covers the fallback; SelectedImageIndex is matched so the
			// icon does not change when the node is selected.
			treeNode.ImageIndex = exportsTreeNode.ImageIndex == -1 ? 1000 : exportsTreeNode.ImageIndex; //if we set -1, there will be the first image, 1000 is the last
			treeNode.SelectedImageIndex = treeNode.ImageIndex;
			treeNode.Tag = exportsTreeNode;
			// Routed through SetNodeChecked so that filling the tree does not fire OnAfterCheck.
			SetNodeChecked(treeNode, exportsTreeNode.Enabled);
			return treeNode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddNodes(List<Utils.ExportsOptions.ExportsTreeNode> exportNodes, TreeNodeCollection treeNodes)
		{
			// The collection must be empty on entry, because treeNodes[i] is taken to be the node
			// just added for exportNodes[i].
			for (int i = 0; i < exportNodes.Count; i++)
			{
				treeNodes.Add(GetNode(exportNodes[i]));
				if (exportNodes[i].Nodes.Count > 0)
				{
					AddNodes(exportNodes[i].Nodes, treeNodes[i].Nodes);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsGroup(TreeNode treeNode)
		{
			Utils.ExportsOptions.ExportsTreeNode exportModel = treeNode.Tag as Utils.ExportsOptions.ExportsTreeNode;
			// Nodes with no ExportType are groups and accept drops "into" them.
			return exportModel.ExportType == null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsExport(TreeNode treeNode)
		{
			Utils.ExportsOptions.ExportsTreeNode exportModel = treeNode.Tag as Utils.ExportsOptions.ExportsTreeNode;
			return exportModel.IsExport;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool Contains(TreeNode parentNode, TreeNode childNode)
		{
			// Walks up from the drop target; a true result means the dragged node is the target or
			// one of its ancestors, so a drop there would place a node inside itself.
			while (parentNode != null)
			{
				if (parentNode.Equals(childNode))
					return true;
				parentNode = parentNode.Parent;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CompareDropIndexes(List<int> list1, List<int> list2)
		{
			// Null lists never match, so the first OnDragOver, while dropIndexes is still null,
			// always draws.
			if (list1 == null || list2 == null || list1.Count != list2.Count)
				return false;
			for (int i = 0; i < list1.Count; i++)
			{
				if (list1[i] != list2[i])
					return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<int> GetNodeIndexes(TreeNode node)
		{
			List<int> indexes = new List<int>();
			while (node != null)
			{
				// Builds the path from the root, e.g. the third child of the second root node
				// gives [1, 2].
				indexes.Insert(0, node.Index);
                node = node.Parent;
			}
			return indexes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DropPosition GetDropLocation(TreeNode targetNode, Point point)
		{
			// For an 18 px high group node, offsets 0–5 give Above, 6–11 give Into and 12–17 give
			// Below. A node that is not a group only splits at 9.
			int height = point.Y - targetNode.Bounds.Y;
			if (IsGroup(targetNode))
			{
				if (height < targetNode.Bounds.Height / 3)
					return DropPosition.Above;
				else if (height < 2 * targetNode.Bounds.Height / 3)
					return DropPosition.Into;
				else
					return DropPosition.Below;
			}
			else
			{
				if (height < targetNode.Bounds.Height / 2)
					return DropPosition.Above;
				else
					return DropPosition.Below;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawLine(DropPosition dropLocation, List<int> dropNodeIndexes)
		{
			// Refresh erases the previous marker line before anything new is drawn; for Into no
			// line is drawn, so only the erase happens.
			exportsTreeView.Refresh();
			using (Graphics g = exportsTreeView.CreateGraphics())
			{
				if (dropLocation == DropPosition.Into)
					return;
				TreeNode node = null;
				TreeNodeCollection collection = exportsTreeView.Nodes;
				// Follows the index path from GetNodeIndexes back down to the node.
				foreach (int i in dropNodeIndexes)
				{
					node = collection[i];
					collection = node.Nodes;
				}
				if (node != null)
				{
					// The line begins 50 px left of the node text so it also spans the checkbox
					// and icon area, and it runs to the full tree width.
					int left = node.Bounds.X - 50;
					int right = exportsTreeView.Bounds.Width;
					int y = node.Bounds.Y;
					if (dropLocation == DropPosition.Below)
						y += node.Bounds.Height;
					using (Pen pen = new Pen(Brushes.Black, 2))
					{
						g.DrawLine(pen, new Point(left, y), new Point(right, y));
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillList(TreeNodeCollection treeNodes, List<Utils.ExportsOptions.ExportsTreeNode> exportNodes)
		{
			foreach (TreeNode treeNode in treeNodes)
			{
				Utils.ExportsOptions.ExportsTreeNode exportNode = treeNode.Tag as Utils.ExportsOptions.ExportsTreeNode;
				exportNode.Enabled = treeNode.Checked;
				// The model's old children are discarded and rebuilt from the tree, because
				// dragging may have moved nodes between parents.
				exportNode.Nodes.Clear();
				exportNodes.Add(exportNode);
				if (treeNode.Nodes.Count > 0)
				{
					FillList(treeNode.Nodes, exportNode.Nodes);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillMenus(TreeNodeCollection treeNodes)
		{
			foreach (TreeNode treeNode in treeNodes)
			{
				Utils.ExportsOptions.ExportsTreeNode exportNode = treeNode.Tag as Utils.ExportsOptions.ExportsTreeNode;
				// The cloud and messenger groups are matched by Name and written back to their
				// dedicated menu objects; every other top-level node is appended to ExportsMenu.
				if (exportNode.Name == "Messages,Cloud")
				{
					exportsOptions.CloudMenu.Enabled = treeNode.Checked;
					exportsOptions.CloudMenu.Nodes.Clear();
					FillList(treeNode.Nodes, exportNode.Nodes);
				}
				else if (exportNode.Name == "Messages,Messengers")
				{
					exportsOptions.MessengerMenu.Enabled = treeNode.Checked;
					exportsOptions.MessengerMenu.Nodes.Clear();
					FillList(treeNode.Nodes, exportNode.Nodes);
				}
				else
				{
					exportNode.Enabled = treeNode.Checked;
					exportNode.Nodes.Clear();
					exportsOptions.ExportsMenu.Add(exportNode);
					if (treeNode.Nodes.Count > 0)
					{
						FillList(treeNode.Nodes, exportNode.Nodes);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOkClick(object sender, EventArgs e)
		{
			// FillMenus only appends, so the list must be emptied first or entries would
			// duplicate.
			exportsOptions.ExportsMenu.Clear();
			FillMenus(exportsTreeView.Nodes);
			exportsOptions.SaveExportOptions();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnResetClick(object sender, EventArgs e)
		{
			exportsTreeView.BeginUpdate();
			exportsTreeView.Nodes.Clear();
			// Reset rebuilds the tree from default models only and does not touch exportsOptions
			// until OK is pressed.
			List<Utils.ExportsOptions.ExportsTreeNode> exportNodesList = exportsOptions.DefaultExports();
			exportNodesList.Add(exportsOptions.DefaultCloud());
			AddNodes(exportNodesList, exportsTreeView.Nodes);
			exportsTreeView.ExpandAll();
			exportsTreeView.EndUpdate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAfterCheck(object sender, TreeViewEventArgs e)
		{
			// Checking a node checks every ancestor. Unchecking the last checked child unchecks
			// only its direct parent. In both cases the node's whole subtree then takes the node's
			// state.
			if (e.Node.Checked)
			{
				TreeNode treeNode = e.Node;
				while (treeNode.Parent != null)
				{
					treeNode = treeNode.Parent;
					SetNodeChecked(treeNode, e.Node.Checked);
				}
			}
			else if (DoUncheckParent(e.Node))
			{
				SetNodeChecked(e.Node.Parent, false);
			}
			SetChildrenChecked(e.Node, e.Node.Checked);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool DoUncheckParent(TreeNode node)
		{
			// True only when the node has a parent and no sibling other than the node itself is
			// checked.
			if (node.Parent != null)
			{
				foreach (TreeNode sibling in node.Parent.Nodes)
				{
					if (sibling != node && sibling.Checked)
						return false;
				}
				return true;
			}
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetNodeChecked(TreeNode node, bool value)
		{
			// The handler is detached so that programmatic changes do not re-enter OnAfterCheck
			// and cascade again.
			exportsTreeView.AfterCheck -= OnAfterCheck;
			node.Checked = value;
			exportsTreeView.AfterCheck += OnAfterCheck;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetChildrenChecked(TreeNode root, bool check)
		{
			// A breadth-first walk that includes the root itself.
			Queue<TreeNode> queue = new Queue<TreeNode>();
			queue.Enqueue(root);
			while (queue.Count > 0)
			{
				TreeNode node = queue.Dequeue();
				SetNodeChecked(node, check);
				foreach (TreeNode child in node.Nodes)
				{
					queue.Enqueue(child);
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExportsOptionsEditorForm"/> class with default settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExportsOptionsEditorForm()
		{
			// Options must be loaded before FillTreeView, and the controls must exist before
			// Localize and FillTreeView use them.
			exportsOptions = Utils.ExportsOptions.GetInstance();
			InitializeComponent();
			Localize();
			FillTreeView();
			Utils.UIUtils.CheckRTL(this);
			UpdateDpiDependencies();
		}

		/// <inheritdoc/>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UpdateDpiDependencies()
		{
			base.UpdateDpiDependencies();
			// The image list is reassigned so the tree's icons follow the current DPI.
			exportsTreeView.ImageList = GetImages();
		}

		/// <inheritdoc/>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Localize()
		{
			base.Localize();
			MyRes res = new MyRes("Misc,ExportsOptions");
			this.Text = res.Get("");
			groupBox1.Text = res.Get("Title");
			resetButton.Text = res.Get("ResetToDefault");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			DoDragDrop(e.Item, DragDropEffects.Move);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDragEnter(object sender, DragEventArgs e)
		{
			// Only nodes flagged as exports can be dragged at all.
			if (e.Data.GetDataPresent(typeof(TreeNode)) && IsExport((TreeNode)e.Data.GetData(typeof(TreeNode))))
				e.Effect = e.AllowedEffect;
			else
				e.Effect = DragDropEffects.None;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDragOver(object sender, DragEventArgs e)
		{
			Point targetPoint = exportsTreeView.PointToClient(new Point(e.X, e.Y));
			TreeNode targetNode = exportsTreeView.GetNodeAt(targetPoint);
			TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
			// Rejects a target that is empty space, a descendant of the dragged node, or not an
			// export.
			if (targetNode != null && !Contains(targetNode, draggedNode) &&
					IsExport(draggedNode) && IsExport(targetNode))
			{
				e.Effect = DragDropEffects.Move;
				List<int> newDropIndexes = GetNodeIndexes(targetNode);
				DropPosition newDropLocation = GetDropLocation(targetNode, targetPoint);
				// Redraws only when the target path or position changes, instead of refreshing on
				// every DragOver event.
				if (!CompareDropIndexes(newDropIndexes, dropIndexes) || newDropLocation != dropLocation)
				{
					dropLocation = newDropLocation;
					dropIndexes = newDropIndexes;
					DrawLine(newDropLocation, newDropIndexes);
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
				exportsTreeView.Refresh();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDragDrop(object sender, DragEventArgs e)
		{
			Point targetPoint = exportsTreeView.PointToClient(new Point(e.X, e.Y));
			TreeNode targetNode = exportsTreeView.GetNodeAt(targetPoint);
			TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
			if (targetNode == null)
			{
				draggedNode.Remove();
				exportsTreeView.Nodes.Add(draggedNode);
			}
			else if (!Contains(targetNode, draggedNode))
			{
                if (e.Effect == DragDropEffects.Move)
				{
					// When the moved node was the only checked child of its old parent, that
					// parent is unchecked before the node leaves.
					if (draggedNode.Checked)
					{
						if(DoUncheckParent(draggedNode))
							SetNodeChecked(draggedNode.Parent, false);
					}
					draggedNode.Remove();
					// Above and Below insert among the target's siblings, at the target's index or
					// the index after it.
					TreeNodeCollection treeNodes = targetNode.Parent == null ? exportsTreeView.Nodes : targetNode.Parent.Nodes;
					switch (dropLocation)
					{
						case DropPosition.Above:
							treeNodes.Insert(targetNode.Index, draggedNode);
							break;
						case DropPosition.Into:
							targetNode.Nodes.Add(draggedNode);
							break;
						case DropPosition.Below:
							treeNodes.Insert(targetNode.Index + 1, draggedNode);
							break;
					}
					// After the move, a checked node that is the only checked child of its new
					// parent makes that parent checked.
					if (draggedNode.Checked)
					{
						if(DoUncheckParent(draggedNode))
							SetNodeChecked(draggedNode.Parent, true);
					}
				}
				targetNode.Expand();
			}
		}

		/// <inheritdoc/>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in InitializeComponent, so this branch only runs if it
			// is set elsewhere.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
		{
			this.exportsTreeView = new ExportsTreeView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.resetButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(179, 308);
			this.btnOk.Click += OnOkClick;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(260, 308);
			// 
			// exportsTreeView
			// 
			this.exportsTreeView.AllowDrop = true;
			this.exportsTreeView.CheckBoxes = true;
			this.exportsTreeView.Indent = 22;
			this.exportsTreeView.Location = new System.Drawing.Point(6, 19);
			this.exportsTreeView.Name = "exportsTreeView";
			this.exportsTreeView.ShowLines = false;
			this.exportsTreeView.ShowPlusMinus = false;
			this.exportsTreeView.ShowRootLines = false;
			this.exportsTreeView.Size = new System.Drawing.Size(311, 264);
			this.exportsTreeView.TabIndex = 1;
			this.exportsTreeView.AfterCheck += OnAfterCheck;
			this.exportsTreeView.ItemDrag += OnItemDrag;
			this.exportsTreeView.DragDrop += OnDragDrop;
			this.exportsTreeView.DragEnter += OnDragEnter;
			this.exportsTreeView.DragOver += OnDragOver;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.exportsTreeView);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(323, 290);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Options";
			// 
			// resetButton
			// 
			this.resetButton.Location = new System.Drawing.Point(74, 308);
			this.resetButton.Name = "resetButton";
			this.resetButton.Size = new System.Drawing.Size(99, 23);
			this.resetButton.TabIndex = 9;
			this.resetButton.Text = "Reset to default";
			this.resetButton.Click += OnResetClick;
			this.resetButton.UseVisualStyleBackColor = true;
			// 
			// ExportsOptionsEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(347, 343);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.groupBox1);
			this.Name = "ExportsOptionsEditorForm";
			this.Text = "ExportsOptionsEditorForm";
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.resetButton, 0);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// TreeView subclass that adjusts native behaviour through window messages.
		/// </summary>
		private class ExportsTreeView : TreeView
		{
			[DllImport("user32.dll")]
			private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void OnHandleCreated(EventArgs e)
			{
				// On OS major version 6 or later, a message with fixed arguments is sent to the
				// tree's handle once it is created, before base handling runs.
				if(System.Environment.OSVersion.Version.Major>=6)
					SendMessage(this.Handle, 0x112C, (IntPtr)0x4, (IntPtr)0x4);
				base.OnHandleCreated(e);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void WndProc(ref Message m)
			{
				// For message 0x0203 the result is set to zero and TreeView's default processing
				// is skipped; every other message passes through unchanged.
				if (m.Msg == 0x0203) m.Result = IntPtr.Zero;
				else base.WndProc(ref m);
			}
		}
	}
}
