using System.Text;

namespace FastReport.Export.Dxf.Sections.Tables
{
    /// <summary>
    /// The LAYER table with the one layer "0" the entities are on.
    /// </summary>
    public class TableLayer : DxfTable
    {
        /// <inheritdoc/>
        public override void AppendTo(StringBuilder sb)
        {
            DxfWriter.Pair(sb, 0, "TABLE");
            DxfWriter.Pair(sb, 2, "LAYER");
            DxfWriter.Pair(sb, 70, "1");
            DxfWriter.Pair(sb, 0, "LAYER");
            DxfWriter.Pair(sb, 2, "0");
            DxfWriter.Pair(sb, 70, "0");
            DxfWriter.Pair(sb, 62, "7");
            DxfWriter.Pair(sb, 6, "CONTINUOUS");
            DxfWriter.Pair(sb, 0, "ENDTAB");
        }
    }
}
