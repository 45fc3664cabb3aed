/*
 * Shows the active report's object hierarchy as a tree and keeps it in step with the designer's
 * selection in both directions. AddTreeNode builds the nodes and fills a map from each object to
 * its node; SelectTreeNodes uses that map to turn the designer's selection into selected nodes.
 * UpdateTree compares the existing nodes with the report through IsSameTree and rebuilds only when
 * they differ. Drag and drop moves the selected components to a new parent, with a thin panel
 * marking the drop position. Label edits rename objects.
 */
using FastReport.Controls;
using FastReport.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Design.ToolWindows
{
    /// <summary>
    /// The window that shows report tree.
    /// </summary>
    public class ReportTreeWindow : FilterableToolWindow
    {
        /// <summary>
        /// Filled only by AddTreeNode and cleared together with the nodes in UpdateTree, so its
        /// entries refer to the nodes currently shown.
        /// </summary>
        private Dictionary<Base, TreeNode> dictionary;
        private Panel insertMarker;
        private ToolbarButton expandSelection;

        private void UpdateTreeSelection()
        {
            if (Designer.SelectedObjects == null || Designer.SelectedObjects.Count == 0)
                return;
            // Only the first selected object is checked against the map, for example to skip
            // objects that are not in the tree.
            if (dictionary.ContainsKey(Designer.SelectedObjects[0]))
                SelectTreeNodes();
        }

        private void SelectTreeNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (Base obj in Designer.SelectedObjects)
            {
                nodes.Add(dictionary[obj]);
            }
            tree.SetSelectedNodes(nodes);
            // The expand-current toolbar button decides whether a new selection also expands its
            // nodes.
            if (expandSelection.Checked)
                tree.ExpandSelected();
        }

        private void TreeAfterSelect()
        {
            // The designer's selection is replaced with the objects tagged on the selected nodes.
            Designer.SelectedObjects.Clear();
            foreach (TreeNode node in tree.GetSelectedNodes())
            {
                Designer.SelectedObjects.Add(node.Tag as Base);
            }
            if (Designer.SelectedObjects.Count > 0)
            {
                Base obj = Designer.SelectedObjects[0];
                // The page of the first selected object is activated unless that object is the
                // report root.
                if (!(obj is Report))
                    Designer.MainForm.ActivatePage(obj.Page as PageBase);
            }
            Designer.SelectionChanged(this);
        }

        private void AddTreeNode(Base obj, TreeNodeCollection nodes)
        {
            // The root label joins localized text with the report name, so it never equals
            // obj.Name; IsSameTree and Tree_BeforeLabelEdit allow for this.
            string name = (obj is Report) ? Res.Get("Designer,ReportTree,ReportName") + " " + Designer.MainForm?.ReportName : obj.Name;
            TreeNode treeNode = nodes.Add(name);
            treeNode.Tag = obj;
            dictionary[obj] = treeNode;
            // Objects without registered info keep the default image.
            ObjectInfo objectInfo = RegisteredObjects.FindObjectInfo(obj);
            if (objectInfo != null)
            {
                int imageIndex = objectInfo.ImageIndex;
                treeNode.ImageIndex = imageIndex;
                treeNode.SelectedImageIndex = imageIndex;
            }
            // Children are added only for objects flagged to show them, and the same rule limits
            // the comparison in IsSameTree.
            if (obj.HasFlag(Flags.CanShowChildrenInReportTree))
            {
                foreach (Base child in obj.ChildObjects)
                {
                    AddTreeNode(child, treeNode.Nodes);
                }
            }
        }

        /// <summary>
        /// Returns true only when tags, names (except the root's), child counts and child order all
        /// match, recursively. A rename, a reorder, an added object, or nodes removed by search
        /// filtering all make it false and force a rebuild.
        /// </summary>
        private bool IsSameTree(Base obj, TreeNode treeNode)
        {
            if (treeNode.Tag != obj)
                return false;
            if (!(obj is Report) && treeNode.Text != obj.Name)
                return false;
            if (!obj.HasFlag(Flags.CanShowChildrenInReportTree))
                return true;
            ObjectCollection objCol = obj.ChildObjects;
            if (objCol.Count != treeNode.Nodes.Count)
                return false;
            for (int i = 0; i < objCol.Count; i++)
            {
                if (!IsSameTree(objCol[i], treeNode.Nodes[i]))
                    return false;
            }
            return true;
        }

        private void Tree_AfterSelect(object sender, EventArgs e)
        {
            TreeAfterSelect();
        }

        private void Tree_MouseUp(object sender, MouseEventArgs e)
        {
            // A right click shows the first selected object's context menu at the cursor.
            if (e.Button != MouseButtons.Right || Designer.SelectedObjects.Count == 0)
                return;
            ContextMenuStrip cm = Designer.SelectedObjects[0].GetContextMenu();
            cm?.Show(tree, e.Location);
        }

        private void Tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DragDropEffects effect = DragDropEffects.Move;
            foreach (Base obj in Designer.SelectedObjects)
            {
                // Moving is allowed only if every selected object is a ComponentBase, is not
                // IsAncestor, and carries CanChangeParent. Otherwise the drag starts with None,
                // which Tree_DragOver rejects.
                if (!(obj is ComponentBase) || obj.IsAncestor || !obj.HasFlag(Flags.CanChangeParent))
                {
                    effect = DragDropEffects.None;
                    break;
                }
            }
            tree.DoDragDrop(e.Item, effect);
        }

        private void Tree_DragOver(object sender, DragEventArgs e)
        {
            // The marker is hidden first, so it shows only when this pass accepts the drop.
            insertMarker.Hide();
            TreeNode targetNode = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
            if (targetNode == null || e.AllowedEffect == DragDropEffects.None)
                return;

            Base target = targetNode.Tag as Base;
            int markerTop = 0;
            int allowedCount = 0;
            foreach (Base obj in Designer.SelectedObjects)
            {
                // The target itself, a descendant of the dragged object, and the object's current
                // parent are all excluded.
                if (obj != target && !target.HasParent(obj) && obj.Parent != target)
                {
                    bool targetCanContain = (target as IParent)?.CanContain(obj) ?? false;
                    bool parentCanContain = (target.Parent as IParent)?.CanContain(obj) ?? false;
                    if (targetCanContain | parentCanContain)
                    {
                        allowedCount++;
                        // Dropping into the target puts the marker under the node; dropping beside
                        // it, into the target's parent, puts it above. When several objects
                        // qualify, the last one decides.
                        markerTop = targetCanContain ? targetNode.Bounds.Bottom : targetNode.Bounds.Top;
                    }
                }
            }

            // All selected objects must qualify. For example, with two selected and one allowed,
            // allowedCount is 1 ≠ 2, so there is no marker and no drop.
            if (allowedCount == Designer.SelectedObjects.Count)
            {
                e.Effect = e.AllowedEffect;
                insertMarker.BackColor = tree.ForeColor;
                insertMarker.SetBounds(tree.Left + targetNode.Bounds.Left, tree.Top + markerTop, targetNode.Bounds.Width, UIUtils.LogicalToDevice(Designer, 2));
                insertMarker.Show();
            }
        }

        private void Tree_DragDrop(object sender, DragEventArgs e)
        {
            insertMarker.Hide();
            Base target = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y))).Tag as Base;
            foreach (Base obj in Designer.SelectedObjects)
            {
                IParent parent = target as IParent;
                if (parent != null && parent.CanContain(obj))
                {
                    // This mirrors the CanContain rule in Tree_DragOver: the object goes inside
                    // the target when it can. Otherwise it moves to the target's parent and takes
                    // the target's ZOrder, landing at the target's position.
                    obj.Parent = target;
                }
                else
                {
                    Base targetParent = target.Parent;
                    obj.Parent = targetParent;
                    obj.ZOrder = target.ZOrder;
                }
            }
            Designer.SetModified(null, "DragDrop");
        }

        private void InsertMarker_Hide(object sender, EventArgs e)
        {
            insertMarker.Hide();
        }

        private void Tree_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Designer.cmdDelete.Invoke();
        }

        private void Tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The root's label is built text, not a name, so editing it is blocked.
            if (e.Node.Tag as Base is Report)
                e.CancelEdit = true;
        }

        private void Tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the edit ended without a new text.
            if (e.Label != null)
            {
                Base obj = e.Node.Tag as Base;
                try
                {
                    obj.Name = e.Label;
                    Designer.SetModified(this, "Change");
                }
                catch (Exception ex)
                {
                    FRMessageBox.Error(ex.Message);
                    // If the new name is rejected, the message is shown and CancelEdit puts the
                    // old label back.
                    e.CancelEdit = true;
                }
            }
        }

        private void ExpandSelection_CheckedChanged(object sender, EventArgs e)
        {
            // Expands the current selection straight away; later selections expand only while the
            // button is checked (see SelectTreeNodes).
            tree.ExpandSelected();
        }

        /// <inheritdoc/>
        protected override void UpdateTree()
        {
            if (Designer.ActiveReport != null && tree.Nodes.Count > 0)
            {
                // this allows to save time - if no changes in report,
                // do not recreate the tree.
                if (IsSameTree(Designer.ActiveReport, tree.Nodes[0]))
                    return;
            }
            tree.BeginUpdate();
            // Nodes and the map are cleared together. With no active report the tree stays empty.
            tree.Nodes.Clear();
            dictionary.Clear();

            if (Designer.ActiveReport != null)
            {
                AddTreeNode(Designer.ActiveReport, tree.Nodes);
            }
            tree.ExpandAll();
            tree.EndUpdate();
        }

        /// <inheritdoc/>
        public override void SelectionChanged()
        {
            UpdateTreeSelection();
        }

        /// <inheritdoc/>
        public override void UpdateContent()
        {
            UpdateTree();
            // The selection is applied again after a possible rebuild, because the map may now
            // point to new nodes.
            UpdateTreeSelection();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            // The base method sets the collapse and expand tooltips.
            base.Localize();
            MyRes res = new MyRes("Designer,ReportTree");
            Text = res.Get("");
            expandSelection.ToolTipText = res.Get("ExpandCurrent");
        }

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            Image = UIUtils.GetImage(Designer, 189);
            tree.ImageList = UIUtils.GetImages(Designer);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTreeWindow"/> class.
        /// </summary>
        public ReportTreeWindow(Designer designer) : base(designer)
        {
            Name = "ReportTreeWindow";

            dictionary = new Dictionary<Base, TreeNode>();

            tree.LabelEdit = true;
            // Root lines are hidden because the tree has a single report root.
            tree.ShowRootLines = false;
            tree.AllowDrop = true;
            tree.AfterSelect += Tree_AfterSelect;
            tree.MouseUp += Tree_MouseUp;
            tree.ItemDrag += Tree_ItemDrag;
            tree.DragOver += Tree_DragOver;
            tree.DragDrop += Tree_DragDrop;
            tree.DragLeave += InsertMarker_Hide;
            tree.KeyDown += Tree_KeyDown;
            tree.BeforeLabelEdit += Tree_BeforeLabelEdit;
            tree.AfterLabelEdit += Tree_AfterLabelEdit;

            expandSelection = AddButton(81, ExpandSelection_CheckedChanged);
            expandSelection.CheckOnClick = true;
            toolbar.AddItems(expandSelection);

            insertMarker = new Panel();
            insertMarker.Visible = false;
            Controls.Add(insertMarker);
            // Index 0 puts the undocked marker on top of the z-order, so it is drawn over the tree
            // at the position Tree_DragOver gives it.
            Controls.SetChildIndex(insertMarker, 0);

            // Both are called after every control exists, so text, tooltips and images are set as
            // soon as the window is created.
            Localize();
            UpdateDpiDependencies();
        }
    }
}
