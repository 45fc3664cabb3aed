using System;
using FastReport.AdvMatrix;

namespace AdvMatrixDescriptors
{
    /// <summary>
    /// Walks header descriptors the way the result table lays their headers out.
    /// </summary>
    internal static class DescriptorTraversal
    {
        /// <summary>
        /// Column headers: each descriptor at its first column (index) and its level (depth).
        /// </summary>
        public static int BuildIndex(HeaderDescriptor root, int fromIndex, int depth, Action<HeaderDescriptor, int, int, bool> action)
        {
            foreach (HeaderDescriptor d in root.Items)
            {
                action(d, fromIndex, depth, true);
                if (d.Items.Count > 0)
                    fromIndex = d.Stepped ? BuildIndex(d, fromIndex + 1, depth, action) : BuildIndex(d, fromIndex, depth + 1, action);
                fromIndex++;
            }
            return fromIndex - 1;
        }

        /// <summary>
        /// Row headers: each descriptor at its level (column) and its first row (depth).
        /// </summary>
        public static int BuildDepth(HeaderDescriptor root, int fromIndex, int depth, Action<HeaderDescriptor, int, int, bool> action)
        {
            foreach (HeaderDescriptor d in root.Items)
            {
                action(d, fromIndex, depth, false);
                if (d.Items.Count > 0)
                    depth = d.Stepped ? BuildDepth(d, fromIndex, depth + 1, action) : BuildDepth(d, fromIndex + 1, depth, action);
                depth++;
            }
            return depth - 1;
        }
    }
}
