/*
 * Builds a tree view of the active report's data dictionary and lets the user create, edit,
 * rename, delete, preview, sort and drag its items. UpdateTree builds a fresh tree in a scratch
 * TreeView and copies it into the visible tree only when text or icons differ, reopening nodes
 * that were expanded before. Toolbar buttons and menu items are enabled by properties that inspect
 * the Tag of the selected node. Command handlers change report.Dictionary, then call UpdateTree
 * and SetModified. Dragging fills the static draggedItems list that DragDataHelper exposes, and
 * inside this tree only parameters can be dropped, either to reorder them or to nest them.
 * UpdateContent has to run first, because most handlers read the report field it sets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Utils;
using FastReport.Controls;
using System.Drawing;
using System.Reflection;
using CloudAuth;
using DescriptionPanels;
using TypeIcons;
using JsonConnection = FastReport.Data.JsonConnection;
using FastReport.Forms;

namespace FastReport.Design.ToolWindows
{
    /// <summary>
    /// Represents the "Data Dictionary" tool window.
    /// </summary>
    public class DictionaryWindow : FilterableToolWindow
    {
        #region Private Fields

        /// <summary>
        /// Drop-down on the toolbar. Its items are enabled or disabled in cmdAdd_Click each time it
        /// is clicked, not when the selection changes.
        /// </summary>
        private ToolbarDropDownButton cmdAdd;
        private ToolbarButton cmdEdit;
        private ToolbarButton cmdDelete;
        /// <summary>
        /// Opens the row preview for the selected data source. UpdateButtons disables it for JSON
        /// table sources, which have their own viewer in the context menu.
        /// </summary>
        private ToolbarButton cmdGetData;

        /// <summary>
        /// Items from menuNew through menuNewItemColumn belong to the toolbar drop-down. The items
        /// named with a Context suffix are separate instances for the right-click menu that share
        /// the same handlers.
        /// </summary>
        private ContextMenuItem menuNew;
        private ContextMenuItem menuLoad;
        private ContextMenuItem menuMerge;
        private ContextMenuItem menuSave;
        private ContextMenuItem menuChoose;
        private ContextMenuItem menuSortDataSources;
        private ContextMenuItem menuSaveToCloud;
        private ContextMenuItem menuFromCloud;
        private ContextMenuItem menuNewItemData;
        private ContextMenuItem menuNewItemRelation;
        private ContextMenuItem menuNewItemParameter;
        private ContextMenuItem menuNewItemTotal;
        private ContextMenuItem menuNewItemColumn;
        private ContextMenuItem miCopyConnection;
        /// <summary>
        /// Context menu that menu_Opening empties and refills before every display, so its contents
        /// always match the node selected at that moment.
        /// </summary>
        private ContextMenuBase menu;
        private ContextMenuItem menuSortDataSourcesContext;
        private ContextMenuItem menuSaveToCloudContext;
        private ContextMenuItem menuNewDataContext;
        private ContextMenuItem menuNewParameterContext;
        private ContextMenuItem menuNewTotalContext;
        private ContextMenuItem menuNewColumnContext;
        private ContextMenuItem menuRename;
        private ContextMenuItem menuEditItem;
        private ContextMenuItem menuDeleteItem;
        private ContextMenuItem menuAliasItem;
        private ContextMenuItem menuShowData;
        private ContextMenuItem menuShowJsonData;
        private ContextMenuItem menuSortColumns;
        /// <summary>
        /// Thin panel drawn over the tree during a parameter drag to mark where the drop will land.
        /// </summary>
        private Panel dragPanel;
        private Splitter splitter1;
        /// <summary>
        /// Description panel shown under the tree only while a function or system variable node is
        /// selected.
        /// </summary>
        private DescriptionPanel helpPanel;
        /// <summary>
        /// Report whose dictionary is shown. UpdateContent sets it. While it is null, UpdateTree
        /// produces an empty tree.
        /// </summary>
        private Report report;

        /// <summary>
        /// Full paths of nodes that were expanded before a rebuild. copyNodes reads them to expand
        /// the matching nodes again.
        /// </summary>
        private List<string> expandedNodes;
        /// <summary>
        /// Set while SelectionChanged clears the tree selection, so tree_AfterSelect does not push
        /// an empty selection back to the designer.
        /// </summary>
        private bool selecting;

        /// <summary>
        /// Static, so DragDataHelper can reach it without an instance. Every DictionaryWindow
        /// shares it. tree_ItemDrag refills it at the start of each drag, and nothing else clears
        /// it.
        /// </summary>
        private static DraggedItemCollection draggedItems = new DraggedItemCollection();

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// True for any node whose Tag is a DataComponentBase. Edit and delete use this as one of
        /// their allowed node kinds.
        /// </summary>
        private bool isDataSourceNodeSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is DataComponentBase; }
        }

        /// <summary>
        /// A Parameter node counts only if its parent node's Tag is not the SystemVariables
        /// collection, so the system variable entries under that root stay out of edit, delete,
        /// rename and the new-parameter branch.
        /// </summary>
        private bool isParameterNodeSelected
        {
            get { return tree.SelectedNode != null && 
              tree.SelectedNode.Tag is Parameter &&
              !(tree.SelectedNode.Parent.Tag is SystemVariables); }
        }

        private bool IsTotal
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is Total; }
        }

        private bool isConnectionNodeSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is DataConnectionBase; }
        }

        private bool isDataTableNodeSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is DataSourceBase; }
        }

        private bool isJsonSourceNodeSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is JsonConnection.JsonTableDataSource; }
        }


        private bool isRelationNodeSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is Relation; }
        }

        /// <summary>
        /// Walks up from the selected node and stops at the first data source. If a Relation is met
        /// first, the column was reached through a relation node, so it is not offered for rename.
        /// Example: DataSources &gt; Orders &gt; Customers (relation) &gt; Name. Walking up from
        /// Name reaches Customers before Orders, so the result is false.
        /// </summary>
        private bool isColumnNodeSelected
        {
            get
            {
                var selNode = tree.SelectedNode;
                bool isCol = selNode != null && selNode.Tag is Column;
                if (isCol)
                {
                    for (; selNode != null; selNode = selNode.Parent)
                    {
                        if (selNode.Tag is Relation)
                        {
                          isCol = false;
                          break;
                        }
                        if (selNode.Tag is DataSourceBase)
                          break;
                    }
                }
                return isCol;
            }
        }

        private bool isCubeSourceSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is CubeSourceBase; }
        }

        /// <summary>
        /// The root checks below compare the Tag by reference with the collection objects that
        /// UpdateTree stores on the root nodes.
        /// </summary>
        private bool isDataSourcesRootSelected
        {
            get
            {
                return tree.SelectedNode != null &&
                  tree.SelectedNode.Tag == report.Dictionary.DataSources;
            }
        }

        private bool isParametersRootSelected
        {
            get
            {
                return tree.SelectedNode != null &&
                  tree.SelectedNode.Tag == report.Dictionary.Parameters;
            }
        }

        private bool isSystemVariablesRootSelected
        {
            get
            {
                return tree.SelectedNode != null &&
                  tree.SelectedNode.Tag == report.Dictionary.SystemVariables;
            }
        }

        private bool isTotalsRootSelected
        {
            get
            {
                return tree.SelectedNode != null &&
                  tree.SelectedNode.Tag == report.Dictionary.Totals;
            }
        }

        private bool isCubeRootSelected
        {
            get
            {
                return tree.SelectedNode != null &&
                  tree.SelectedNode.Tag == report.Dictionary.CubeSources;
            }
        }

        /// <summary>
        /// Editing needs three things: one of the three node kinds, no DontEditData restriction in
        /// the designer, and an object that has the CanEdit flag without a DontEdit restriction.
        /// Any other node returns false.
        /// </summary>
        private bool isEditCommandEnabled
        {
            get
            {
                if (isDataSourceNodeSelected || isParameterNodeSelected || IsTotal)
                {
                    return !Designer.Restrictions.DontEditData && ((tree.SelectedNode.Tag as Base).HasFlag(Flags.CanEdit)) &&
                           !((tree.SelectedNode.Tag as Base).HasRestriction(Restrictions.DontEdit));
                }
                return false;
            }
        }

        /// <summary>
        /// Same pattern as editing, checked against the CanDelete flag and the DontDelete
        /// restriction.
        /// </summary>
        private bool isDeleteCommandEnabled
        {
            get
            {
                if (isDataSourceNodeSelected || isParameterNodeSelected || IsTotal)
                {
                    return !Designer.Restrictions.DontEditData && ((tree.SelectedNode.Tag as Base).HasFlag(Flags.CanDelete)) &&
                           !((tree.SelectedNode.Tag as Base).HasRestriction(Restrictions.DontDelete));
                }
                return false;
            }
        }

        private bool IsTableDatasourceSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is DataSourceBase; }
        }

        /// <summary>
        /// The alias reset item appears only when the component reports IsAliased, meaning its
        /// alias differs from its name as far as the component decides.
        /// </summary>
        private bool IsAliasedDataComponentSelected
        {
            get { return tree.SelectedNode != null && tree.SelectedNode.Tag is DataComponentBase &&
                (tree.SelectedNode.Tag as DataComponentBase).IsAliased; }
        }


        #endregion Private Properties

        #region Private Methods

        /// <summary>
        /// Searches only the direct children and returns the first one whose text matches exactly.
        /// It does not search deeper levels.
        /// </summary>
        private TreeNode findNode(TreeNodeCollection nodes, string nodeText)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Text == nodeText)
                    return n;
            }
            return null;
        }

        /// <summary>
        /// Splits the path on dots and walks down one level per segment, expanding each node it
        /// finds. If a segment does not match, node is null at the break, so the selection is
        /// cleared rather than left on the last match. A name that itself contains a dot cannot be
        /// reached this way.
        /// </summary>
        private void selectNode(string path)
        {
            string[] nodes = path.Split('.');
            TreeNodeCollection col = tree.Nodes;
            TreeNode node = null;

            foreach (string text in nodes)
            {
                node = findNode(col, text);
                if (node == null)
                    break;
                node.Expand();
                col = node.Nodes;
            }

            tree.SelectedNode = node;
        }

        /// <summary>
        /// Records FullPath, the node texts joined by the tree's path separator, for every expanded
        /// node at any depth.
        /// </summary>
        private void saveExpanded(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.IsExpanded)
                    expandedNodes.Add(n.FullPath);
                saveExpanded(n.Nodes);
            }
        }

        /// <summary>
        /// Compares the two trees by text and icon index, depth first. As a side effect it copies
        /// each Tag from the new tree into the visible tree, so when the trees match, the visible
        /// nodes point to the current dictionary objects without being rebuilt.
        /// </summary>
        private bool areNodesEqual(TreeNodeCollection nodes1, TreeNodeCollection nodes2)
        {
            if (nodes1.Count != nodes2.Count)
                return false;

            for (int i = 0; i < nodes1.Count; i++)
            {
                if (nodes1[i].Text != nodes2[i].Text || nodes1[i].ImageIndex != nodes2[i].ImageIndex)
                    return false;
                nodes2[i].Tag = nodes1[i].Tag;
                if (!areNodesEqual(nodes1[i].Nodes, nodes2[i].Nodes))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the nodes recursively. A node is expanded after its children are added and only
        /// if its FullPath in the scratch tree was saved, so expansion survives a rebuild only when
        /// the whole path of texts is unchanged.
        /// </summary>
        private void copyNodes(TreeNodeCollection source, TreeNodeCollection destination)
        {
            foreach (TreeNode s in source)
            {
                TreeNode d = destination.Add(s.Text);
                d.Tag = s.Tag;
                d.ImageIndex = s.ImageIndex;
                d.SelectedImageIndex = s.SelectedImageIndex;
                copyNodes(s.Nodes, d.Nodes);
                if (expandedNodes.Contains(s.FullPath))
                    d.Expand();
            }
        }

        /// <inheritdoc/>
        protected override void UpdateTree()
        {
            // Expansion state is captured from the visible tree before the scratch tree is built,
            // because the visible tree may be replaced at the end.
            expandedNodes.Clear();
            saveExpanded(tree.Nodes);

            TreeView tempTree = new TreeView();

            if (report != null)
            {
                // The data sources root is added only if there is at least one connection or at
                // least one enabled data source. Otherwise the tree starts with system variables.
                bool dataSourcesExist = report.Dictionary.Connections.Count > 0;
                foreach (DataSourceBase source in report.Dictionary.DataSources)
                {
                    if (source.Enabled)
                    {
                        dataSourcesExist = true;
                        break;
                    }
                }

                bool cubeSourcesExist = report.Dictionary.CubeSources.Count > 0;

                TreeNode root = null; 
                if (dataSourcesExist)
                {
                    root = tempTree.Nodes.Add(Res.Get("Components.DictionaryWindow.DataSources"));
                    root.Tag = report.Dictionary.DataSources;
                    root.ImageIndex = 53;
                    root.SelectedImageIndex = root.ImageIndex;
                    // add all data sources from this dictionary
                    TreeNodeBuilder.AddDataSourceNodes(report.Dictionary, root.Nodes, true, true, true, true);
                }

                root = tempTree.Nodes.Add(Res.Get("Components.DictionaryWindow.SystemVariables"));
                root.Tag = report.Dictionary.SystemVariables;
                root.ImageIndex = 60;
                root.SelectedImageIndex = root.ImageIndex;
                TreeNodeBuilder.AddSystemVariableNodes(report.Dictionary.SystemVariables, root.Nodes);

                root = tempTree.Nodes.Add(Res.Get("Components.DictionaryWindow.Totals"));
                root.Tag = report.Dictionary.Totals;
                root.ImageIndex = 132;
                root.SelectedImageIndex = root.ImageIndex;
                TreeNodeBuilder.AddTotalNodes(report.Dictionary.Totals, root.Nodes);

                root = tempTree.Nodes.Add(Res.Get("Components.DictionaryWindow.Parameters"));
                root.Tag = report.Dictionary.Parameters;
                root.ImageIndex = 234;
                root.SelectedImageIndex = root.ImageIndex;
                TreeNodeBuilder.AddParameterNodes(report.Dictionary.Parameters, root.Nodes);

                // The Functions root gets no Tag, so none of the root-selection properties match
                // it and drags from it are handled only for nodes tagged with MethodInfo.
                root = tempTree.Nodes.Add(Res.Get("Components.DictionaryWindow.Functions"));
                root.ImageIndex = 52;
                root.SelectedImageIndex = root.ImageIndex;
                TreeNodeBuilder.AddDataNodes(report, root.Nodes);

                if (cubeSourcesExist)
                {
                    root = tempTree.Nodes.Add(Res.Get("Components.DictionaryWindow.CubeSources"));
                    root.Tag = report.Dictionary.CubeSources;
                    root.ImageIndex = 248;
                    root.SelectedImageIndex = root.ImageIndex;
                    TreeNodeBuilder.AddCubeSourceNodes(report.Dictionary, root.Nodes, false);
                }
            }

            // make the treeview update only if trees are different
            if (!areNodesEqual(tempTree.Nodes, tree.Nodes))
            {
                // BeginUpdate and EndUpdate keep the tree from repainting while it is cleared and
                // refilled.
                tree.BeginUpdate();
                tree.Nodes.Clear();
                copyNodes(tempTree.Nodes, tree.Nodes);
                tree.EndUpdate();
            }
            tempTree.Dispose();

            // Buttons are refreshed because a rebuild can change or drop the selected node.
            UpdateButtons();
        }

        private void SetModified()
        {
            // Every change made in this window reports itself to the designer through the
            // "DataDictionary" key.
            Designer.SetModified(this, "DataDictionary");
        }

        private void UpdateButtons()
        {
            cmdEdit.Enabled = isEditCommandEnabled;
            cmdDelete.Enabled = isDeleteCommandEnabled;
            // Get Data works for any data source except JSON table sources, which use
            // menuShowJsonData instead.
            cmdGetData.Enabled = isDataTableNodeSelected && !isJsonSourceNodeSelected;
        }

        private void cmdNew_Click(object sender, EventArgs e)
        {
            // Empties the dictionary and then calls ReRegisterData on it, rebuilds the tree, and
            // marks the report as modified.
            report.Dictionary.Clear();
            report.Dictionary.ReRegisterData();
            UpdateTree();
            SetModified();
        }

        private void cmdLoad_Click(object sender, EventArgs e)
        {
            // The report changes only if the user confirms a file. A cancelled dialog leaves the
            // dictionary and the tree as they were.
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Res.Get("FileFilters.RepDict");
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    report.Dictionary.Load(dlg.FileName);
                    UpdateTree();
                    SetModified();
                }
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            // Saves with "Dictionary" as the proposed file name and frd as the default extension.
            // The report is unchanged, so neither UpdateTree nor SetModified is called.
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = Res.Get("FileFilters.RepDict");
                dlg.DefaultExt = "frd";
                dlg.FileName = "Dictionary";
                if (dlg.ShowDialog() == DialogResult.OK)
                    report.Dictionary.Save(dlg.FileName);
            }
        }

        private void cmdMerge_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Res.Get("FileFilters.RepDict");
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The file is loaded into a separate Dictionary first, and then merged into
                    // the report's dictionary.
                    Dictionary dict = new Dictionary();
                    dict.Load(dlg.FileName);
                    report.Dictionary.Merge(dict);
                    UpdateTree();
                    SetModified();
                }
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            // Most items follow the designer's ChooseData command. Add data and sort follow their
            // own designer commands, saving to the cloud needs a connection node, and a new column
            // also needs a data source node.
            menuNew.Enabled = Designer.cmdChooseData.Enabled;
            menuLoad.Enabled = Designer.cmdChooseData.Enabled;
            menuMerge.Enabled = Designer.cmdChooseData.Enabled;
            menuSave.Enabled = Designer.cmdChooseData.Enabled;
            menuChoose.Enabled = Designer.cmdChooseData.Enabled;
            menuSortDataSources.Enabled = Designer.cmdSortDataSources.Enabled;
            menuSaveToCloud.Enabled = isConnectionNodeSelected;
            menuFromCloud.Enabled = Designer.cmdChooseData.Enabled;
            menuNewItemData.Enabled = Designer.cmdAddData.Enabled;
            menuNewItemRelation.Enabled = Designer.cmdChooseData.Enabled;
            menuNewItemParameter.Enabled = Designer.cmdChooseData.Enabled;
            menuNewItemTotal.Enabled = Designer.cmdChooseData.Enabled;
            menuNewItemColumn.Enabled = Designer.cmdChooseData.Enabled && IsTableDatasourceSelected;
        }

        private void menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is emptied first, because items are added again on each opening.
            menu.Clear();

            // When ChooseData is disabled, nothing can be changed in the dictionary, so the menu
            // does not open at all.
            if (!Designer.cmdChooseData.Enabled)
            {
                e.Cancel = true;
                return;
            }

            // Only the first matching branch adds its creation item. The edit, rename, delete,
            // alias and preview items below are then appended according to the selected node.
            if (isDataSourcesRootSelected || isConnectionNodeSelected)
            {
                if (Designer.cmdAddData.Enabled)
                    menu.AddItem(menuNewDataContext);
                if (Designer.cmdSortDataSources.Enabled)
                    menu.AddItem(menuSortDataSourcesContext);
                if (isConnectionNodeSelected)
                {
                    menu.AddItem(miCopyConnection);

                    // The cloud item's text depends on whether the selected connection already has
                    // a non-empty CloudId.
                    if (!string.IsNullOrEmpty((tree.SelectedNode.Tag as DataConnectionBase).CloudId))
                    {
                        menuSaveToCloud.Text = Res.Get("ToolWindows.CloudEditor.Menu.Update");
                    }
                    else
                    {
                        menuSaveToCloud.Text = Res.Get("ToolWindows.CloudEditor.Menu.Show");
                    }
                    menu.AddItem(menuSaveToCloudContext);
                }
            }
            else if (isParametersRootSelected || isParameterNodeSelected)
            {
                menu.AddItem(menuNewParameterContext);
            }
            else if (isTotalsRootSelected || IsTotal)
            {
                menu.AddItem(menuNewTotalContext);
            }
            else if (IsTableDatasourceSelected)
            {
                menu.AddItem(menuNewColumnContext);
                menuNewItemColumn.Enabled = true;
            }

            if (isEditCommandEnabled)
                menu.AddItem(menuEditItem);
            if (isDataTableNodeSelected || isColumnNodeSelected
              || isParameterNodeSelected ||
              IsTotal)
                menu.AddItem(menuRename);
            if (isDeleteCommandEnabled)
                menu.AddItem(menuDeleteItem);
            if (IsAliasedDataComponentSelected)
                menu.AddItem(menuAliasItem);
            // JSON table sources get the JSON viewer instead of the row preview. Sort Columns is
            // offered only when the source has more than one column, because sorting fewer columns
            // changes nothing.
            if (isDataTableNodeSelected || isJsonSourceNodeSelected)
            {
                menu.AddItem(isJsonSourceNodeSelected ? menuShowJsonData : menuShowData);
                var ds = tree.SelectedNode.Tag as DataSourceBase;
                if (ds != null && ds.Columns.Count > 1)
                {
                    menu.AddItem(menuSortColumns);
                }
            }

            menu.ImageList = UIUtils.GetImages(Designer);
            // If no item applied to the selected node, opening is cancelled, so an empty menu
            // never appears.
            e.Cancel = menu.IsEmpty;
        }

        private void cmdNewRelation_Click(object sender, EventArgs e)
        {
            Relation relation = new Relation();
            // The relation is added to the dictionary before the editor opens. On OK it is named
            // from its two data sources, for example Orders and Customers give Orders_Customers,
            // passed through CreateUniqueName. On Cancel it is disposed.
            report.Dictionary.Relations.Add(relation);
            using (RelationEditorDialog form = new RelationEditorDialog(relation))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    relation.Name = report.Dictionary.CreateUniqueName(relation.ParentDataSource.Name +
                      "_" + relation.ChildDataSource.Name);
                    UpdateTree();
                    SetModified();
                }
                else
                    relation.Dispose();
            }
        }

        private void cmdNewColumn_Click(object sender, EventArgs e)
        {
            // Expects a data source node, which the menus guarantee. A calculated column with a
            // unique name based on "Column" is added to that source.
            DataSourceBase source = tree.SelectedNode.Tag as DataSourceBase;

            Column newColumn = new Column();
            newColumn.Name = source.Columns.CreateUniqueName("Column");
            newColumn.Alias = source.Columns.CreateUniqueAlias(newColumn.Alias);
            newColumn.Calculated = true;
            source.Columns.Add(newColumn);

            UpdateTree();

            // Rebuilds the tree path of the new column so it can be selected. For a source under a
            // connection the path is DataSources.ConnectionName.SourceAlias.ColumnAlias. Otherwise
            // getFullPath supplies the middle part.
            string path = Res.Get("Components.DictionaryWindow.DataSources");
            if (source.Parent is DataConnectionBase)
                path += "." + source.Parent.Name + "." + source.Alias;
            else
                path += getFullPath(source);
            path += "." + newColumn.Alias;
            selectNode(path);

            SetModified();
        }

        /// <summary>
        /// Recursively joins names upward, each name preceded by a dot, and stops at null or at an
        /// object with an empty name. For an object whose parent is a top-level connection, it
        /// returns only that connection's Alias. Example: a source named Orders whose parent has an
        /// empty name gives ".Orders".
        /// </summary>
        private string getFullPath(Base obj)
        {
            if (obj == null || obj.Name == "")
                return "";
            if (obj.Parent is DataConnectionBase && obj.Parent.Parent == null)
            {
                return (obj.Parent as DataConnectionBase).Alias;
            }
            return getFullPath(obj.Parent) + "." + obj.Name;
        }

        private void cmdNewParameter_Click(object sender, EventArgs e)
        {
            Data.Parameter newParameter = new Parameter();
            ParameterCollection collection = null;
            // A new parameter goes into the selected parameter's child collection, or into the
            // top-level parameters when the root or another node is selected.
            if (isParameterNodeSelected)
            {
                collection = (tree.SelectedNode.Tag as Parameter).Parameters;
            }
            else
            {
                collection = report.Dictionary.Parameters;
            }
            newParameter.Name = collection.CreateUniqueName("Parameter");
            collection.Add(newParameter);

            UpdateTree();

            // The node is found by splitting the parameter's FullName on dots under the localized
            // Parameters root.
            selectNode(Res.Get("Components.DictionaryWindow.Parameters") + "." + newParameter.FullName);
            SetModified();
        }

        private void cmdNewTotal_Click(object sender, EventArgs e)
        {
            // The dialog builds the Total. It is added and selected only when the user confirms.
            using (TotalEditorDialog totalEditor = new TotalEditorDialog(Designer))
            {
                if (totalEditor.ShowDialog() == DialogResult.OK)
                {
                    report.Dictionary.Totals.Add(totalEditor.Total);
                    UpdateTree();
                    selectNode(Res.Get("Components.DictionaryWindow.Totals") + "." + totalEditor.Total.Name);
                    SetModified();
                }
            }
        }

        private void cmdRename_Click(object sender, EventArgs e)
        {
            if (tree.SelectedNode == null)
                return;
            // Starts in-place editing. tree_BeforeLabelEdit decides whether editing is allowed,
            // and tree_AfterLabelEdit applies and validates the new text.
            tree.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Also attached to DoubleClick, so the same checks apply. The tree is rebuilt only if
        /// InvokeEditor returns true, which marks a change.
        /// </summary>
        private void cmdEdit_Click(object sender, EventArgs e)
        {
            if (!isEditCommandEnabled)
                return;

            IHasEditor obj = tree.SelectedNode.Tag as IHasEditor;
            if (obj != null && obj.InvokeEditor())
            {
                UpdateTree();
                SetModified();
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // Nodes without a parent are the roots, so roots are never deleted.
            TreeNode parentNode = tree.SelectedNode != null ? tree.SelectedNode.Parent : null;
            if (parentNode == null)
                return;

            // The position of the deleted node among its siblings is remembered, so the node that
            // moves into its place can be selected afterwards.
            int deletedIndex = parentNode.Nodes.IndexOf(tree.SelectedNode);

            // Each pass that deletes removes the dictionary object and the node, drops the first
            // entry of SelectedNodes, and steps i back so the shrinking list is still walked.
            for (int i = 0; i < tree.SelectedNodes.Count; i++)
            {
                if (isDeleteCommandEnabled)
                {
                    (tree.SelectedNode.Tag as Base).Delete();
                    tree.SelectedNode.Remove();
                    tree.SelectedNodes.RemoveAt(0);
                    i--;
                }
            }

            // Clamps the index to the remaining siblings. Example: deleting index 2 of three
            // siblings leaves two, min(2, 1) = 1, so the new last sibling is selected. Deleting an
            // only child gives -1, which clears the selection.
            deletedIndex = Math.Min(deletedIndex, parentNode.Nodes.Count - 1);
            tree.SelectedNode = deletedIndex >= 0 ? parentNode.Nodes[deletedIndex] : null;

            SetModified();
        }

        private void cmdAlias_Click(object sender, EventArgs e)
        {
            if (!IsAliasedDataComponentSelected)
                return;
            // Resets the alias to the name and updates only the node text, without a full tree
            // rebuild.
            DataComponentBase dataSource = tree.SelectedNode.Tag as DataComponentBase;
            dataSource.Alias = dataSource.Name;
            tree.SelectedNode.Text = dataSource.Name;
            SetModified();
        }


        private void cmdInitAndShowRows_Click(object sender, EventArgs e)
        {
            if (!isDataTableNodeSelected)
                return;
            DataSourceBase table = tree.SelectedNode.Tag as DataSourceBase;
            if (table == null)
                return;
            // Init can throw, for example when the data cannot be fetched. The message is shown
            // and the preview is skipped.
            try
            {
                table.Init();
            }
            catch (Exception ex)
            {
                FRMessageBox.Error(ex.Message);
                return;
            }

            object rows = null;
            // A TableDataSource is checked through its Table, and other sources through Rows. The
            // preview opens only when this value is not null.
            if (table is TableDataSource)
                rows = (table as TableDataSource).Table;
            else
                rows = table.Rows;
            if (rows == null)
                return;

            using (DataPreviewDialog form = new DataPreviewDialog(table))
                form.ShowDialog();
        }

        private void cmdInitAndShowJsonRows_Click(object sender, EventArgs e)
        {
            if (!isJsonSourceNodeSelected)
                return;
            JsonConnection.JsonTableDataSource table = tree.SelectedNode.Tag as JsonConnection.JsonTableDataSource;
            if (table == null)
                return;
            try
            {
                // Init has to succeed before the Json property is read. A failure is reported the
                // same way as in the row preview.
                table.Init();
            }
            catch (Exception ex)
            {
                FRMessageBox.Error(ex.Message);
                return;
            }
            using (var form = new JsonViewerDialog())
            {
                // The JSON is written into a StringBuilder and handed to the viewer as plain text
                // before the dialog opens.
                var sb = new StringBuilder();
                table.Json.WriteTo(sb, 2);
                form.LoadText(sb.ToString());
                form.UpdateButtons();
                form.ShowDialog();
            }
        }

        private void cmdSaveToCloud_Click(object sender, EventArgs e)
        {
            // Acts only when the selected node is a connection. The save itself is left to
            // ReportAccess.
            var connection = tree.SelectedNode.Tag as DataConnectionBase;
            if (connection != null)
            {
                ReportAccess.SaveCloudDataSource(connection);
            }
        }

        private void cmdFromCloud_Click(object sender, EventArgs e)
        {
            // The picked connection is added to the report's connections. A null result, such as a
            // cancelled pick, changes nothing.
            DataConnectionBase connection = ReportAccess.PickCloudDataSource();
            if (connection != null)
            {
                report.Dictionary.Connections.Add(connection);
                SetModified();
            }
        }

        private void cmdCopyConnections_Click(object sender, EventArgs e)
        {
            // Calls Clone on the selected connection, then marks the report modified, rebuilds the
            // tree and repaints the window.
            if (tree.SelectedNode.Tag is DataConnectionBase)
                (tree.SelectedNode.Tag as DataConnectionBase).Clone();
            SetModified();
            UpdateTree();
            this.Refresh();
        }

        private void cmdSortColumns_Click(object sender, EventArgs e)
        {
            if (!isDataTableNodeSelected)
            {
                return;
            }
            // Sorting is applied only to a TableDataSource. Other data source kinds return without
            // a change, even if the menu offered the item.
            var source = tree.SelectedNode.Tag as TableDataSource;
            if (source == null)
                return;
            if (source.Columns.Count > 1)
            {
                source.Columns.Sort();
                UpdateTree();
                SetModified();
            }
        }

        private void tree_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and F2 start a rename, and Delete deletes. The handlers ignore their
            // arguments, so passing null is enough.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.F2)
                cmdRename_Click(this, null);
            else if (e.KeyCode == Keys.Delete)
                cmdDelete_Click(this, null);
        }

        private void tree_AfterSelect(object sender, EventArgs e)
        {
            // Ignored while SelectionChanged clears the selection programmatically.
            if (selecting)
                return;

            // Every selected node whose Tag is a Base object becomes part of the designer
            // selection, so its properties can be shown elsewhere. Nodes with other tags are
            // skipped.
            Designer.SelectedObjects.Clear();
            foreach (TreeNode node in tree.SelectedNodes)
            {
                Base c = node.Tag as Base;
                if (c != null)
                    Designer.SelectedObjects.Add(c);
            }
            Designer.SelectionChanged(this);
            UpdateButtons();

            // show description for functions and system variables
            object tag = tree.SelectedNode?.Tag;
            // Functions are tagged with MethodInfo and system variables with SystemVariable. Only
            // these get a description, and the splitter is shown or hidden together with the
            // panel.
            bool showHelpPanel = tag is MethodInfo || tag is SystemVariable;
            splitter1.Visible = showHelpPanel;
            helpPanel.Visible = showHelpPanel;

            if (showHelpPanel)
                helpPanel.ShowDescription(report, tag);
        }

        private void tree_NodeMouseClick(object sender, MouseEventArgs e)
        {
            // The menu's contents come from the current selection through menu_Opening, not from
            // the node that was clicked.
            if (e.Button == MouseButtons.Right)
                menu.Show(tree, e.Location);
        }

        private void tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Renaming is allowed for data sources, columns outside relations, parameters and
            // totals, as long as editing data is not restricted and the object has no DontModify
            // restriction. Every other case cancels the edit.
            if ((isDataTableNodeSelected || isColumnNodeSelected ||
              isParameterNodeSelected || IsTotal) && !Designer.Restrictions.DontEditData &&
              !(tree.SelectedNode.Tag as Base).HasRestriction(Restrictions.DontModify))
                return;

            e.CancelEdit = true;
        }

        private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null Label means the text was not changed, so it falls back to the current text
            // and the method returns early.
            string newLabel = e.Label == null ? tree.SelectedNode.Text : e.Label;

            if (newLabel == tree.SelectedNode.Text)
                return;

            Base obj = tree.SelectedNode.Tag as Base;
            bool invalidLabel = false;
            if (obj is DataSourceBase)
            {
                // A data source is renamed through its Alias, which must not already be found
                // anywhere in the dictionary.
                if (report.Dictionary.FindByAlias(newLabel) != null)
                    invalidLabel = true;
                else
                    (obj as DataSourceBase).Alias = newLabel;
            }
            else if (obj is Column)
            {
                // Nested column aliases are dotted paths, so the texts of the parent nodes up to
                // the data source are prepended. Example: renaming City under node Address of a
                // source gives the alias Address.NewName, which is then checked within that
                // source's columns.
                string path = newLabel;
                TreeNode node = tree.SelectedNode;
                do
                {
                    node = node.Parent;
                    if (node.Tag is DataSourceBase)
                        break;
                    path = node.Text + "." + path;
                } while (true);

                if ((obj.Parent as DataSourceBase).Columns.FindByAlias(path) != null)
                    invalidLabel = true;
                else
                    (obj as Column).Alias = path;
            }
            else if (obj is Data.Parameter)
            {
                TreeNode node = tree.SelectedNode.Parent;
                ParameterCollection collection = null;
                // Parameter names only need to be unique among their siblings: the child
                // collection of the parent parameter, or the top-level parameters.
                if (node.Tag is Parameter)
                    collection = (node.Tag as Parameter).Parameters;
                else
                    collection = report.Dictionary.Parameters;

                if (collection.FindByName(newLabel) != null)
                    invalidLabel = true;
                else
                    obj.Name = newLabel;
            }
            else if (obj is Total)
            {
                // Total names are checked with FindByName against the whole dictionary, not only
                // against other totals.
                if (report.Dictionary.FindByName(newLabel) != null)
                    invalidLabel = true;
                else
                    obj.Name = newLabel;
            }

            if (invalidLabel)
            {
                // Cancelling puts the old text back on the node before the error message is shown.
                e.CancelEdit = true;
                FRMessageBox.Error(Res.Get("Components.DictionaryWindow.InvalidLabel"));
                return;
            }

            SetModified();
        }

        private void tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The list is rebuilt for every drag. Each selected node produces one item pairing its
            // Tag with expression text for the drop target.
            draggedItems.Clear();
            foreach (TreeNode node in tree.SelectedNodes)
            {
                string name = "";
                TreeNode n = node;
                if (n != null)
                {
                    // Column text is built from the column up to its data source, then prefixed
                    // with the source's full alias. Example: Orders > Customer > Name gives
                    // "Orders.Customer.Name".
                    if (n.Tag is Column && !(n.Tag is DataSourceBase))
                    {
                        while (true)
                        {
                            if (n.Tag is DataSourceBase)
                            {
                                name =
                                (n.Tag as DataSourceBase).GetFullAlias() + "." + name;
                                break;
                            }
                            else
                                name = n.Text + (name == "" ? "" : ".") + name;
                            n = n.Parent;
                        }
                    }
                    else if (n.Tag is Parameter || n.Tag is Total)
                    {
                        // Parameter and total text joins the texts of every Parameter or Total
                        // node above, for example P1 > P2 gives "P1.P2". The walk ends at the
                        // root, whose parent is null.
                        do
                        {
                            if (n.Tag is Parameter || n.Tag is Total)
                                name = n.Text + (name == "" ? "" : ".") + name;
                            n = n.Parent;
                        } while (n != null && n.Tag != null);
                    }
                    else if (n.Tag is MethodInfo)
                    {
                        // Function text gets one comma per argument after the first. A leading
                        // argument named "report" does not count. Example: three counted arguments
                        // give Name(,,), and one or none gives Name().
                        MethodInfo info = n.Tag as MethodInfo;
                        ParameterInfo[] parameters = info.GetParameters();
                        int parametersCount = parameters.Length;
                        if (parametersCount > 0 && parameters[0].Name == "report")
                            parametersCount--;
                        name = info.Name + "(" + (parametersCount > 1 ? "".PadRight(parametersCount - 1, ',') : "") + ")";
                    }
                    if (name != "")
                        draggedItems.Add(new DraggedItem(node.Tag, name));
                }
            }

            // Nodes that produce no text are not added. If nothing is left, the drag still starts,
            // but with no allowed effect.
            if (draggedItems.Count > 0)
            {
                tree.DoDragDrop(draggedItems, DragDropEffects.Move);
            }
            else
                tree.DoDragDrop(e.Item, DragDropEffects.None);
        }

        private void tree_DragOver(object sender, DragEventArgs e)
        {
            // The indicator is hidden first, so any early return leaves it hidden.
            dragPanel.Hide();
            if (draggedItems.Count == 0)
                return;

            Point p = tree.PointToClient(new Point(e.X, e.Y));
            TreeNode node = tree.GetNodeAt(p);
            if (node == null)
                return;

            object obj = node.Tag;
            // Nothing can be dropped onto system variables or their root.
            if (obj is SystemVariable || obj is SystemVariables)
                return;

            int count = 0;
            // Counts dragged items that are parameters other than system variables and that fit
            // the target. A target must be the parameters collection, or a different parameter for
            // which HasParent(p1) is false.
            foreach (DraggedItem item in draggedItems)
            {
                object data = item.obj;
                Parameter p1 = data as Parameter;
                if (p1 != null && !(data is SystemVariable))
                {
                    if (!(obj is ParameterCollection))
                    {
                        Parameter p2 = obj as Parameter;
                        if (p2 == null || obj == data || p2.HasParent(p1))
                            continue;
                    }
                    count++;
                }
            }

            // Dropping is allowed only when every dragged item qualified. A selection that mixes
            // parameters with columns or totals is refused.
            if (count == 0 || count != draggedItems.Count)
                return;


            e.Effect = e.AllowedEffect;
            int offset = UIUtils.LogicalToDevice(Designer, 20);
            Rectangle destRect;
            // Over the left third of a parameter node, the line is drawn across the top of the
            // node, which means inserting before it. Elsewhere it is drawn under the node, which
            // means nesting. Example: a node at X 30 with width 90 gives insert-before for pointer
            // X below 60.
            if (obj is Parameter && p.X < node.Bounds.X + node.Bounds.Width / 3)
            {
                destRect = new Rectangle(offset, node.Bounds.Top, tree.Width - offset * 2, 0);
            }
            else
            {
                destRect = new Rectangle(node.Bounds.Left, node.Bounds.Bottom, node.Bounds.Width, 0);
            }
            dragPanel.BackColor = tree.ForeColor;
            dragPanel.SetBounds(tree.Left + destRect.Left, tree.Top + destRect.Top,
              destRect.Width, UIUtils.LogicalToDevice(Designer, 2));
            dragPanel.Show();
        }

        private void tree_DragDrop(object sender, DragEventArgs e)
        {
            dragPanel.Hide();
            if (draggedItems.Count == 0)
                return;

            Point p = tree.PointToClient(new Point(e.X, e.Y));
            TreeNode node = tree.GetNodeAt(p);
            if (node == null)
                return;

            object obj = node.Tag;
            if (obj is SystemVariable || obj is SystemVariables)
                return;

            // Holds the FullName of the last parameter handled, used to select it after the drop.
            string s = "";
            
            foreach (DraggedItem item in draggedItems)
            {
                Parameter p1 = item.obj as Parameter;

                if (!(p1 is SystemVariable))
                {
                    ParameterCollection targetCollection = obj as ParameterCollection;
                    if (targetCollection != null)
                    {
                        // Dropped on the parameters collection: the parameter is added only if it
                        // is not already in it, after being renamed to avoid a clash there.
                        if (targetCollection.IndexOf(p1) == -1)
                        {
                            setUniqueName(p1, targetCollection);
                            targetCollection.Add(p1);
                        }
                    }
                    else
                    {
                        Parameter p3 = obj as Parameter;
                        if (p3 != null)
                        {
                            if (p.X < node.Bounds.X + node.Bounds.Width / 3)
                            {
                                // It is removed from its own collection before the target index is
                                // read, so IndexOf(p3) reflects the list after removal when both
                                // are in the same collection.
                                p1.GetParentCollection().Remove(p1);
                                ParameterCollection c = p3.GetParentCollection();
                                setUniqueName(p1, c);
                                c.Insert(c.IndexOf(p3), p1);
                            }
                            else if (p3.Parameters.IndexOf(p1)  == -1)
                            {
                                setUniqueName(p1, p3.Parameters);
                                p1.Parent = p3;
                            }
                        }
                    }
                    s = p1.FullName;
                }
            }
            // The drop does not rebuild the tree here. It reports the change and then tries to
            // select the moved parameter by its dotted FullName.
            Designer.SetModified(null, "DataDictionary");
            selectNode(Res.Get("Components.DictionaryWindow.Parameters") + "." + s);
        }

        private void tree_DragLeave(object sender, EventArgs e)
        {
            dragPanel.Hide();
        }

        private void setUniqueName(Parameter p, ParameterCollection c)
        {
            // The current name is passed as the base to the target collection's CreateUniqueName
            // before the move, so names stay distinct within that collection.
            p.Name = c.CreateUniqueName(p.Name);
        }

        #endregion Private Methods

        #region Public Methods

        /// <inheritdoc/>
        public override void SelectionChanged()
        {
            base.SelectionChanged();
            // When nothing is selected, or the designer selected a report component, the tree
            // selection is cleared so it does not show a stale dictionary item.
            if (Designer.SelectedObjects.Count == 0 || Designer.SelectedObjects[0] is ComponentBase)
            {
                selecting = true;
                tree.SelectedNode = null;
                selecting = false;
                UpdateButtons();
            }
        }

        /// <inheritdoc/>
        public override void UpdateContent()
        {
            // Must run before commands that use report. It switches to the designer's active
            // report and rebuilds the tree.
            report = Designer.ActiveReport;
            UpdateTree();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            // Strings under this prefix are read through res, while a few shared captions come
            // from the global Res.
            MyRes res = new MyRes("ToolWindows,DictionaryWindow");
            Text = res.Get("");

            cmdAdd.Text = Res.Get("Menu.New");
            cmdEdit.ToolTipText = res.Get("Edit");
            cmdDelete.ToolTipText = res.Get("Delete");
            cmdGetData.ToolTipText = res.Get("GetData");

            menuNew.Text = res.Get("MenuNew");
            menuLoad.Text = res.Get("MenuLoad");
            menuMerge.Text = res.Get("MenuMerge");
            menuSave.Text = res.Get("MenuSave");
            menuChoose.Text = Res.Get("Menu.ChooseData");

            menuNewItemData.Text = menuNewDataContext.Text = res.Get("MenuNewItemData");
            menuSortDataSources.Text = menuSortDataSourcesContext.Text = res.Get("MenuSortDataSource");
            menuNewItemRelation.Text = res.Get("MenuNewItemRelation");
            menuNewItemParameter.Text = menuNewParameterContext.Text = res.Get("MenuNewItemParameter");
            menuNewItemTotal.Text = menuNewTotalContext.Text = res.Get("MenuNewItemTotal");
            menuNewItemColumn.Text = menuNewColumnContext.Text = res.Get("MenuNewItemColumn");
            menuRename.Text = res.Get("MenuRename");
            menuEditItem.Text = res.Get("Edit");
            menuDeleteItem.Text = res.Get("Delete");
            menuAliasItem.Text = res.Get("MenuResetAlias");
            menuShowData.Text = res.Get("GetData");
            menuShowJsonData.Text = res.Get("JsonConnectionForm.Text");
            menuSortColumns.Text = res.Get("MenuSortColumns");
            miCopyConnection.Text = res.Get("");
            menuSaveToCloud.Text = menuSaveToCloudContext.Text = res.Get("MenuSaveToCloud");
            menuFromCloud.Text = res.Get("MenuFromCloud");

            // Root node captions come from resources, so the tree is rebuilt to pick up the new
            // language.
            UpdateTree();
        }

        /// <inheritdoc/>
        public override void UpdateUIStyle()
        {
            base.UpdateUIStyle();
            menu.UpdateUIStyle();
            splitter1.BackColor = UIStyleUtils.GetControlColor(Designer.UIStyle);
        }

        /// <inheritdoc/>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            Image = UIUtils.GetImage(Designer, 72);
            // The tree and the context menu share one image list, so icon indexes in nodes and
            // menu items refer to the same images.
            tree.ImageList = menu.ImageList = UIUtils.GetImages(Designer);
            menu.Font = cmdAdd.Font = UIUtils.LogicalToDevice(Designer, DrawUtils.DefaultFont, false);
            cmdAdd.UpdateDpiDependencies(Designer);
        }

        /// <inheritdoc/>
        public override void SaveState()
        {
            base.SaveState();
            // The help panel height is stored as a device-independent value, so it scales with DPI
            // when restored.
            Storage.SetDip("DictionaryWindow.HelpPanelHeight", helpPanel.Height);
        }

        /// <inheritdoc/>
        public override void RestoreState()
        {
            base.RestoreState();
            // Restores the height written by SaveState. The extra arguments passed to GetDip apply
            // when reading it back.
            helpPanel.Height = Storage.GetDip("DictionaryWindow.HelpPanelHeight", 50, 50, 200);
        }

        #endregion Public Methods

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryWindow"/> class with provided <see cref="Designer"/>.
        /// </summary>
        /// <param name="designer">Related <see cref="Designer"/>.</param>
        public DictionaryWindow(Designer designer) : base(designer)
        {
            // The toolbar buttons are inserted at positions 0 to 3, ahead of any items the base
            // toolbar already has.
            Name = "DictionaryWindow";

            // cmdAdd
            cmdAdd = new ToolbarDropDownButton("", -1, cmdAdd_Click);

            // cmdEdit
            cmdEdit = CreateButton(68, cmdEdit_Click);

            // cmdDelete
            cmdDelete = CreateButton(51, cmdDelete_Click);

            // cmdGetData
            cmdGetData = CreateButton(54, cmdInitAndShowRows_Click);

            // toolbar
            toolbar.Items.Insert(0, cmdAdd);
            toolbar.Items.Insert(1, cmdEdit);
            toolbar.Items.Insert(2, cmdDelete);
            toolbar.Items.Insert(3, cmdGetData);

            // toolbar drop-down menu
            menuNew = CreateMenuItem(0, cmdNew_Click);
            menuLoad = CreateMenuItem(1, cmdLoad_Click);
            menuMerge = CreateMenuItem(cmdMerge_Click);
            menuSave = CreateMenuItem(2, cmdSave_Click);
            // These items run the designer's own commands directly instead of handlers in this
            // window.
            menuChoose = CreateMenuItem(this.Designer.cmdChooseData.Invoke);
            menuChoose.BeginGroup = true;
            menuSortDataSources = CreateMenuItem(this.Designer.cmdSortDataSources.Invoke);
            menuSaveToCloud = CreateMenuItem(206, cmdSaveToCloud_Click);
            menuFromCloud = CreateMenuItem(206, cmdFromCloud_Click);
            menuNewItemData = CreateMenuItem(137, this.Designer.cmdAddData.Invoke);
            menuNewItemData.BeginGroup = true;
            menuNewItemRelation = CreateMenuItem(139, cmdNewRelation_Click);
            menuNewItemColumn = CreateMenuItem(55, cmdNewColumn_Click);
            menuNewItemParameter = CreateMenuItem(56, cmdNewParameter_Click);
            menuNewItemTotal = CreateMenuItem(65, cmdNewTotal_Click);

            // add items to TB menu
            cmdAdd.AddDropDownItems(new IToolbarItem[] {
          menuNew, menuLoad, menuMerge, menuSave, 
          menuChoose, menuSortDataSources, menuSaveToCloud, menuFromCloud,
          menuNewItemData, menuNewItemRelation, menuNewItemColumn, menuNewItemParameter, menuNewItemTotal
        });

            // menu
            menu = new ContextMenuBase(designer);
            menuSortDataSourcesContext = CreateMenuItem(this.Designer.cmdSortDataSources.Invoke);
            menuSaveToCloudContext = CreateMenuItem(206, cmdSaveToCloud_Click);
            menuNewDataContext = CreateMenuItem(137, this.Designer.cmdAddData.Invoke);
            menuNewColumnContext = CreateMenuItem(55, cmdNewColumn_Click);
            menuNewParameterContext = CreateMenuItem(56, cmdNewParameter_Click);
            menuNewTotalContext = CreateMenuItem(65, cmdNewTotal_Click);
            menuRename = CreateMenuItem(cmdRename_Click);
            menuEditItem = CreateMenuItem(68, cmdEdit_Click);
            miCopyConnection = CreateMenuItem(6, cmdCopyConnections_Click);
            menuDeleteItem = CreateMenuItem(51, cmdDelete_Click);
            menuAliasItem = CreateMenuItem(cmdAlias_Click);
            menuShowData = CreateMenuItem(54, cmdInitAndShowRows_Click);
            menuShowJsonData = CreateMenuItem(54, cmdInitAndShowJsonRows_Click);
            menuSortColumns = CreateMenuItem(cmdSortColumns_Click);
            // The context menu is filled only in menu_Opening, so no items are added to it here.
            menu.Opening += menu_Opening;

            // DataDictionary Tree View
            tree.AllowDrop = true;
            tree.AfterSelect += tree_AfterSelect;
            tree.NodeMouseClick += tree_NodeMouseClick;
            tree.BeforeLabelEdit += tree_BeforeLabelEdit;
            tree.AfterLabelEdit += tree_AfterLabelEdit;
            tree.KeyDown += tree_KeyDown;
            tree.DoubleClick += cmdEdit_Click;
            tree.ItemDrag += tree_ItemDrag;
            tree.DragOver += tree_DragOver;
            tree.DragDrop += tree_DragDrop;
            tree.DragLeave += tree_DragLeave;

            dragPanel = new Panel();
            dragPanel.Visible = false;

            splitter1 = new Splitter();
            splitter1.Dock = DockStyle.Bottom;
            splitter1.Visible = false;

            helpPanel = new DescriptionPanel();
            helpPanel.Dock = DockStyle.Bottom;
            helpPanel.Height = 70;
            helpPanel.Visible = false;

            // dragPanel is moved to child index 0 so it is drawn above the tree.
            Controls.AddRange(new Control[] { dragPanel, splitter1, helpPanel });
            Controls.SetChildIndex(dragPanel, 0);

            // Must be created before Localize, because Localize calls UpdateTree, which clears and
            // fills this list.
            expandedNodes = new List<string>();

            // Localize rebuilds the tree while report is still null, so the tree starts empty
            // until UpdateContent runs.
            Localize();
            UpdateDpiDependencies();
        }


        #endregion Public Constructors

        #region Public Classes

        /// <summary>
        /// Represents a dataobject dragged from this tool window.
        /// </summary>
        public class DraggedItem
        {
            #region Public Fields

            /// <summary>
            /// Dragged object.
            /// </summary>
            public object obj;

            /// <summary>
            /// Text of the object.
            /// </summary>
            public string text;

            #endregion Public Fields

            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="DraggedItem"/> class.
            /// </summary>
            /// <param name="obj">Dragged object.</param>
            /// <param name="text">Text of the object.</param>
            internal DraggedItem(object obj, string text)
            {
                // obj is the node's Tag, the dictionary object or MethodInfo, and text is the
                // expression built in tree_ItemDrag.
                this.obj = obj;
                this.text = text;
            }

            #endregion Constructors
        }

        /// <summary>
        /// Represents a collection of <see cref="DraggedItem"/> objects.
        /// </summary>
        public class DraggedItemCollection : List<DraggedItem>
        {
            /// <summary>
            /// The internal constructor keeps instances from being created outside this assembly.
            /// The window keeps the only one, in draggedItems.
            /// </summary>
            internal DraggedItemCollection()
            {
            }
        }

        #endregion Public Classes

        /// <summary>
        /// Drop targets read the dragged items through these helpers. They ignore the event
        /// arguments and return the shared static list, or null when it is empty.
        /// </summary>
        internal static class DragDataHelper
        {
            public static DraggedItemCollection GetDragItems(DragEventArgs e)
            {
                DraggedItemCollection items = draggedItems;
                if (items == null || items.Count == 0)
                    return null;
                return items;
            }

            public static DraggedItem GetLastDragItem(DragEventArgs e)
            {
                DraggedItemCollection items = draggedItems;
                if (items == null || items.Count == 0)
                    return null;
                // Returns the item added last, which comes from the last node in the tree's
                // selection order.
                return items[items.Count - 1];
            }
        }
    }
}
