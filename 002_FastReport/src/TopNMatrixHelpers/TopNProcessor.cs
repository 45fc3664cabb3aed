/*
 * Applies top-N grouping to an advanced matrix's column and row header trees. ApplyTopNToMatrix
 * builds a callback and hands it to ApplyTopNForHeader, which walks each header tree recursively.
 * For every group with a TopN count that holds more nodes than that count, the callback finds or
 * creates sibling Total, Others and Others-total groups. It keeps the first N nodes (sorted, if a
 * sort source exists), moves the rest under Others, and merges their aggregate cells into the two
 * total nodes. The callback returns a child position so the walk skips the groups it just
 * inserted.
 */
using FastReport.AdvMatrix;
using FastReport.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using AdvMatrixHeaders;
using AggregateModel;
using MatrixSorting;

#pragma warning disable 1591
namespace TopNMatrixHelpers
{
    /// <summary>
    /// Only ApplyTopNToMatrix is public; every other member is a step it calls.
    /// </summary>
    internal static class TopNProcessor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ApplyTopNForHeader(HeaderNode header, bool isColumn, Func<HeaderCellList, bool, int> addToolsMethod)
        {
            // apply all top n headers
            for (int i = 0; i < header.Children().Count; i++)
            {
                // skip normal headers
                HeaderCellList topNGroup = header.Children()[i];
                // Groups whose descriptor has a TopN count of zero are left as they are, but their
                // children are still visited below.
                if (topNGroup.Descriptor.TopN.Count > 0)
                {
                    // The callback returns the position just after the groups it inserted;
                    // subtracting one offsets the loop's i++. For example, with topNGroup at
                    // position 2, three new groups go to 3, 4 and 5, the callback returns 6, and
                    // the loop continues at 6.
                    if (topNGroup.Count > topNGroup.Descriptor.TopN.Count)
                        // if the number of headers is greater than the specified one, then add auxiliary headers
                        // and correct styles
                        i = addToolsMethod(topNGroup, isColumn) - 1;
                }
                // By this point a processed group holds only its top N nodes, so recursion reaches
                // only those nodes and not the ones moved to Others.
                foreach (HeaderNode item in topNGroup)
                    // apply topN for child headers also
                    ApplyTopNForHeader(item, isColumn, addToolsMethod);
            }
        }

