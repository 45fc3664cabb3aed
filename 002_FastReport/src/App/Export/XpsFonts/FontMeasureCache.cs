/*
 * Keeps one EmbeddedFont per font name and bold/italic combination during an XPS export, returns
 * the same entry for later requests, and then embeds or disposes every stored entry.
 */
using System;
 using System.Collections;
 using System.Drawing;
 using System.Drawing.Imaging;
 using FastReport.Export.OoXML;
 using FontEmbedding;

namespace App.Export.XpsFonts
{
    internal class FontMeasureCache : IDisposable
    {
        Hashtable fontCounter;

        internal EmbeddedFont GetOrAddFontEntry(XPSExport export, Font font, out bool FirstCreation)
        {            
            // Underline and strikeout are masked off, so Arial Bold Underline and Arial Bold share
            // one entry.
            FontStyle style = font.Style & (FontStyle.Bold | FontStyle.Italic);
            int idx = font.Name.GetHashCode() + style.GetHashCode();
            EmbeddedFont addData;
            if (!fontCounter.ContainsKey(idx))
            {
                addData = new EmbeddedFont(font);
                fontCounter.Add(idx, addData);
                FirstCreation = true;
            }
            else
            {
                addData = (fontCounter[idx] as EmbeddedFont);
                // On a hit, the requested font's metrics are copied into the existing entry, and
                // FirstCreation is set to false to tell the caller the entry already existed.
                addData.CopyFontMetrics(font);
                FirstCreation = false;
            }
            return addData;
        }

        internal FontMeasureCache()
        {
            fontCounter = new Hashtable();
        }

        internal void ExportFontEntries(XPSExport export)
        {
            foreach (Object o in fontCounter.Values)
                (o as EmbeddedFont).EmbedFont(export);
        }

        public void Dispose()
        {
            foreach (Object o in fontCounter.Values)
                (o as EmbeddedFont).Dispose();
        }
    }
}
