using System.Collections.Generic;
using System.Drawing;

namespace FastReport.Utils
{
    public partial class GraphicCache
    {
        private Dictionary<string, StringFormat> formats = new Dictionary<string, StringFormat>();

        /// <summary>
        /// Returns a string format with the alignments, trimming, flags and tab stops (the first at the offset, then every tab width).
        /// </summary>
        public StringFormat GetStringFormat(StringAlignment align, StringAlignment lineAlign, StringTrimming trimming, StringFormatFlags flags, float firstTab, float tabWidth)
        {
            return GetStringFormat(align, lineAlign, trimming, flags, firstTab, new float[] { tabWidth }, tabWidth);
        }

        /// <summary>
        /// Returns a string format with the alignments, trimming, flags and the tab stops given (the default width when there are none).
        /// </summary>
        public StringFormat GetStringFormat(StringAlignment align, StringAlignment lineAlign, StringTrimming trimming, StringFormatFlags flags, float firstTab, float[] tabs, float defaultTab)
        {
            if (tabs == null || tabs.Length == 0)
                tabs = new float[] { defaultTab };
            string key = align + "/" + lineAlign + "/" + trimming + "/" + flags + "/" + firstTab + "/" + string.Join(",", tabs);
            StringFormat result;
            if (!formats.TryGetValue(key, out result))
            {
                result = new StringFormat(flags);
                result.Alignment = align;
                result.LineAlignment = lineAlign;
                result.Trimming = trimming;
                result.SetTabStops(firstTab, tabs);
                formats[key] = result;
            }
            return result;
        }
    }
}
