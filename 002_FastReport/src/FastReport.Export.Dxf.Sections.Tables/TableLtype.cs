using System.Collections.Generic;
using System.Text;

namespace FastReport.Export.Dxf.Sections.Tables
{
    /// <summary>
    /// The LTYPE table: the continuous line type and the dashed ones the entities use.
    /// </summary>
    public class TableLtype : DxfTable
    {
        private SortedDictionary<string, float[]> types = new SortedDictionary<string, float[]>();

        private void Add(string name, params float[] pattern)
        {
            types[name] = pattern;
        }

        /// <summary>Adds the dashed line type.</summary>
        public void AddDashType()
        {
            Add("DASHED", 3, -1.5f);
        }

        /// <summary>Adds the dotted line type.</summary>
        public void AddDotType()
        {
            Add("DOT", 0, -1);
        }

        /// <summary>Adds the dash-dot line type.</summary>
        public void AddDashDotType()
        {
            Add("DASHDOT", 3, -1, 0, -1);
        }

        /// <summary>Adds the dash-dot-dot line type.</summary>
        public void AddDashDotDotType()
        {
            Add("DIVIDE", 3, -1, 0, -1, 0, -1);
        }

        /// <summary>
        /// Removes the added line types.
        /// </summary>
        public void Clear()
        {
            types.Clear();
        }

        private static void AppendType(StringBuilder sb, string name, float[] pattern)
        {
            float length = 0;
            foreach (float dash in pattern)
                length += System.Math.Abs(dash);
            DxfWriter.Pair(sb, 0, "LTYPE");
            DxfWriter.Pair(sb, 2, name);
            DxfWriter.Pair(sb, 70, "0");
            DxfWriter.Pair(sb, 3, name);
            DxfWriter.Pair(sb, 72, "65");
            DxfWriter.Pair(sb, 73, pattern.Length.ToString());
            DxfWriter.Pair(sb, 40, length);
            foreach (float dash in pattern)
                DxfWriter.Pair(sb, 49, dash);
        }

        /// <inheritdoc/>
        public override void AppendTo(StringBuilder sb)
        {
            DxfWriter.Pair(sb, 0, "TABLE");
            DxfWriter.Pair(sb, 2, "LTYPE");
            DxfWriter.Pair(sb, 70, (types.Count + 1).ToString());
            AppendType(sb, "CONTINUOUS", new float[0]);
            foreach (KeyValuePair<string, float[]> type in types)
                AppendType(sb, type.Key, type.Value);
            DxfWriter.Pair(sb, 0, "ENDTAB");
        }
    }
}
