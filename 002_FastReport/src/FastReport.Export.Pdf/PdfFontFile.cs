using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace FastReport.Export.Pdf
{
    /// <summary>
    /// A TrueType font file found for a GDI+ font, read for embedding in a PDF: its glyphs for characters,
    /// the glyphs' widths and the metrics of the font descriptor.
    /// </summary>
    public class PdfFontFile
    {
        private static Dictionary<string, string> files;
        private Dictionary<int, int> tables = new Dictionary<int, int>();
        private Dictionary<char, ushort> cmap = new Dictionary<char, ushort>();
        private ushort[] widths;

        /// <summary>Gets the file's data.</summary>
        public byte[] Data { get; private set; }

        /// <summary>Gets the font's PostScript name.</summary>
        public string PostScriptName { get; private set; }

        /// <summary>Gets the units of the glyph coordinates to an em.</summary>
        public int UnitsPerEm { get; private set; }

        /// <summary>Gets the ascent, in font units.</summary>
        public int Ascent { get; private set; }

        /// <summary>Gets the descent (negative), in font units.</summary>
        public int Descent { get; private set; }

        /// <summary>Gets the bounding box of all glyphs (xMin, yMin, xMax, yMax), in font units.</summary>
        public int[] BBox { get; private set; }

        private int U16(int pos)
        {
            return (Data[pos] << 8) | Data[pos + 1];
        }

        private int I16(int pos)
        {
            return (short)U16(pos);
        }

        private int I32(int pos)
        {
            return (Data[pos] << 24) | (Data[pos + 1] << 16) | (Data[pos + 2] << 8) | Data[pos + 3];
        }

        private static int Tag(string tag)
        {
            return (tag[0] << 24) | (tag[1] << 16) | (tag[2] << 8) | tag[3];
        }

        private string ReadName(int nameId)
        {
            int table = tables[Tag("name")];
            int strings = table + U16(table + 4);
            for (int i = 0; i < U16(table + 2); i++)
            {
                int rec = table + 6 + i * 12;
                if (U16(rec + 6) != nameId)
                    continue;
                int platform = U16(rec);
                byte[] s = new byte[U16(rec + 8)];
                Array.Copy(Data, strings + U16(rec + 10), s, 0, s.Length);
                return platform == 1 ? Encoding.ASCII.GetString(s) : Encoding.BigEndianUnicode.GetString(s);
            }
            return "";
        }

        private static string Key(string family, bool bold, bool italic)
        {
            return family.ToLowerInvariant() + "|" + (bold ? "b" : "") + (italic ? "i" : "");
        }

        private static void ScanFiles()
        {
            files = new Dictionary<string, string>();
            foreach (string dir in new string[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts", "/usr/local/share/fonts" })
            {
                if (dir == "" || !Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir, "*.ttf", SearchOption.AllDirectories))
                {
                    try
                    {
                        PdfFontFile font = new PdfFontFile(File.ReadAllBytes(file), false);
                        int style = font.U16(font.tables[Tag("head")] + 44);
                        string key = Key(font.ReadName(1), (style & 1) != 0, (style & 2) != 0);
                        if (!files.ContainsKey(key))
                            files[key] = file;
                    }
                    catch (Exception)
                    {
                        // not a TrueType file that can be read: left out
                    }
                }
            }
        }

        /// <summary>
        /// Reads the file of the font (of its style), or of DejaVu Sans / Arial when the font has no TrueType file.
        /// </summary>
        public static PdfFontFile FromFont(Font font)
        {
            lock (typeof(PdfFontFile))
            {
                if (files == null)
                    ScanFiles();
            }
            string path;
            foreach (string family in new string[] { font.FontFamily.Name, "DejaVu Sans", "Arial" })
            {
                if (files.TryGetValue(Key(family, font.Bold, font.Italic), out path) || files.TryGetValue(Key(family, false, false), out path))
                    return new PdfFontFile(File.ReadAllBytes(path), true);
            }
            throw new FileNotFoundException("No TrueType file for the font " + font.Name);
        }

        /// <summary>
        /// Returns the glyph of the character (0 when the font has none).
        /// </summary>
        public ushort GetGlyph(char c)
        {
            ushort glyph;
            return cmap.TryGetValue(c, out glyph) ? glyph : (ushort)0;
        }

        /// <summary>
        /// Returns the advance width of the glyph in thousandths of an em.
        /// </summary>
        public int GetWidth(ushort glyph)
        {
            return widths[Math.Min(glyph, widths.Length - 1)] * 1000 / UnitsPerEm;
        }

        private void ReadCmap()
        {
            int table = tables[Tag("cmap")];
            for (int i = 0; i < U16(table + 2); i++)
            {
                int rec = table + 4 + i * 8;
                int sub = table + I32(rec + 4);
                if (U16(rec) != 3 || U16(sub) != 4)
                    continue;
                int segments = U16(sub + 6) / 2;
                int ends = sub + 14;
                int starts = ends + segments * 2 + 2;
                int deltas = starts + segments * 2;
                int offsets = deltas + segments * 2;
                for (int s = 0; s < segments; s++)
                {
                    int start = U16(starts + s * 2);
                    int end = U16(ends + s * 2);
                    int delta = U16(deltas + s * 2);
                    int offset = U16(offsets + s * 2);
                    for (int c = start; c <= end && c != 0xFFFF; c++)
                    {
                        int glyph = offset == 0 ? c + delta : U16(offsets + s * 2 + offset + (c - start) * 2);
                        if (offset != 0 && glyph != 0)
                            glyph += delta;
                        if ((glyph & 0xFFFF) != 0)
                            cmap[(char)c] = (ushort)glyph;
                    }
                }
                return;
            }
        }

        private PdfFontFile(byte[] data, bool full)
        {
            Data = data;
            for (int i = 0; i < U16(4); i++)
                tables[I32(12 + i * 16)] = I32(12 + i * 16 + 8);
            if (!full)
                return;
            int head = tables[Tag("head")];
            UnitsPerEm = U16(head + 18);
            BBox = new int[] { I16(head + 36), I16(head + 38), I16(head + 40), I16(head + 42) };
            int hhea = tables[Tag("hhea")];
            Ascent = I16(hhea + 4);
            Descent = I16(hhea + 6);
            int count = U16(hhea + 34);
            int hmtx = tables[Tag("hmtx")];
            widths = new ushort[count];
            for (int i = 0; i < count; i++)
                widths[i] = (ushort)U16(hmtx + i * 4);
            PostScriptName = ReadName(6).Replace(" ", "");
            ReadCmap();
        }
    }
}
