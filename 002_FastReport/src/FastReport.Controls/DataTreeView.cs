using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Utils;
using TypeIcons;

namespace FastReport.Controls
{
    /// <summary>
    /// A tree of a report's data to pick a column, parameter, total, variable or function from.
    /// </summary>
    public class DataTreeView : TreeView
    {
        /// <summary>Gets or sets a value indicating whether to show the "None" item.</summary>
        public bool ShowNone { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the data sources.</summary>
        public bool ShowDataSources { get; set; } = true;
        /// <summary>Gets or sets a value indicating whether to show the columns.</summary>
        public bool ShowColumns { get; set; } = true;
        /// <summary>Gets or sets a value indicating whether to show the relations.</summary>
        public bool ShowRelations { get; set; } = true;
        /// <summary>Gets or sets a value indicating whether to show the parameters.</summary>
        public bool ShowParameters { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the system variables.</summary>
        public bool ShowVariables { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the totals.</summary>
        public bool ShowTotals { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the functions.</summary>
        public bool ShowFunctions { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the cube sources.</summary>
        public bool ShowCubeSources { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the items the caller adds.</summary>
        public bool ShowCustomItems { get; set; }
        /// <summary>Gets or sets a value indicating whether to show the enabled data sources only.</summary>
        public bool ShowEnabledOnly { get; set; } = true;

        /// <summary>
        /// Gets or sets the data source whose columns alone are shown, or null for all.
        /// </summary>
        public DataSourceBase DataSource { get; set; }

        /// <summary>
        /// Gets or sets the paths of the expanded nodes.
        /// </summary>
        public List<string> ExpandedNodes
        {
            get
            {
                List<string> list = new List<string>();
                SaveExpanded(Nodes, list);
                return list;
            }
            set
            {
                if (value != null)
                    foreach (string path in value)
                        FindNode(Nodes, path.Split(PathSeparator[0]), 0)?.Expand();
            }
        }

        /// <summary>
        /// Gets the kind of the selected item.
        /// </summary>
        public DataTreeSelectedItemType SelectedItemType
        {
            get
            {
                object tag = SelectedNode?.Tag;
                if (tag is DataSourceBase)
                    return DataTreeSelectedItemType.DataSource;
                if (tag is Column)
                    return DataTreeSelectedItemType.DataColumn;
                if (tag is SystemVariable)
                    return DataTreeSelectedItemType.SystemVariable;
                if (tag is Parameter)
                    return DataTreeSelectedItemType.Parameter;
                if (tag is Total)
                    return DataTreeSelectedItemType.Total;
                if (tag is MethodInfo)
                    return DataTreeSelectedItemType.Function;
                return DataTreeSelectedItemType.None;
            }
        }

        /// <summary>
        /// Gets or sets the selected item as text: "Source.Column", a parameter's full name, a total's or variable's name, "Function()".
        /// </summary>
        public string SelectedItem
        {
            get { return SelectedNode == null ? "" : GetItemText(SelectedNode); }
            set { SelectedNode = FindItem(Nodes, value); }
        }

        private void SaveExpanded(TreeNodeCollection nodes, List<string> list)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.IsExpanded)
                    list.Add(node.FullPath);
                SaveExpanded(node.Nodes, list);
            }
        }

        private TreeNode FindNode(TreeNodeCollection nodes, string[] path, int index)
        {
            foreach (TreeNode node in nodes)
                if (node.Text == path[index])
                    return index == path.Length - 1 ? node : FindNode(node.Nodes, path, index + 1);
            return null;
        }

        private TreeNode FindItem(TreeNodeCollection nodes, string item)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null && GetItemText(node) == item)
                    return node;
                TreeNode found = FindItem(node.Nodes, item);
                if (found != null)
                    return found;
            }
            return null;
        }

        private string GetItemText(TreeNode node)
        {
            object tag = node.Tag;
            if (tag is DataSourceBase)
                return (tag as DataSourceBase).GetFullAlias();
            if (tag is Column)
            {
                string path = node.Text;
                for (TreeNode n = node.Parent; n != null; n = n.Parent)
                {
                    if (n.Tag is DataSourceBase)
                        return (n.Tag as DataSourceBase).GetFullAlias() + "." + path;
                    path = n.Text + "." + path;
                }
                return path;
            }
            if (tag is Parameter)
                return (tag as Parameter).FullName;
            if (tag is Total)
                return (tag as Total).Name;
            if (tag is MethodInfo)
                return (tag as MethodInfo).Name + "()";
            return "";
        }

        /// <summary>
        /// Fills the tree with the dictionary's items that the Show* properties ask for.
        /// </summary>
        public void CreateNodes(Dictionary dictionary)
        {
            BeginUpdate();
            Nodes.Clear();
            if (ShowNone)
                Nodes.Add(Res.Get("Misc,None"));
            if (DataSource != null)
            {
                TreeNode root = Nodes.Add(DataSource.Alias);
                root.Tag = DataSource;
                foreach (Column c in DataSource.Columns)
                    root.Nodes.Add(c.Alias).Tag = c;
            }
            else if (ShowDataSources)
                TreeNodeBuilder.AddDataSourceNodes(dictionary, Nodes, ShowRelations, ShowColumns, ShowEnabledOnly, true);
            if (ShowParameters)
                TreeNodeBuilder.AddParameterNodes(dictionary.Parameters, Nodes.Add(Res.Get("Components.DictionaryWindow.Parameters")).Nodes);
            if (ShowVariables)
                TreeNodeBuilder.AddSystemVariableNodes(dictionary.SystemVariables, Nodes.Add(Res.Get("Components.DictionaryWindow.SystemVariables")).Nodes);
            if (ShowTotals)
                TreeNodeBuilder.AddTotalNodes(dictionary.Totals, Nodes.Add(Res.Get("Components.DictionaryWindow.Totals")).Nodes);
            if (ShowFunctions)
                TreeNodeBuilder.AddDataNodes(dictionary.Report, Nodes.Add(Res.Get("Components.DictionaryWindow.Functions")).Nodes);
            if (ShowCubeSources)
                TreeNodeBuilder.AddCubeSourceNodes(dictionary, Nodes, ShowEnabledOnly);
            EndUpdate();
        }
    }
}
