using System.Collections.Generic;
using FastReport.Export;

namespace FastReport
{
    public abstract partial class Base
    {
        /// <summary>
        /// Returns the objects inside this one that the export writes: visible and exportable, in z-order.
        /// </summary>
        public IEnumerable<Base> ForEachAllConvectedObjects(ExportBase export)
        {
            foreach (Base obj in AllObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || (c.Visible && c.Exportable))
                    yield return obj;
            }
        }
    }
}
