/*
 * Builds and walks a tree of matrix header values. Each node keeps its children in one
 * HeaderCellList per sibling descriptor, and these lists are created on the first GetOrAddChild
 * call. GetOrAddChild evaluates a descriptor's expression and then finds or inserts the child
 * holding that value in the matching list. Enumerating a node yields the children of visible lists
 * in each list's sorted view and stamps their one-based positions as it goes, so leaf and span
 * queries built on it see only visible nodes. CollectCellNodes and GetDataDescriptors walk the raw
 * lists, hidden ones included.
 */
using FastReport.AdvMatrix;
using FastReport.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AdvMatrixHeaders
{
    /// <summary>
    /// For internal use.
    /// </summary>
    internal class HeaderNode : IEnumerable<HeaderNode>
    {
        private HeaderDescriptor descriptor;
        private HeaderNode parent;
        /// <summary>
        /// Holds one list per descriptor that shares the parent with the descriptor passed to the
        /// first GetOrAddChild call. The lists are empty until that call.
        /// </summary>
        private readonly List<MatrixSorting.HeaderCellList> children;
        /// <summary>
        /// Set from the descriptor's evaluated expression. For the root, which has no parent, it is
        /// not part of the Values path.
        /// </summary>
        private object value;
        private int index;
        private int level;
        /// <summary>
        /// Valid only after the parent has been enumerated, because enumeration is what assigns it.
        /// </summary>
        private int position;

        #region Public Properties

        /// <summary>
        /// Gets a descriptor that defines this header.
        /// </summary>
        public HeaderDescriptor Descriptor
        {
            get { return descriptor; }
            private set { descriptor = value; }
        }

        /// <summary>
        /// Gets the parent header object, if any.
        /// </summary>
        public HeaderNode Parent 
        { 
            get
            { 
                return parent; 
            }
            private set
            { 
                parent = value; 
            }
        }

        /// <summary>
        /// Gets the list of columns summaries
        /// </summary>
        public List<MatrixSorting.HeaderCellList> Children()
        {
            return children; 
        }

        /// <summary>
        /// Gets the header value.
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Gets the index of this header among the children.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Index of this header among the parent subheaders. E.g. in region of values.
        /// </summary>
        public int GetLevel()
        {
            return level; 
        }

        /// <summary>
        /// Index of this header among the parent subheaders. E.g. in region of values.
        /// </summary>
        public void SetLevel(int value)
        {
            level = value; 
        }

        /// <summary>
        /// One-based position of this header among its visible siblings.
        /// </summary>
        public int GetPosition() 
        { 
            return position; 
        }

        /// <summary>
        /// One-based position of this header among its visible siblings.
        /// </summary>
        private void SetPosition(int value) 
        { 
            position = value; 
        }

        #endregion Public Properties

        #region Internal Properties

        /// <summary>
        /// Returns null for the root. Otherwise it searches the parent's lists for the one with
        /// this node's descriptor that contains this node.
        /// </summary>
        internal MatrixSorting.HeaderCellList FindOwningNode()
        {
            if (Parent == null)
                return null;

            foreach (MatrixSorting.HeaderCellList s in Parent.Children())
            {
                if (s.Descriptor == Descriptor && s.IndexOf(this) != -1)
                    return s;
            }

            return null;
        }

        /// <summary>
        /// A stepped header occupies a single slot. Any other header spans as many cells as it has
        /// visible leaves beneath it, with a minimum of 1.
        /// </summary>
        internal int GetSpanCount()
        {
            if (Descriptor != null && Descriptor.Stepped)
                return 1;

            var leafs = GetLeaves().Count;
            return leafs > 0 ? leafs : 1;
        }

        internal List<MatrixSorting.HeaderCellList> GetDataDescriptors()
        {
            List<MatrixSorting.HeaderCellList> list = new List<MatrixSorting.HeaderCellList>();
            CollectCellLists(this, list);
            return list;
        }

        /// <summary>
        /// Gets all leaf headers (including stepped headers).
        /// </summary>
        /// <returns>The list with headers.</returns>
        internal List<HeaderNode> GetLeaves()
        {
            List<HeaderNode> list = new List<HeaderNode>();
            CollectLeaves(this, list);
            return list;
        }

        internal List<HeaderNode> GetCellNodes()
        {
            List<HeaderNode> list = new List<HeaderNode>();
            CollectCellNodes(this, list);
            return list;
        }

        /// <summary>
        /// Gets a list of values that form a result header path.
        /// </summary>
        /// <returns>The list with values.</returns>
        internal object[] Values
        {
            // Makes two walks up the parent chain: the first counts the depth, and the second
            // fills the array from the end. A node two levels below the root gives [parent value,
            // own value]; the root gives an empty array.
            get
            {
                int l = 0;
                HeaderNode current = this;
                while (current.Parent != null)
                {
                    l++;
                    current = current.Parent;
                }

                object[] values = new object[l];
                current = this;
                int i = l - 1;
                while (current.Parent != null)
                {
                    values[i] = current.Value;
                    current = current.Parent;
                    i--;
                }
                return values;
            }
        }

        /// <summary>
        /// Enumerates the node, so only children of visible lists are counted, and their positions
        /// are reassigned as a side effect.
        /// </summary>
        internal int CountChildren()
        {
            return this.Count();
        }

        #endregion Internal Properties

        #region Private Methods

        /// <summary>
        /// Depth-first and pre-order: each list is added before the lists of its nodes. Hidden
        /// lists and their nodes are included.
        /// </summary>
        private void CollectCellLists(HeaderNode node, List<MatrixSorting.HeaderCellList> list)
        {
            foreach (MatrixSorting.HeaderCellList s in node.Children())
            {
                list.Add(s);
                foreach (HeaderNode b in s)
                {
                    CollectCellLists(b, list);
                }
            }
        }


        /// <summary>
        /// A node with no visible children is a leaf. A stepped node is also added, and its
        /// children are still visited, so both appear in the result.
        /// </summary>
        private void CollectLeaves(HeaderNode node, List<HeaderNode> list)
        {
            if (node.CountChildren() == 0 ||
                node.Descriptor != null && node.Descriptor.Stepped)
            {
                list.Add(node);
            }

            foreach (HeaderNode b in node)
            {
                CollectLeaves(b, list);
            }
        }

        /// <summary>
        /// Differs from CollectLeaves: a node counts as a leaf only when it has no lists at all.
        /// Traversal follows the raw lists in stored order, not the sorted visible view.
        /// </summary>
        private void CollectCellNodes(HeaderNode node, List<HeaderNode> list)
        {
            if (node.Children().Count == 0 ||
                 node.Descriptor != null && node.Descriptor.Stepped)
            {
                list.Add(node);
            }

            foreach (MatrixSorting.HeaderCellList summaryRow in node.Children())
            {
                foreach (HeaderNode b in summaryRow)
                {
                    CollectCellNodes(b, list);
                }
            }
        }

        /// <summary>
        /// On the first call, one list is created for every descriptor in header.Parent.Items, so
        /// header.Parent must not be null then. Later calls only look up an existing list and
        /// return null if none matches the descriptor.
        /// </summary>
        private MatrixSorting.HeaderCellList GetCellList(HeaderDescriptor header)
        {
            // init all rows
            if (Children().Count == 0)
            {
                foreach (HeaderDescriptor d in header.Parent.Items)
                {
                    Children().Add(new MatrixSorting.HeaderCellList(this, d));
                }
            }

            foreach (MatrixSorting.HeaderCellList s in Children())
            {
                if (s.Descriptor == header)
                    return s;
            }

            return null;
        }
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Gets the child header for specified descriptor and value.
        /// </summary>
        /// <param name="header">Header descriptor.</param>
        /// <returns>The child header object.</returns>
        public HeaderNode GetOrAddChild(HeaderDescriptor header)
        {
            MatrixSorting.HeaderCellList row = GetCellList(header);
            object value = header.EvaluateExpression();
            // A negative result is the bitwise complement of the insertion point. For example, -3
            // gives ~(-3) = 2, so the new node is inserted at index 2 and the list stays in value
            // order.
            int index = row.IndexOfValue(value);

            if (index >= 0)
                return row[index];

            HeaderNode result = new HeaderNode(this, header);
            result.Value = value;
            row.Insert(~index, result);
            return result;
        }

        /// <summary>
        /// Clears all rows.
        /// </summary>
        public void ClearChildren()
        {
            // Drops the lists themselves, so the next GetOrAddChild rebuilds them from the
            // descriptor's siblings.
            Children().Clear();
        }

        public IEnumerator<HeaderNode> GetEnumerator()
        {
            // Lists are walked in creation order, and each visible list restarts positions at 1.
            // Hidden lists contribute no nodes.
            foreach (var summaryRow in Children())
            {
                // generate rows list
                if (summaryRow.Visible)
                {
                    var rows = summaryRow.GetSortedView(true);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        var r = rows[i];
                        // Positions are stamped during the walk, so a partial enumeration leaves
                        // later nodes with stale positions.
                        r.SetPosition(i + 1);
                        yield return r;
                    }
                }
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// A null parent makes this node a root. The children lists stay empty until the first
        /// GetOrAddChild call.
        /// </summary>
        public HeaderNode(HeaderNode parent, HeaderDescriptor descriptor)
        {
            Parent = parent;
            Descriptor = descriptor;
            children = new List<MatrixSorting.HeaderCellList>();
        }

        #endregion Public Methods
    }
}
