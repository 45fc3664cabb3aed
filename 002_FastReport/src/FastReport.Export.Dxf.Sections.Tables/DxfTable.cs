using System.Text;

namespace FastReport.Export.Dxf.Sections.Tables
{
    /// <summary>
    /// A table of the TABLES section.
    /// </summary>
    public abstract class DxfTable
    {
        /// <summary>
        /// Appends the table.
        /// </summary>
        public abstract void AppendTo(StringBuilder sb);
    }
}
