/*
 * Holds one header axis of an advanced matrix as a tree of HeaderDescriptor templates plus a tree
 * of HeaderNode data built from it. PrepareExpressions readies each descriptor and gathers the
 * expressions they use. Reset empties the node tree and index counter, and BuildCellList then
 * walks the descriptors for the current report row, evaluating filters and visibility, adding
 * nodes, numbering them and recording sort values. Size reports how many levels the descriptors
 * span, and serialization writes only the root's children under the header's name.
 */
namespace FastReport.AdvMatrix {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using FastReport;
    using FastReport.Utils;
    using AdvMatrixHeaders;
    
    
    public class MatrixHeader : IFRSerializable {
        
        private AdvMatrixObject matrix;
        
        private string name;
        
        /// <summary>
        /// Last index handed out; zero after Reset, so a node whose Index is 0 has not been
        /// numbered yet.
        /// </summary>
        private int indexCounter;
        
        private HeaderDescriptor descriptor;
        
        private HeaderNode data;
        
        public HeaderDescriptor Descriptor {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return descriptor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                descriptor = value;
            }
        }
        
        public int Size {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return GetSpan(Descriptor);
            }
        }
        
        internal HeaderNode Data {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return data;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set {
                data = value;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal int NextIndex() {
            indexCounter++;
            return indexCounter;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillCellList(HeaderDescriptor parent, HeaderNode parentNode, List<HeaderNode> cells) {
            // Depth-first, parent before children; a child whose Filter evaluates false is skipped
            // together with its whole subtree, so none of its descendants reach cells.
            foreach (HeaderDescriptor child in parent.Items) {
                if ((string.IsNullOrEmpty(child.Filter) == false)) {
                    if (((dynamic)matrix.Report.Calc(child.Filter) == false)) {
                        continue;
                    }
                }
                if ((string.IsNullOrEmpty(child.VisibleExpression) == false)) {
                    // Visibility is recomputed for the current row but does not exclude the node
                    // from cells.
                    child.Visible = (dynamic)matrix.Report.Calc(child.VisibleExpression);
                }
                HeaderNode node = parentNode.GetOrAddChild(child);
                cells.Add(node);
                if ((matrix.DataSource != null)) {
                    node.SetLevel(matrix.DataSource.CurrentRowNo);
                }
                // Nodes that already carry an index keep it; only new ones get the next number.
                if ((node.Index == 0)) {
                    node.Index = NextIndex();
                }
                if ((child.GetRowSortSource() != null)) {
                    // Runs after the index is set, because the sort value is stored under
                    // node.Index.
                    child.GetRowSortSource().AddValue(node.Index, 0, matrix.Report.Calc(child.GetRowSortSource().Expression));
                }
                FillCellList(child, node, cells);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetSpan(HeaderDescriptor parent) {
            // A descriptor with no items returns -1 + 1 = 0, and each non-stepped level above adds
            // 1. Example: root → A → B gives B=0, A=1, root=2; if A is Stepped, A=0 and root=1, so
            // a stepped level shares a row with its children.
            int maxSpan = -1;
            foreach (HeaderDescriptor child in parent.Items) {
                int span = GetSpan(child);
                if ((span > maxSpan)) {
                    maxSpan = span;
                }
            }
            return (maxSpan + ((parent.Stepped && (parent.Items.Count > 0)) ? 0 : 1));
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectExpressions(HeaderDescriptor parent, List<string> expressions) {
            // Expressions are appended in tree order and duplicates are kept; DisplayText
            // contributes each bracketed part found between "[" and "]".
            foreach (HeaderDescriptor child in parent.Items) {
                if ((string.IsNullOrEmpty(child.Expression) == false)) {
                    expressions.Add(child.Expression);
                }
                if ((string.IsNullOrEmpty(child.DisplayText) == false)) {
                    expressions.AddRange(FastReport.Code.CodeUtils.GetExpressions(child.DisplayText, "[", "]"));
                }
                if ((string.IsNullOrEmpty(child.Filter) == false)) {
                    expressions.Add(child.Filter);
                }
                if ((string.IsNullOrEmpty(child.VisibleExpression) == false)) {
                    expressions.Add(child.VisibleExpression);
                }
                if ((child.GetRowSortSource() != null)) {
                    expressions.Add(child.GetRowSortSource().Expression);
                }
                CollectExpressions(child, expressions);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareDescriptors(HeaderDescriptor parent) {
            // The root is included as well as every descendant.
            parent.InitSortByTotalFunc();
            foreach (HeaderDescriptor child in parent.Items) {
                PrepareDescriptors(child);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PrepareExpressions(List<string> expressions) {
            // Descriptors are prepared before their expressions are collected.
            PrepareDescriptors(Descriptor);
            CollectExpressions(Descriptor, expressions);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Reset() {
            indexCounter = 0;
            // Only the children are cleared; the root node stays and is reused by the next
            // BuildCellList.
            this.Data.ClearChildren();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<HeaderNode> BuildCellList() {
            List<HeaderNode> result = new List<HeaderNode>();
            // The root node itself is never added to the result, only nodes for descriptor
            // children.
            FillCellList(Descriptor, Data, result);
            return result;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Serialize(FRWriter writer) {
            writer.ItemName = name;
            // The root descriptor is not written, only its items; Deserialize reads them back into
            // the existing root.
            foreach (HeaderDescriptor child in Descriptor.Items) {
                writer.Write(child);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deserialize(FRReader reader) {
            reader.Read(Descriptor);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CopyFrom(MatrixHeader source) {
            // Only the descriptor is taken from source; this header's nodes and counter are left
            // unchanged.
            Descriptor = source.Descriptor;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MatrixHeader(AdvMatrixObject matrix, string name) {
            this.matrix = matrix;
            this.name = name;
            Descriptor = new HeaderDescriptor();
            Data = new HeaderNode(null, null);
        }
    }
}
