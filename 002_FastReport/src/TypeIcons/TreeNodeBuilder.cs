using System;
using System.Reflection;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using FastReport.Utils;

namespace TypeIcons
{
    /// <summary>
    /// Fills tree views with the data of a report's dictionary.
    /// </summary>
    internal static class TreeNodeBuilder
    {
        private static TreeNode AddNode(TreeNodeCollection nodes, string text, object tag, int imageIndex)
        {
            TreeNode node = nodes.Add(text);
            node.Tag = tag;
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;
            return node;
        }

        /// <summary>
        /// Returns the icon index for a data type.
        /// </summary>
        public static int GetTypeImageIndex(Type type)
        {
            if (type == typeof(string) || type == typeof(char))
                return 223;
            if (type == typeof(bool))
                return 224;
            if (type == typeof(DateTime) || type == typeof(TimeSpan))
                return 225;
            if (type != null && (type.IsPrimitive || type == typeof(decimal)))
                return 226;
            return 227;
        }

        private static void AddColumnNodes(Column column, TreeNodeCollection nodes, bool showColumns, bool enabledOnly)
        {
            foreach (Column c in column.Columns)
            {
                if (enabledOnly && !c.Enabled)
                    continue;
                if (c is DataSourceBase)
                    AddColumnNodes(c, AddNode(nodes, c.Alias, c, 222).Nodes, showColumns, enabledOnly);
                else if (showColumns)
                    AddColumnNodes(c, AddNode(nodes, c.Alias, c, GetTypeImageIndex(c.DataType)).Nodes, showColumns, enabledOnly);
            }
        }

        private static void AddDataSourceNode(Dictionary dictionary, DataSourceBase source, TreeNodeCollection nodes,
            bool showRelations, bool showColumns, bool enabledOnly)
        {
            if (enabledOnly && !source.Enabled)
                return;
            TreeNode node = AddNode(nodes, source.Alias, source, 222);
            if (showRelations)
            {
                foreach (Relation relation in dictionary.Relations)
                {
                    if (relation.ChildDataSource == source && relation.ParentDataSource != null)
                    {
                        TreeNode relationNode = AddNode(node.Nodes, relation.ParentDataSource.Alias, relation, 58);
                        AddColumnNodes(relation.ParentDataSource, relationNode.Nodes, showColumns, enabledOnly);
                    }
                }
            }
            AddColumnNodes(source, node.Nodes, showColumns, enabledOnly);
        }

        /// <summary>
        /// Adds the connections and data sources, with their relations and columns.
        /// </summary>
        public static void AddDataSourceNodes(Dictionary dictionary, TreeNodeCollection nodes,
            bool showRelations, bool showColumns, bool enabledOnly, bool showConnections)
        {
            foreach (DataConnectionBase connection in dictionary.Connections)
            {
                TreeNodeCollection target = showConnections ? AddNode(nodes, connection.Alias, connection, 53).Nodes : nodes;
                foreach (DataSourceBase source in connection.Tables)
                    AddDataSourceNode(dictionary, source, target, showRelations, showColumns, enabledOnly);
            }
            foreach (DataSourceBase source in dictionary.DataSources)
                AddDataSourceNode(dictionary, source, nodes, showRelations, showColumns, enabledOnly);
        }

        /// <summary>
        /// Adds the system variables.
        /// </summary>
        public static void AddSystemVariableNodes(SystemVariables variables, TreeNodeCollection nodes)
        {
            foreach (Parameter variable in variables)
                AddNode(nodes, variable.Name, variable, 60);
        }

        /// <summary>
        /// Adds the totals.
        /// </summary>
        public static void AddTotalNodes(TotalCollection totals, TreeNodeCollection nodes)
        {
            foreach (Total total in totals)
                AddNode(nodes, total.Name, total, 132);
        }

        /// <summary>
        /// Adds the parameters with their nested parameters.
        /// </summary>
        public static void AddParameterNodes(ParameterCollection parameters, TreeNodeCollection nodes)
        {
            foreach (Parameter parameter in parameters)
                AddParameterNodes(parameter.Parameters, AddNode(nodes, parameter.Name, parameter, 234).Nodes);
        }

        /// <summary>
        /// Adds the report functions.
        /// </summary>
        public static void AddDataNodes(Report report, TreeNodeCollection nodes)
        {
            foreach (MethodInfo method in RegisteredObjects.Functions)
                AddNode(nodes, method.Name, method, 52);
        }

        /// <summary>
        /// Adds the cube sources.
        /// </summary>
        public static void AddCubeSourceNodes(Dictionary dictionary, TreeNodeCollection nodes, bool enabledOnly)
        {
            foreach (CubeSourceBase source in dictionary.CubeSources)
            {
                if (!enabledOnly || source.Enabled)
                    AddNode(nodes, source.Alias, source, 248);
            }
        }
    }
}
