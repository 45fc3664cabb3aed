/*
 * Prepares one font for embedding in an XPS package. The constructor captures the typeface,
 * creates a GlyphOutlines helper and builds a GUID-based key and part name. SubsetText shapes text
 * into glyph indices and records each newly seen index in usedGlyphs. EmbedFont takes the font
 * bytes from the helper, XORs their first 32 bytes with bytes taken from the GUID, and stores the
 * result in the package zip under FileName. The part name and the XOR key come from the same GUID,
 * so it must stay fixed between construction and embedding.
 */
using System.IO;
using System.Text;
using FastReport.Export;
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using FastReport.Utils;
using FastReport.Export.OoXML;

namespace FontEmbedding
{
    internal class EmbeddedFont : OoXmlPackage.PackagePart, IDisposable
    {
        public Guid FontGuid;
        public string ObfuscationKey;
        /// <summary>
        /// Maps each glyph index to the order in which it was first seen, starting at zero.
        /// </summary>
        Hashtable usedGlyphs;
        FontFamily fontFamilyName;
        internal float fontSize;
        internal FontStyle fontStyle;
        internal float fontHeight;
        GlyphOutlines openType;

        #region Properties

        public override string RelationType()
        {
            return "http://schemas.microsoft.com/xps/2005/06/required-resource";
        }

        public override string ContentType()
        {
            return null;
        }

        /// <summary>
        /// Gives a path such as /Resources/Fonts/&lt;guid&gt;.odttf, where &lt;guid&gt; is the
        /// hyphenated GUID text built in the constructor.
        /// </summary>
        public override String FileName
        {
            get
            {
                return "/Resources/Fonts/" + ObfuscationKey + ".odttf";
            }
        }


