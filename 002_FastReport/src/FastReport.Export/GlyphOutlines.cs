using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace FastReport.Export
{
    /// <summary>
    /// Reads a TrueType font's file: finds the file of a GDI+ font, maps text to the font's glyphs and gives the file's data for embedding.
    /// </summary>
    public class GlyphOutlines : IDisposable
    {
        private static Dictionary<string, string> fontFiles;
        private byte[] data;
        private Dictionary<string, int> tables = new Dictionary<string, int>();
        private Dictionary<int, ushort> cmap = new Dictionary<int, ushort>();

        /// <summary>
        /// The tag of the glyph data table, the kind of the records <see cref="ShapeText"/> gives.
        /// </summary>
        public readonly uint glyf = 0x676C7966;

        /// <summary>
        /// A run of shaped text: the table it refers to and its codes (characters, glyph indices once corrected).
        /// </summary>
        public class TableRecord
        {
            /// <summary>The tag of the table the codes refer to.</summary>
            public uint tableLookupTag;

            /// <summary>The codes of the run.</summary>
            public ushort[] commands;

            /// <summary>Whether the codes are glyph indices already.</summary>
            internal bool corrected;
        }

        private static ushort U16(byte[] b, int pos)
        {
            return (ushort)((b[pos] << 8) | b[pos + 1]);
        }

        private static int I32(byte[] b, int pos)
        {
            return (b[pos] << 24) | (b[pos + 1] << 16) | (b[pos + 2] << 8) | b[pos + 3];
        }

        private static Dictionary<string, int> ReadTables(byte[] b)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            int count = U16(b, 4);
            for (int i = 0; i < count; i++)
            {
                int pos = 12 + i * 16;
                result[Encoding.ASCII.GetString(b, pos, 4)] = I32(b, pos + 8);
            }
            return result;
        }

        private static string ReadName(byte[] b, int table, int nameId)
        {
            int count = U16(b, table + 2);
            int strings = table + U16(b, table + 4);
            string result = null;
            for (int i = 0; i < count; i++)
            {
                int rec = table + 6 + i * 12;
                if (U16(b, rec + 6) != nameId)
                    continue;
                int platform = U16(b, rec);
                int length = U16(b, rec + 8);
                int offset = strings + U16(b, rec + 10);
                if (platform == 3 || platform == 0)
                    return Encoding.BigEndianUnicode.GetString(b, offset, length);
                if (result == null)
                    result = Encoding.ASCII.GetString(b, offset, length);
            }
            return result;
        }

        private static string StyleKey(bool bold, bool italic)
        {
            return (bold ? "B" : "") + (italic ? "I" : "");
        }

        private static void ScanFonts()
        {
            fontFiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<string> dirs = new List<string>();
            dirs.Add(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            dirs.Add("/usr/share/fonts");
            dirs.Add("/usr/local/share/fonts");
            dirs.Add(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts"));
            foreach (string dir in dirs)
            {
                if (String.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir, "*.*", SearchOption.AllDirectories))
                {
                    string ext = Path.GetExtension(file).ToLowerInvariant();
                    if (ext != ".ttf" && ext != ".otf")
                        continue;
                    try
                    {
                        byte[] b = File.ReadAllBytes(file);
                        Dictionary<string, int> t = ReadTables(b);
                        if (!t.ContainsKey("name"))
                            continue;
                        string family = ReadName(b, t["name"], 1);
                        string sub = (ReadName(b, t["name"], 2) ?? "").ToLowerInvariant();
                        if (family == null || !(sub == "regular" || sub == "book" || sub.Contains("bold") || sub.Contains("italic") || sub.Contains("oblique")))
                            continue;
                        string key = family + "|" + StyleKey(sub.Contains("bold"), sub.Contains("italic") || sub.Contains("oblique"));
                        if (!fontFiles.ContainsKey(key))
                            fontFiles[key] = file;
                        if (!fontFiles.ContainsKey("|"))
                            fontFiles["|"] = file;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private static string FindFontFile(Font font)
        {
            lock (typeof(GlyphOutlines))
            {
                if (fontFiles == null)
                    ScanFonts();
            }
            string path;
            if (fontFiles.TryGetValue(font.FontFamily.Name + "|" + StyleKey(font.Bold, font.Italic), out path) ||
                fontFiles.TryGetValue(font.FontFamily.Name + "|", out path) ||
                fontFiles.TryGetValue("DejaVu Sans|" + StyleKey(font.Bold, font.Italic), out path) ||
                fontFiles.TryGetValue("|", out path))
                return path;
            throw new FileNotFoundException("No TrueType file for the font " + font.Name);
        }

        private void ReadCmap()
        {
            int table = tables["cmap"];
            int count = U16(data, table + 2);
            int best = -1;
            int bestRank = 0;
            for (int i = 0; i < count; i++)
            {
                int rec = table + 4 + i * 8;
                int platform = U16(data, rec);
                int encoding = U16(data, rec + 2);
                int sub = table + I32(data, rec + 4);
                int format = U16(data, sub);
                int rank = format == 12 && (platform == 3 || platform == 0) ? 3 : format == 4 && (platform == 3 || platform == 0) ? 2 : 0;
                if (platform == 3 && encoding == 0 && format == 4)
                    rank = 1;
                if (rank > bestRank)
                {
                    bestRank = rank;
                    best = sub;
                }
            }
            if (best < 0)
                return;
            if (U16(data, best) == 12)
            {
                int groups = I32(data, best + 12);
                for (int g = 0; g < groups; g++)
                {
                    int pos = best + 16 + g * 12;
                    int start = I32(data, pos);
                    int end = I32(data, pos + 4);
                    int glyph = I32(data, pos + 8);
                    for (int c = start; c <= end && c <= 0xFFFF; c++)
                        cmap[c] = (ushort)(glyph + c - start);
                }
                return;
            }
            int segCount = U16(data, best + 6) / 2;
            int ends = best + 14;
            int starts = ends + segCount * 2 + 2;
            int deltas = starts + segCount * 2;
            int rangeOffsets = deltas + segCount * 2;
            for (int s = 0; s < segCount; s++)
            {
                int start = U16(data, starts + s * 2);
                int end = U16(data, ends + s * 2);
                int delta = U16(data, deltas + s * 2);
                int rangeOffset = U16(data, rangeOffsets + s * 2);
                for (int c = start; c <= end && c != 0xFFFF; c++)
                {
                    int glyph;
                    if (rangeOffset == 0)
                        glyph = (c + delta) & 0xFFFF;
                    else
                    {
                        int pos = rangeOffsets + s * 2 + rangeOffset + (c - start) * 2;
                        glyph = U16(data, pos);
                        if (glyph != 0)
                            glyph = (glyph + delta) & 0xFFFF;
                    }
                    if (glyph != 0)
                        cmap[c] = (ushort)glyph;
                }
            }
        }

        /// <summary>
        /// Splits the text into runs for the glyph table, in reading order (reversed for right-to-left text).
        /// </summary>
        public List<TableRecord> ShapeText(string text, bool rightToLeft, Font font)
        {
            ushort[] codes = new ushort[text.Length];
            for (int i = 0; i < text.Length; i++)
                codes[i] = text[rightToLeft ? text.Length - 1 - i : i];
            List<TableRecord> result = new List<TableRecord>();
            TableRecord record = new TableRecord();
            record.tableLookupTag = glyf;
            record.commands = codes;
            result.Add(record);
            return result;
        }

        /// <summary>
        /// Turns the characters of a run into the font's glyph indices (0 for characters the font lacks).
        /// </summary>
        public void CorrectGInfo(TableRecord record)
        {
            if (record.corrected)
                return;
            for (int i = 0; i < record.commands.Length; i++)
            {
                ushort glyph;
                record.commands[i] = cmap.TryGetValue(record.commands[i], out glyph) ? glyph : (ushort)0;
            }
            record.corrected = true;
        }

        /// <summary>
        /// Returns a copy of the font file's data, to embed it.
        /// </summary>
        public byte[] FontHack(bool embed)
        {
            return (byte[])data.Clone();
        }

        /// <summary>
        /// Frees the font's data.
        /// </summary>
        public void Dispose()
        {
            cmap.Clear();
        }

        /// <summary>
        /// Reads the file of the font.
        /// </summary>
        public GlyphOutlines(Font font)
        {
            data = File.ReadAllBytes(FindFontFile(font));
            tables = ReadTables(data);
            ReadCmap();
        }
    }
}
