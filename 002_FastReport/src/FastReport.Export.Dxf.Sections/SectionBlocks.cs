using System.Text;

namespace FastReport.Export.Dxf.Sections
{
    /// <summary>
    /// The BLOCKS section (the export defines no blocks).
    /// </summary>
    public class SectionBlocks
    {
        /// <summary>
        /// Clears the section.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Appends the section.
        /// </summary>
        public void AppendTo(StringBuilder sb)
        {
            DxfWriter.Pair(sb, 0, "SECTION");
            DxfWriter.Pair(sb, 2, "BLOCKS");
            sb.Append("0\nENDSEC");
        }
    }
}
