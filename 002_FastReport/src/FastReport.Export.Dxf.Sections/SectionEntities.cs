using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace FastReport.Export.Dxf.Sections
{
    /// <summary>
    /// The ENTITIES section: lines, polylines, filled areas and texts, on layer "0".
    /// </summary>
    public class SectionEntities
    {
        private StringBuilder entities = new StringBuilder();

        private void Start(string kind, Color color, LineStyle style)
        {
            DxfWriter.Pair(entities, 0, kind);
            DxfWriter.Pair(entities, 8, "0");
            DxfWriter.Pair(entities, 6, DxfWriter.LineTypeName(style));
            DxfWriter.Pair(entities, 62, DxfWriter.ColorIndex(color).ToString());
        }

        private void Point(int code, float x, float y)
        {
            DxfWriter.Pair(entities, code, x);
            DxfWriter.Pair(entities, code + 10, y);
            DxfWriter.Pair(entities, code + 20, 0f);
        }

        /// <summary>
        /// Adds a line; returns the line styles it uses.
        /// </summary>
        public IEnumerable<LineStyle> AddLine(float x1, float y1, float x2, float y2, Color strokeColor, float strokeThickness, LineStyle lineStyle)
        {
            Start("LINE", strokeColor, lineStyle);
            Point(10, x1, y1);
            Point(11, x2, y2);
            return new LineStyle[] { lineStyle };
        }

        /// <summary>
        /// Adds a polyline of points placed from the offset, closed or open, of the stroke's width; returns the line styles it uses.
        /// </summary>
        public IEnumerable<LineStyle> AddPolyline(float x, float y, PointF[] points, byte[] pointTypes, Color strokeColor, float strokeThickness, LineStyle lineStyle, bool closed)
        {
            Start("POLYLINE", strokeColor, lineStyle);
            DxfWriter.Pair(entities, 66, "1");
            DxfWriter.Pair(entities, 70, closed ? "1" : "0");
            Point(10, 0, 0);
            DxfWriter.Pair(entities, 40, strokeThickness);
            DxfWriter.Pair(entities, 41, strokeThickness);
            foreach (PointF p in points)
            {
                DxfWriter.Pair(entities, 0, "VERTEX");
                DxfWriter.Pair(entities, 8, "0");
                Point(10, x + p.X, y + p.Y);
            }
            DxfWriter.Pair(entities, 0, "SEQEND");
            DxfWriter.Pair(entities, 8, "0");
            return new LineStyle[] { lineStyle };
        }

        /// <summary>
        /// Adds the area inside the points placed from the offset, filled with the color (as triangles of SOLID entities).
        /// </summary>
        public void AddFilledPolyline(float x, float y, PointF[] points, byte[] pointTypes, Color fillColor)
        {
            for (int i = 1; i + 1 < points.Length; i++)
            {
                Start("SOLID", fillColor, LineStyle.Solid);
                Point(10, x + points[0].X, y + points[0].Y);
                Point(11, x + points[i].X, y + points[i].Y);
                Point(12, x + points[i + 1].X, y + points[i + 1].Y);
                Point(13, x + points[i + 1].X, y + points[i + 1].Y);
            }
        }

        /// <summary>
        /// Adds a line of text whose baseline starts at the point.
        /// </summary>
        public void AddText(float x, float y, float height, string text, Color color)
        {
            Start("TEXT", color, LineStyle.Solid);
            Point(10, x, y);
            DxfWriter.Pair(entities, 40, height);
            DxfWriter.Pair(entities, 1, text);
        }

        /// <summary>
        /// Removes the entities.
        /// </summary>
        public void Clear()
        {
            entities.Length = 0;
        }

        /// <summary>
        /// Appends the section.
        /// </summary>
        public void AppendTo(StringBuilder sb)
        {
            DxfWriter.Pair(sb, 0, "SECTION");
            DxfWriter.Pair(sb, 2, "ENTITIES");
            sb.Append(entities);
            sb.Append("0\nENDSEC");
        }
    }
}