        [DllImport("Gdi32.dll")]
        static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        [DllImport("Gdi32.dll")]
        static extern IntPtr DeleteObject(IntPtr hgdiobj);

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto)]
        static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset,
            [In, Out] byte[] lpvBuffer, uint cbData);

        [DllImport("Gdi32.dll", CharSet = CharSet.Auto)]
        static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset,
            [In, Out] IntPtr lpvBuffer, uint cbData);

        #endregion // Properties


        internal void CopyFontMetrics(Font typeface)
        {
            this.fontFamilyName = typeface.FontFamily;
            this.fontSize = typeface.Size;
            this.fontStyle = typeface.Style;
            this.fontHeight = typeface.Height;
        }

        /// <summary>
        /// Needs at least 32 bytes because it rewrites bytes 0 to 31 in place. Key byte i is parsed
        /// from hex digits 2i and 2i+1 of the GUID, and the key is applied in reverse: if the
        /// string starts with "3a", k[0] is 0x3A and is XORed into bytes 15 and 31.
        /// </summary>
        internal void ObfuscateFontData(byte[] dttfFile)
        {
            if (dttfFile.Length < 32) throw new Exception("Error embeding font");

            byte[] k = new byte[16];
            string s = FontGuid.ToString("N");
            for (int i = 0; i < k.Length; i++) k[i] = Convert.ToByte(s.Substring(i << 1, 2), 16);

            // Two passes apply the same reversed key, first to bytes 0-15 and then to bytes 16-31.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    dttfFile[j + i * 16] ^= k[15 - j];
                }
            }
        }

        public byte[] EmbedFont(XPSExport package)
        {
            // Converts from screen DPI to 96 DPI. At 144 DPI the factor is 0.667, so a 12-point
            // size becomes 8.
            float coef = 96.0f / DrawUtils.ScreenDpi;
            byte[] ttfFile = null;
            using (Font font = new Font(fontFamilyName, fontSize * coef, fontStyle))
            {
                ttfFile = openType.FontHack(true);
                // The array is changed in place, so the stream and the return value both hold the
                // XORed bytes, not the original font data.
                ObfuscateFontData(ttfFile);
                MemoryStream stream = new MemoryStream();
                stream.Write(ttfFile, 0, ttfFile.Length);
                // Rewinds after writing so the archive reads the data from the start.
                stream.Position = 0;
                package.GetZipArchive().AddStream(ExportUtils.NormalizeZipPath(this.FileName), stream);
            }
            return ttfFile;

        }

        public EmbeddedFont(Font typeface)
        {
            fontFamilyName = typeface.FontFamily;
            fontSize = typeface.Size;
            fontStyle = typeface.Style;
            // A fresh GUID for each instance gives every embedded font its own part name and key.
            FontGuid = Guid.NewGuid();

            openType = new GlyphOutlines(typeface);
            usedGlyphs = new Hashtable();

            // ObfuscationKey is random Guid.
            string strGuid = FontGuid.ToString("N");
            // The loops copy all 32 digits in groups of 8, 4, 4, 4 and 12 with hyphens between
            // them, which matches the GUID's standard hyphenated form.
            ObfuscationKey = "";
            int i;
            for (i = 0; i < 8; i++)
            {
                ObfuscationKey += strGuid[i].ToString();
            }
            ObfuscationKey += "-";
            for (int j = 0; j < 4; j++)
            {
                ObfuscationKey += strGuid[i].ToString();
                i++;
            }
            ObfuscationKey += "-";
            for (int j = 0; j < 4; j++)
            {
                ObfuscationKey += strGuid[i].ToString();
                i++;
            }
            ObfuscationKey += "-";
            for (int j = 0; j < 4; j++)
            {
                ObfuscationKey += strGuid[i].ToString();
                i++;
            }
            ObfuscationKey += "-";
            for (int j = 0; j < 12; j++)
            {
                ObfuscationKey += strGuid[i].ToString();
                i++;
            }
        }



        /// <summary>
        /// Returns glyph indices as chars, one per index, and takes them only from shaped records
        /// whose lookup tag equals the glyf tag. Any other record adds nothing.
        /// </summary>
        internal string SubsetText(string s, bool rightToLeft)
        {
            StringBuilder strRes = new StringBuilder();

            foreach (GlyphOutlines.TableRecord gInfo in openType.ShapeText(s, rightToLeft, null))
            {
                if (gInfo.tableLookupTag == openType.glyf)
                {
                    // Adjusts the record before its commands are read, because both loops below
                    // use the corrected indices.
                    openType.CorrectGInfo(gInfo);
                    foreach (ushort cmd in gInfo.commands)
                    {
                        NewIndexForInitialIndex(cmd);
                    }

                    for (int i = 0; i < gInfo.commands.Length; i++)
                    {
                        strRes.Append((char)gInfo.commands[i]);
                    }
                }
            }
            return strRes.ToString();


        }

        /// <summary>
        /// A repeated index keeps its first number. For example, indices 40, 12, 40 give 40→0 and
        /// 12→1.
        /// </summary>
        private void NewIndexForInitialIndex(ushort index)
        {
            if (!usedGlyphs.ContainsKey(index))
            {
                int count = usedGlyphs.Count;
                usedGlyphs.Add(index, count);
            }
        }

        /// <summary>
        /// Writes one hexadecimal character reference for each UTF-16 unit, so "Ab" becomes
        /// "&amp;#x41;&amp;#x62;".
        /// </summary>
        internal string EncodeCharCodes(string unicodeString)
        {
            int char_i;
            StringBuilder arrayGlyphs = new StringBuilder(unicodeString.Length * 4);
            for (char_i = 0; char_i < unicodeString.Length; char_i++)
            {
                arrayGlyphs.Append("&#x").Append(((int)unicodeString[char_i]).ToString("X")).Append(';');
            }
            arrayGlyphs.Remove(arrayGlyphs.Length - 1, 1);
            arrayGlyphs.Append(";");

            return arrayGlyphs.ToString();
        }

        /// <summary>
        /// Releases the GlyphOutlines helper created in the constructor.
        /// </summary>
        public void Dispose()
        {
            openType.Dispose();
        }
    }
}
