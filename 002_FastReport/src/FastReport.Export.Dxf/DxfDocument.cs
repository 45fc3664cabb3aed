/*
 * Builds a DXF drawing in memory from drawing calls. Line and polyline calls add entities to the
 * entities section, and each dashed or dotted style reported back by those additions is registered
 * in the line-type table. The document holds four section objects (header, tables, blocks,
 * entities) and a name. The constructor creates them and Clear empties them. ToString writes them
 * in the order header, tables, blocks, entities into one reused StringBuilder, so each call
 * rebuilds the text from every drawing call made before it.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Runtime.CompilerServices;

using SVector2 = System.Drawing.PointF;



namespace FastReport.Export.Dxf
{
    public class DxfDocument
    {
        private FastReport.Export.Dxf.Sections.SectionBlocks blocks;

        /// <summary>
        /// Reused by ToString on every call; its length is reset at the start, so it keeps no text
        /// between calls.
        /// </summary>
        private StringBuilder builder;

        private FastReport.Export.Dxf.Sections.SectionEntities entities;

        private FastReport.Export.Dxf.Sections.SectionHeader header;

        private string name;
        private FastReport.Export.Dxf.Sections.SectionTables tables;

        public FastReport.Export.Dxf.Sections.SectionBlocks Blocks
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.blocks;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.blocks = value;
            }
        }

        public FastReport.Export.Dxf.Sections.SectionEntities Entities
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.entities;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.entities = value;
            }
        }

        public FastReport.Export.Dxf.Sections.SectionHeader Header
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.header;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.header = value;
            }
        }

        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Unlike the other section properties, this one never returns null: a null backing field
        /// is replaced with a new empty table set on the next read.
        /// </summary>
        public FastReport.Export.Dxf.Sections.SectionTables Tables
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (tables == null)
                {
                    tables = new Sections.SectionTables();
                }
                return tables;
            }
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                tables = value;
            }
        }
        /// <summary>
        /// All sections are created up front, and one layer entry is added to the tables, so a new
        /// document starts with that layer present.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public DxfDocument()
        {
            this.builder = new StringBuilder();
            this.header = new Sections.SectionHeader();
            this.blocks = new Sections.SectionBlocks();
            this.tables = new FastReport.Export.Dxf.Sections.SectionTables();
            this.entities = new Sections.SectionEntities();


            Sections.Tables.TableLayer layer = new FastReport.Export.Dxf.Sections.Tables.TableLayer();
            this.Tables.Tables.Add(layer);
        }
        /// <summary>
        /// Sections are emptied in place rather than replaced, so objects obtained earlier from the
        /// properties stay in use. The fields are read directly, so a section set to null through
        /// its property makes this throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            this.name = string.Empty;
            header.Clear();
            blocks.Clear();
            tables.Clear();
            entities.Clear();
        }

        /// <summary>
        /// Overload that fixes the style to Solid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLine(float x1, float y1, float x2, float y2, System.Drawing.Color strokeColor, float strokeThickness)
        {
            DrawLine(x1, y1, x2, y2, strokeColor, strokeThickness, LineStyle.Solid);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawLine(float x1, float y1, float x2, float y2, System.Drawing.Color strokeColor, float strokeThickness, LineStyle lineStyle)
        {
            // Entities has a public setter and may have been set to null. In that case the method
            // throws before anything is drawn or registered.
            if (this.Entities == null)
            {
                throw new System.Exception(Localization4.StringTable.J1xn0ktl0sW(448320));
            }
            // AddLine returns the line styles used by the new entity. Each Dash, Dot, DashDot or
            // DashDotDot value registers its matching definition in the line-type table, and Solid
            // or any other value leaves the table unchanged.
            foreach (LineStyle tempLineStyle in this.Entities.AddLine(x1, y1, x2, y2, strokeColor, strokeThickness, lineStyle))
            {
                if (tempLineStyle == LineStyle.Dash)
                {
                    this.Tables.Ltype.AddDashType();
                    continue;
                }
                if (tempLineStyle == LineStyle.Dot)
                {
                    this.Tables.Ltype.AddDotType();
                    continue;
                }
                if (tempLineStyle == LineStyle.DashDot)
                {
                    this.Tables.Ltype.AddDashDotType();
                    continue;
                }
                if (tempLineStyle == LineStyle.DashDotDot)
                {
                    this.Tables.Ltype.AddDashDotDotType();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void Finish()
        {

        }

        /// <summary>
        /// Rebuilds the whole text on each call: an opening string, then the header, tables, blocks
        /// and entities sections, each followed by the same string-table entry, then a final
        /// string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Cleared first so that a second call does not append another copy after the first.
            this.builder.Length = 0;
            this.builder.Append(Localization4.StringTable.J1xn0ktl0sW(448384));
            this.Header.AppendTo(this.builder);
            this.builder.Append(Localization4.StringTable.J1xn0ktl0sW(17990));
            if (this.Tables != null)
            {
                this.Tables.AppendTo(this.builder);
                this.builder.Append(Localization4.StringTable.J1xn0ktl0sW(17990));
            }
            // Blocks and Entities are used without a null check, so both must be set before
            // serializing.
            this.Blocks.AppendTo(this.builder);
            this.builder.Append(Localization4.StringTable.J1xn0ktl0sW(17990));
            this.Entities.AppendTo(this.builder);
            this.builder.Append(Localization4.StringTable.J1xn0ktl0sW(17990));
            this.builder.Append(Localization4.StringTable.J1xn0ktl0sW(448448));
            return this.builder.ToString();
        }

        /// <summary>
        /// Performs the same steps as the public DrawLine with a style argument: add the line, then
        /// register each returned non-solid style in the line-type table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawLineCore(float x1, float y1, float x2, float y2, System.Drawing.Color strokeColor, float strokeThickness, LineStyle lineStyle)
        {
            if (this.Entities == null)
            {
                throw new System.Exception(Localization4.StringTable.J1xn0ktl0sW(448320));
            }
            foreach (LineStyle tempLineStyle in this.Entities.AddLine(x1, y1, x2, y2, strokeColor, strokeThickness, lineStyle))
            {
                if (tempLineStyle == LineStyle.Dash)
                {
                    this.Tables.Ltype.AddDashType();
                    continue;
                }
                if (tempLineStyle == LineStyle.Dot)
                {
                    this.Tables.Ltype.AddDotType();
                    continue;
                }
                if (tempLineStyle == LineStyle.DashDot)
                {
                    this.Tables.Ltype.AddDashDotType();
                    continue;
                }
                if (tempLineStyle == LineStyle.DashDotDot)
                {
                    this.Tables.Ltype.AddDashDotDotType();
                }
            }
        }

        /// <summary>
        /// Outline variant: always passes closed as true to DrawPolylineCore.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawPolyline(float x, float y, SVector2[] points, byte[] pointTypes, Color strokeColor, float strokeThickness, LineStyle lineStyle)
        {
        	this.DrawPolylineCore(x, y, points, pointTypes, strokeColor, strokeThickness, lineStyle, true);
        }

        /// <summary>
        /// The offset, points and pointTypes are passed to AddPolyline unchanged. The closed flag
        /// decides whether the entity is added as closed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawPolylineCore(float x, float y, System.Drawing.PointF[] points, byte[] pointTypes, System.Drawing.Color strokeColor, float strokeThickness, LineStyle lineStyle, bool closed)
        {
            // Same guard as DrawLine: with no entities section the call throws before anything is
            // added.
            if (this.Entities == null)
            {
                throw new System.Exception(Localization4.StringTable.J1xn0ktl0sW(448320));
            }
            // Style registration works as in DrawLine. Only the four non-solid styles add a
            // line-type definition.
            foreach (LineStyle tempLineStyle in this.Entities.AddPolyline(x, y, points, pointTypes, strokeColor, strokeThickness, lineStyle, closed))
            {
                if (tempLineStyle == LineStyle.Dash)
                {
                    this.Tables.Ltype.AddDashType();
                    continue;
                }
                if (tempLineStyle == LineStyle.Dot)
                {
                    this.Tables.Ltype.AddDotType();
                    continue;
                }
                if (tempLineStyle == LineStyle.DashDot)
                {
                    this.Tables.Ltype.AddDashDotType();
                    continue;
                }
                if (tempLineStyle == LineStyle.DashDotDot)
                {
                    this.Tables.Ltype.AddDashDotDotType();
                }
            }
        }

        /// <summary>
        /// Filled shape with no stroke: only the entities section changes, and no line type is
        /// registered. Unlike the outline methods, this method does not check Entities for null
        /// first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddPolyline(float x, float y, SVector2[] points, byte[] pointTypes, Color fillColor)
        {
            this.Entities.AddFilledPolyline(x, y, points, pointTypes, fillColor);
        }

        /// <summary>
        /// Builds a fill-only rectangle, with no outline and no line-type entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal void DrawRectangle(float x, float y, float width, float height, Color fillColor)
        {
            // Corners are given relative to (0,0) and x, y are passed separately as the offset.
            // For width 10 and height 5 the points are (0,0), (10,0), (10,5), (0,5), listed in
            // that order around the rectangle.
            SVector2[] points = new SVector2[]
            {
                new SVector2(0.0f, 0.0f),
                new SVector2(width, 0.0f),
                new SVector2(width, height),
                new SVector2(0.0f, height)
            };
            // An empty point-type array is passed, so AddFilledPolyline receives the four corners
            // with no per-point type data.
            this.AddPolyline(x, y, points, new byte[0], fillColor);
        }
    }
}
