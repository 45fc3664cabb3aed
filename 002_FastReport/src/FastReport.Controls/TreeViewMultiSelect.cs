using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// A tree view where Ctrl+click selects several nodes.
    /// </summary>
    public class TreeViewMultiSelect : TreeView
    {
        private List<TreeNode> selectedNodes = new List<TreeNode>();
        private bool updating;

        /// <summary>
        /// Gets the selected nodes.
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get { return selectedNodes; }
        }

        /// <summary>
        /// Gets the selected nodes.
        /// </summary>
        public List<TreeNode> GetSelectedNodes()
        {
            return selectedNodes;
        }

        /// <summary>
        /// Selects the given nodes without raising AfterSelect.
        /// </summary>
        public void SetSelectedNodes(List<TreeNode> nodes)
        {
            updating = true;
            Highlight(false);
            selectedNodes.Clear();
            selectedNodes.AddRange(nodes);
            SelectedNode = nodes.Count > 0 ? nodes[0] : null;
            Highlight(true);
            updating = false;
        }

        /// <summary>
        /// Expands the parents of the selected nodes so they are seen.
        /// </summary>
        public void ExpandSelected()
        {
            foreach (TreeNode node in selectedNodes)
                node.EnsureVisible();
        }

        private void Highlight(bool on)
        {
            foreach (TreeNode node in selectedNodes)
            {
                node.BackColor = on ? SystemColors.Highlight : Color.Empty;
                node.ForeColor = on ? SystemColors.HighlightText : Color.Empty;
            }
        }

        /// <inheritdoc/>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (updating)
                return;
            Highlight(false);
            if ((ModifierKeys & Keys.Control) != 0 && e.Node != null && selectedNodes.Contains(e.Node))
                selectedNodes.Remove(e.Node);
            else
            {
                if ((ModifierKeys & Keys.Control) == 0)
                    selectedNodes.Clear();
                if (e.Node != null)
                    selectedNodes.Add(e.Node);
            }
            Highlight(true);
            base.OnAfterSelect(e);
        }

        /// <inheritdoc/>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Mono selects the pressed node only after the drag has started: the dragged node becomes the selection now
            TreeNode node = e.Item as TreeNode;
            if (node != null && !selectedNodes.Contains(node))
                SelectedNode = node;
            base.OnItemDrag(e);
        }
    }
}
