using System.Collections.Generic;
using FastReport.Export;
using FastReport.Table;

namespace FastReport
{
    public abstract partial class Base
    {
        /// <summary>
        /// Returns the objects inside this one that the export writes: visible and exportable, in z-order.
        /// A table's cells are not among them: the table writes them.
        /// </summary>
        public IEnumerable<Base> ForEachAllConvectedObjects(ExportBase export)
        {
            foreach (Base obj in AllObjects)
            {
                if (obj is TableCell)
                    continue;
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || (c.Visible && c.Exportable))
                    yield return obj;
            }
        }
    }
}
