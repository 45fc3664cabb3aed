/*
 * A tree view under a search box and a toolbar with collapse-all and expand-all buttons, all
 * docked in one tool window. Each change of the search text first calls the virtual UpdateTree,
 * through which a subclass refills the tree. Search then prunes every node whose text and
 * descendants lack the search text, ignoring case. Pruning removes nodes from the live tree, so an
 * unfiltered view comes back only from the next UpdateTree call, for example when the box is
 * cleared.
 */
using FastReport.Controls;
using FastReport.Utils;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FastReport.Design.ToolWindows
{
    /// <summary>
    /// Base class with TreeView, Toolbar and TextBox.
    /// </summary>
    public class FilterableToolWindow : ToolWindowBase
    {
        /// <summary>
        /// The tree.
        /// </summary>
        protected TreeViewMultiSelect tree;

        /// <summary>
        /// The toolbar.
        /// </summary>
        protected ToolbarBase toolbar;

        /// <summary>
        /// The "Collapse all" button.
        /// </summary>
        protected ToolbarButton collapseButton;

        /// <summary>
        /// The "Expand all" button.
        /// </summary>
        protected ToolbarButton expandButton;

        /// <summary>
        /// The search box.
        /// </summary>
        protected TextBoxButton searchBox;

        #region Private Methods
        private void UpdateSearchButton()
        {
            // The icon depends on whether the box is empty, so this runs after every text change
            // and after a DPI change.
            searchBox.Image = UIUtils.GetImage(Designer, searchBox.Text == "" ? 181 : 51);
        }

        private void SearchBox_TextChanged(object sender, System.EventArgs e)
        {
            // BeginUpdate/EndUpdate keep the tree from redrawing during the rebuild and the
            // pruning.
            tree.BeginUpdate();

            // The tree is refilled before filtering, because an earlier search may already have
            // removed nodes.
            UpdateTree();
            UpdateSearchButton();

            string search = searchBox.Text;
            if(search != "")
            {
                List<TreeNode> searchedNodes = new List<TreeNode>();
                TreeNode filteredNode;
                foreach(TreeNode node in tree.Nodes)
                {
                    filteredNode = Search(node, search);
                    if(filteredNode != null)
                    {
                        searchedNodes.Add(filteredNode);
                    }
                }
                // The roots are rebuilt from the kept nodes; if nothing matched, the tree is left
                // empty.
                tree.Nodes.Clear();
                if(searchedNodes.Count > 0)
                {
                    tree.Nodes.AddRange(searchedNodes.ToArray());
                }
            }
            tree.ExpandAll();
            tree.EndUpdate();
        }

        private void SearchBox_ButtonClick(object sender, System.EventArgs e)
        {
            // Clearing the text raises TextChanged, which refills the tree without a filter; an
            // empty box just takes focus instead.
            if(searchBox.Text != "")
                searchBox.ResetText();
            else
                searchBox.FocusTextBox();
        }

        #endregion

        private void Expand_Click(object sender, System.EventArgs e)
        {
            tree.ExpandAll();
        }

        private void Collapse_Click(object sender, System.EventArgs e)
        {
            tree.CollapseAll();
            // A single root stays expanded, so its first level remains visible after a collapse.
            if (tree.Nodes.Count == 1)
                tree.Nodes[0].Expand();
        }

        #region Protected Methods
        /// <summary>
        /// Search the tree with criteria, returns null if neither the TreeNode nor its children match
        /// </summary>
        /// <param name="treeNode">The node to search in.</param>
        /// <param name="search">The text to search for.</param>
        /// <returns>Returns TreeNode found or node if its children match or null</returns>
        protected TreeNode Search(TreeNode treeNode, string search)
        {
            // Works depth first and changes the tree in place. Each child is filtered first, and
            // only the survivors are put back under treeNode. A node is kept if its own text
            // matches or any child survived. Example with search "text": Report > Page1 > Text1
            // keeps all three nodes, because Text1 matches and each ancestor keeps a survivor. A
            // sibling Data1 with no matching descendants is removed. A matching node still loses
            // its non-matching children.
            List<TreeNode> nodes = new List<TreeNode>();
            if(treeNode.Nodes.Count > 0)
            {
                TreeNode n;
                foreach(TreeNode node in treeNode.Nodes)
                {
                    n = Search(node, search);
                    if(n != null)
                    {
                        nodes.Add(n);
                    }
                }
            }
            treeNode.Nodes.Clear();
            if(nodes.Count > 0)
            {
                treeNode.Nodes.AddRange(nodes.ToArray());
            }
            if(treeNode.Text.ToLower().Contains(search.ToLower()) || treeNode.Nodes.Count > 0)
            {
                return treeNode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Updates tree.
        /// </summary>
        protected virtual void UpdateTree()
        {
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterableToolWindow"/> class.
        /// </summary>
        public FilterableToolWindow(Designer designer) : base(designer)
        {
            tree = new TreeViewMultiSelect();
            tree.LabelEdit = true;
            tree.Dock = DockStyle.Fill;
            tree.BorderStyle = BorderStyle.None;

            toolbar = new ToolbarBase(designer);
            toolbar.Dock = DockStyle.Top;
            toolbar.Fixed = true;

            searchBox = new TextBoxButton();
            searchBox.Dock = DockStyle.Top;
            searchBox.ButtonClick += SearchBox_ButtonClick;
            searchBox.TextChanged += SearchBox_TextChanged;

            collapseButton = AddButton(73, Collapse_Click);
            expandButton = AddButton(74, Expand_Click);
            toolbar.AddItems(collapseButton, expandButton);

            // WinForms docks controls in reverse z-order, and the first control added is on top.
            // So the toolbar docks topmost, the search box goes below it, and the tree fills what
            // is left.
            Controls.AddRange(new Control[] { tree, searchBox, toolbar });
        }

        /// <inheritdoc/>
        public override void UpdateUIStyle()
        {
            base.UpdateUIStyle();
            toolbar.UpdateUIStyle();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            collapseButton.ToolTipText = Res.Get("Component,CollapseAll");
            expandButton.ToolTipText = Res.Get("Component,ExpandAll");
        }

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            // Image list, fonts and heights are recomputed in device pixels for the current DPI,
            // and the search icon is reloaded at the new scale.
            tree.ImageList = UIUtils.GetImages(Designer);
            toolbar.Font = searchBox.Font = UIUtils.LogicalToDevice(Designer, DrawUtils.DefaultFont, false);
            toolbar.Height = UIUtils.LogicalToDevice(Designer, 26);
            searchBox.Height = UIUtils.LogicalToDevice(Designer, 21);
            UpdateSearchButton();
            toolbar.UpdateDpiDependencies();
        }
    }

}
