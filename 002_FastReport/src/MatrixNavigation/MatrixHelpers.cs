/*
 * Provides navigation over a tree of matrix header nodes, where each node holds levels
 * (HeaderCellList) of child nodes. First, last, previous and next lookups work on a level's sorted
 * view, chosen by the flag b. Nodes whose Value is null are resolved through their parent: the
 * parent is moved first, then the child level with the same descriptor is taken. When the flag c
 * is set, or the parent has no such neighbour, the first level with an expression under the parent
 * is used instead. Further helpers find nodes by value or index, locate the level that owns a
 * node, and toggle the visibility of levels controlled by a collapse button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using FastReport.AdvMatrix;
using MatrixSorting;
using AdvMatrixHeaders;
using AggregateMatrix;
using MatrixTableCells;

namespace MatrixNavigation
{
    /// <summary>
    /// Every navigation method returns null for a node without a parent, so the root itself is
    /// never a navigation result.
    /// </summary>
    static class MatrixHelpers
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderNode FindFirstCell(this HeaderNode a, bool b, bool c)
        {
            if (a.Parent == null)
                return null;

            // A null Value marks a node that is not an entry of a sorted level; its position comes
            // from its parent instead.
            if (a.Value == null)
            {
                // The call recurses up the tree, moving the nearest ancestor first, so nested
                // null-valued nodes are resolved from the top down.
                HeaderNode theFirst = a.Parent.FindFirstCell(b, c);
                // Falls back to the parent's own levels when the flag is set or the parent has no
                // first cell, and returns the first entry of the first level that has an
                // expression.
                if (theFirst == null || c)
                // find items starting from the first
                {
                    foreach (HeaderCellList level in a.Parent.Children())
                    {
                        if (level.Descriptor.HasExpression())
                            return level.GetSortedView(b).FirstOrDefault();
                    }
                }
                else
                {
                    // Picks the first node of the level under the moved parent that shares this
                    // node's descriptor, keeping the same kind of node under a different parent.
                    foreach (HeaderCellList level in theFirst.Children())
                    {
                        if (level.Descriptor == a.Descriptor)
                            return level[0];
                    }
                }

                return null;
            }
            else
                return a.FindOwningNode().GetSortedView(b).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderNode FindLastCell(this HeaderNode a, bool b, bool c)
        {
            if (a.Parent == null)
                return null;

            if (a.Value == null)
            {
                HeaderNode theLast = a.Parent.FindLastCell(b, c);
                // Mirrors FindFirstCell, but takes the last entry of the sorted view.
                if (theLast == null || c)
                // find items starting from the last
                {
                    foreach (HeaderCellList level in a.Parent.Children())
                    {
                        if (level.Descriptor.HasExpression())
                            return level.GetSortedView(b).LastOrDefault();
                    }
                }
                else
                {
                    foreach (HeaderCellList level in theLast.Children())
                    {
                        if (level.Descriptor == a.Descriptor)
                            return level[0];
                    }
                }

                return null;
            }
            else
                return a.FindOwningNode().GetSortedView(b).LastOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderNode FindPreviousCell(this HeaderNode a, bool b, bool c)
        {
            if (a.Parent == null)
                return null;

            if (a.Value == null)
            {
                // The parent is moved back a step before the matching child level is looked up
                // under it.
                HeaderNode parent = a.Parent.FindPreviousCell(b, c);
                if (parent == null || c)
                {
                    foreach (HeaderCellList level in a.Parent.Children())
                    {
                        if (level.Descriptor.HasExpression())
                        {
                            List<HeaderNode> items = level.GetSortedView(b);
                            // In this fallback the second-to-last entry is returned. For example,
                            // with 4 entries it returns index 2; with one entry or none it returns
                            // null.
                            if (items.Count > 1)
                                return items[items.Count - 2];
                            else
                                return null;
                        }
                    }
                }
                else
                {
                    foreach (HeaderCellList level in parent.Children())
                    {
                        if (level.Descriptor == a.Descriptor)
                            return level[0];
                    }
                }

                return null;
            }
            else
            {
                List<HeaderNode> items = a.FindOwningNode().GetSortedView(b);
                // The node's place is found by reference in the sorted view; a node missing from
                // the view, or one already first, gives null. For example, a node at index 3
                // returns index 2.
                int i = items.IndexOf(a);
                if (i != -1)
                {
                    if (i == 0)
                        return null;
                    else
                        return items[i - 1];
                }
                else
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderNode FindNextCell(this HeaderNode a, bool b, bool c)
        {
            if (a.Parent == null)
                return null;

            if (a.Value == null)
            {
                HeaderNode parent = a.Parent.FindNextCell(b, c);
                if (parent == null || c)
                // find items starting from the first
                {
                    foreach (HeaderCellList level in a.Parent.Children())
                    {
                        if (level.Descriptor.HasExpression())
                        {
                            List<HeaderNode> items = level.GetSortedView(b);
                            // In this fallback the entry at index 1 is returned, and null when the
                            // level holds fewer than two entries.
                            if (items.Count > 1)
                                return items[1];
                            else
                                return null;
                        }
                    }
                }
                else
                {
                    foreach (HeaderCellList level in parent.Children())
                    {
                        if (level.Descriptor == a.Descriptor)
                            return level[0];
                    }
                }

                return null;
            }
            else
            {
                List<HeaderNode> items = a.FindOwningNode().GetSortedView(b);
                int i = items.IndexOf(a);
                if (i != -1)
                {
                    // A node in the last position has no next entry and gives null rather than
                    // wrapping around.
                    if (i == items.Count - 1)
                        return null;
                    else
                        return items[i + 1];
                }
                else
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderNode FindCellByValue(this HeaderNode a, object b)
        {
            if (a.Parent == null)
                return null;

            if (a.Value == null)
            {
                foreach (HeaderCellList level in a.Parent.Children())
                {
                    if (level.Descriptor.HasExpression())
                    {
                        // Searches through the first node of each expression level. That node's
                        // own level is scanned in the other branch, and the first hit across
                        // levels wins.
                        HeaderNode item = level[0].FindCellByValue(b);
                        if (item != null)
                            return item;
                    }
                }
            }
            else
            {
                foreach (HeaderNode item in a.FindOwningNode())
                {
                    // Matching uses the node value's Equals, so boxed types must match. For
                    // example, an int 1 does not equal a long 1.
                    if (item.Value.Equals(b))
                        return item;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderCellList FindOwningLine(this HeaderNode a)
        {
            // Climbs past null-valued nodes to the first ancestor (or the node itself) that has a
            // value, whose owning level is the answer.
            HeaderNode item = a;
            while (item != null && item.Value == null)
                item = item.Parent;

            if (item != null)
                return item.FindOwningNode();

            // When no ancestor has a value, each ancestor from the parent upward is searched for
            // its first level with an expression.
            item = a.Parent;
            while (item != null)
            {
                foreach (HeaderCellList level in item.Children())
                {
                    if (level.Descriptor.HasExpression())
                        return level;
                }
                item = item.Parent;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static HeaderNode FindByIndex(this HeaderNode a, int b)
        {
            // Does a depth-first, pre-order search, checking the node itself before its levels in
            // order, and returns the first node whose Index matches.
            if (a.Index == b)
                return a;

            foreach (HeaderCellList level in a.Children())
            {
                foreach (HeaderNode item in level)
                {
                    HeaderNode i = item.FindByIndex(b);
                    if (i != null)
                        return i;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ToggleCollapse(this HeaderNode a, int b, bool c, bool d)
        {
            HeaderNode item = a.FindByIndex(b);
            if (item == null)
                return;
            // Nothing happens when the index is not found under a or the node's table cell has no
            // collapse button.
            MatrixCollapseButton btn = item.Descriptor.GetTableCell().GetCollapseButton();
            if (btn == null)
                return;
            // Visits every node in every level under root and sets the button's target levels for
            // each one; with skip set, the toggled node itself is left alone.
            Action<HeaderNode, bool, bool> action = delegate(HeaderNode root, bool visible, bool skip)
            {
                if (root == null) 
                    return;
                foreach (HeaderCellList level in root.Children())
                {
                    foreach (HeaderNode o in level)
                    {
                        if (skip && o == item)
                            continue;
                        foreach (HeaderCellList obj in btn.GetTargetLevels(o))
                        {
                            obj.Visible = visible;
                        }
                    }
                }
            };
            // c collapses the target levels of every node under the parent, d expands them all,
            // and otherwise only the found node is toggled.
            if (c)
                action(item.Parent, false, false);
            else if (d)
                action(item.Parent, true, false);
            else
            {
                // An exclusive button first hides the targets of every other node under the
                // parent, so at most this node's levels can remain open.
                if (btn.Exclusive)
                    action(item.Parent, false, true);
                // Each target level flips on its own, so levels that were in different states stay
                // out of step after the toggle.
                foreach (HeaderCellList obj in btn.GetTargetLevels(item))
                {
                    obj.Visible = !obj.Visible;
                }
            }
        }
    }
}
