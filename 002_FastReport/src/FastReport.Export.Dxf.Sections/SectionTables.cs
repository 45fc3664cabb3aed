using System.Collections.Generic;
using System.Text;
using FastReport.Export.Dxf.Sections.Tables;

namespace FastReport.Export.Dxf.Sections
{
    /// <summary>
    /// The TABLES section: the line types and the other tables (layers).
    /// </summary>
    public class SectionTables
    {
        /// <summary>Gets the line types.</summary>
        public TableLtype Ltype { get; private set; } = new TableLtype();

        /// <summary>Gets the other tables.</summary>
        public List<DxfTable> Tables { get; private set; } = new List<DxfTable>();

        /// <summary>
        /// Removes the added line types.
        /// </summary>
        public void Clear()
        {
            Ltype.Clear();
        }

        /// <summary>
        /// Appends the section.
        /// </summary>
        public void AppendTo(StringBuilder sb)
        {
            DxfWriter.Pair(sb, 0, "SECTION");
            DxfWriter.Pair(sb, 2, "TABLES");
            Ltype.AppendTo(sb);
            foreach (DxfTable table in Tables)
                table.AppendTo(sb);
            sb.Append("0\nENDSEC");
        }
    }
}
