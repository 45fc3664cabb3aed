// Stands in for Report.Refresh of the interactive preview, which the report engine doesn't have.
using FastReport.Table;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Rebuilds the prepared matrices after an interactive sort or collapse.
    /// </summary>
    public static class ReportEngineExtensions
    {
        /// <summary>
        /// Builds the result tables of the report's matrix objects again from their data and puts
        /// them in place of the ones on the prepared pages.
        /// </summary>
        public static void Refresh(this Report report)
        {
            foreach (Base obj in report.AllObjects)
            {
                AdvMatrixObject matrix = obj as AdvMatrixObject;
                // Objects that are not matrices, and matrices with no result table yet, are
                // skipped.
                if (matrix == null || matrix.ResultTable == null)
                    continue;
                // The old table and its parent are read before GetData, so the rebuilt table can
                // take over its name, position and place.
                TableResult old = matrix.ResultTable;
                Base parent = old.Parent;
                matrix.GetData();
                matrix.ResultTable.Name = old.Name;
                matrix.ResultTable.Left = old.Left;
                matrix.ResultTable.Top = old.Top;
                if (parent != null)
                {
                    // The old table is detached before the new one is attached, so the parent
                    // never holds both.
                    old.Parent = null;
                    matrix.ResultTable.Parent = parent;
                }
            }
        }
    }
}
