using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FastReport.Export
{
    public partial class GlyphOutlines
    {
        private Font font;

        public partial class TableRecord
        {
            /// <summary>The horizontal offset of the run from the start of the text, in pixels.</summary>
            public float Offset;
        }

        /// <summary>
        /// The outline of one glyph: its path (in pixels, from the top left corner of its cell) and its advance width.
        /// </summary>
        public class Glyph
        {
            /// <summary>The glyph's outline; no points for a blank.</summary>
            public GraphicsPath Path;

            /// <summary>The glyph's advance width, in pixels.</summary>
            public float Width;
        }

        /// <summary>
        /// Returns the outlines of the characters of a run, in the font's size on a 96 dpi screen.
        /// </summary>
        public List<Glyph> GetGlyphs(TableRecord record)
        {
            List<Glyph> result = new List<Glyph>();
            float emSize = font.SizeInPoints * 96f / 72f;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            using (Font pixelFont = new Font(font.FontFamily, emSize, font.Style, GraphicsUnit.Pixel))
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                foreach (ushort code in record.commands)
                {
                    string s = ((char)code).ToString();
                    Glyph glyph = new Glyph();
                    glyph.Path = new GraphicsPath();
                    if (!char.IsWhiteSpace(s[0]))
                        glyph.Path.AddString(s, font.FontFamily, (int)font.Style, emSize, new PointF(0, 0), format);
                    glyph.Width = g.MeasureString(s, pixelFont, new PointF(0, 0), format).Width;
                    result.Add(glyph);
                }
            }
            return result;
        }
    }
}
