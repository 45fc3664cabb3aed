using System.Text;

namespace FastReport.Export.Dxf.Sections
{
    /// <summary>
    /// The HEADER section: the drawing's version.
    /// </summary>
    public class SectionHeader
    {
        /// <summary>
        /// Clears the section (it holds only fixed variables).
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
            DxfWriter.Pair(sb, 2, "HEADER");
            DxfWriter.Pair(sb, 9, "$ACADVER");
            DxfWriter.Pair(sb, 1, "AC1009");
            DxfWriter.Pair(sb, 9, "$INSUNITS");
            DxfWriter.Pair(sb, 70, "4");
            sb.Append("0\nENDSEC");
        }
    }
}