        // Find first header descriptor with specified value starting from specified hierarchy level.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HeaderCellList FindHeader(HeaderNode owner, string name)
        {
            // A null owner also ends the search when FindGlobalHeader passes the parent of a root
            // node.
            if (owner == null || String.IsNullOrEmpty(name))
                return null;

            // The search is depth-first: it checks each group's own name before descending into
            // that group's nodes, and returns the first match.
            foreach (HeaderCellList header in owner.Children())
            {
                // try to find header in this hierarchy level
                if (header.Descriptor.Name == name)
                    return header;

                //search header among children
                foreach (HeaderNode child in header)
                {
                    HeaderCellList childHeader = FindHeader(child, name);
                    if (childHeader != null)
                        return childHeader;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static HeaderCellList FindGlobalHeader(HeaderNode owner, string name)
        {
            // The search covers the owner's subtree first, then widens to its parent's subtree,
            // which also covers the owner's siblings.
            HeaderCellList header = FindHeader(owner, name);
            if (header == null)
                header = FindHeader(owner.Parent, name);
            return header;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddTopNTotalHeader(AdvMatrixObject matrix, HeaderCellList group, HeaderNode total, bool isColumn)
        {
            if (isColumn)
                AddTopNTotalColumn(matrix, group, total);
            else
                AddTopNTotalRow(matrix, group, total);
        }

        /// <summary>
        /// For each data row, each member column's cells in every aggregate expression are merged
        /// into the total column at that same row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddTopNTotalColumn(AdvMatrixObject matrix, HeaderCellList group, HeaderNode total)
        {
            //add top n values to all data rows
            foreach (HeaderNode row in matrix.Data.Rows.Data.GetCellNodes())
                foreach (HeaderNode column2 in group)
                    foreach (AggregateItem cell in matrix.Data.GetDataProcessor().GetExpressions())
                        cell.MergeCells(column2.Index, row.Index, total.Index, row.Index);
        }

        /// <summary>
        /// This mirrors AddTopNTotalColumn with the axes swapped: member rows are merged into the
        /// total row at each data column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddTopNTotalRow(AdvMatrixObject matrix, HeaderCellList group, HeaderNode total)
        {
            //add top n values to all data columns
            foreach (HeaderNode column in matrix.Data.Columns.Data.GetCellNodes())
                foreach (HeaderNode row2 in group)
                    foreach (AggregateItem cell in matrix.Data.GetDataProcessor().GetExpressions())
                        cell.MergeCells(column.Index, row2.Index, column.Index, total.Index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTopNToMatrix(AdvMatrixObject matrix)
        {
            Func<HeaderCellList, bool, int> addToolsMethod = (HeaderCellList topNGroup, bool isColumn) =>
            {
                HeaderDescriptor groupDescriptor = topNGroup.Descriptor;
                HeaderNode parent = topNGroup.Parent;
                MatrixHeader headerList = isColumn ? matrix.Data.Columns : matrix.Data.Rows;
                // The position right after topNGroup, where the special groups are inserted in
                // order.
                int i = parent.Children().IndexOf(topNGroup) + 1;
                //Find special headers
                HeaderCellList oldTotalGroup = FindGlobalHeader(parent, groupDescriptor.TopN.Total.Name);
                HeaderNode total = oldTotalGroup != null ? oldTotalGroup[0] : null;
                HeaderCellList oldOthersGroup = FindGlobalHeader(parent, groupDescriptor.TopN.Others.Name);
                HeaderCellList othersTotalGroup = FindGlobalHeader(parent, groupDescriptor.TopN.OthersTotal.Name);
                HeaderNode othersTotal = othersTotalGroup != null ? othersTotalGroup[0] : null;
                // If any one of the three special groups is missing, all three are created fresh.
                if (oldTotalGroup == null || oldOthersGroup == null || othersTotalGroup == null)
                {
                    //create Total header
                    oldTotalGroup = new HeaderCellList(parent, groupDescriptor)
                    {
                        Visible = groupDescriptor.TopN.Total.Visible
                    };
                    // NextIndex gives the new total node its own data index, so merged values land
                    // in a separate cell position.
                    total = new HeaderNode(parent, groupDescriptor)
                    {
                        Value = groupDescriptor.TopN.Total.Text,
                        Index = headerList.NextIndex()
                    };
                    oldTotalGroup.Add(total);
                    // Each insert advances i so the next group lands after the previous one,
                    // giving the order Total, Others, Others total.
                    parent.Children().Insert(i, oldTotalGroup);
                    i += 1;
                    //create Others header
                    oldOthersGroup = new HeaderCellList(parent, groupDescriptor)
                    {
                        Visible = groupDescriptor.TopN.Others.Visible
                    };
                    // The Others group gets no node of its own; it is filled below with the nodes
                    // that fall outside the top N.
                    parent.Children().Insert(i, oldOthersGroup);
                    i += 1;
                    //create Others total header
                    othersTotalGroup = new HeaderCellList(parent, groupDescriptor)
                    {
                        Visible = groupDescriptor.TopN.OthersTotal.Visible
                    };
                    othersTotal = new HeaderNode(parent, groupDescriptor)
                    {
                        Value = groupDescriptor.TopN.OthersTotal.Text,
                        Index = headerList.NextIndex()
                    };
                    othersTotalGroup.Add(othersTotal);
                    parent.Children().Insert(i, othersTotalGroup);
                    i += 1;
                }
                else
                {
                    // header already exist, so just set its visibility
                    oldTotalGroup.Visible = groupDescriptor.TopN.Total.Visible;
                    oldOthersGroup.Visible = groupDescriptor.TopN.Others.Visible;
                    othersTotalGroup.Visible = groupDescriptor.TopN.OthersTotal.Visible;
                }
                //Copy headers to lists
                List<HeaderNode> newTopHeaders;
                // Without a sort source, nodes keep their current order, so "top" means simply the
                // first N.
                if (topNGroup.Descriptor.GetRowSortSource() != null)
                {
                    //top n group has a sort order, so take its sorted values
                    newTopHeaders = topNGroup.GetSortedView(false);
                }
                else
                {
                    newTopHeaders = new List<HeaderNode>();
                    newTopHeaders.AddRange(topNGroup);
                }
                // The group is emptied and refilled. For example, with 7 nodes and TopN.Count 3,
                // nodes 0 to 2 stay and nodes 3 to 6 move to Others.
                topNGroup.Clear();
                for (int j = 0; j < groupDescriptor.TopN.Count; j++)
                    topNGroup.Add(newTopHeaders[j]);
                // Clearing Others first means an existing Others group is replaced, not appended
                // to.
                oldOthersGroup.Clear();
                for (int j = groupDescriptor.TopN.Count; j < newTopHeaders.Count; j++)
                    oldOthersGroup.Add(newTopHeaders[j]);

                //Add top n calculations to new added items
                AddTopNTotalHeader(matrix, topNGroup, total, isColumn);
                // Others nodes feed the Others-total node, the same way the kept nodes feed Total.
                AddTopNTotalHeader(matrix, oldOthersGroup, othersTotal, isColumn);
                // When the groups already existed, i was never advanced, so the caller resumes at
                // the sibling right after topNGroup.
                return i;
            };

            // Columns are processed before rows, using the same callback with isColumn set
            // accordingly.
            ApplyTopNForHeader(matrix.Data.Columns.Data, true, addToolsMethod);
            ApplyTopNForHeader(matrix.Data.Rows.Data, false, addToolsMethod);
        }
    }
}
