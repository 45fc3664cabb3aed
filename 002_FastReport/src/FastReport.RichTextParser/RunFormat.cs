using System.Drawing;

namespace FastReport.RichTextParser
{
    /// <summary>
    /// The format of a run: font, size in half-points, style and color.
    /// </summary>
    public class RunFormat
    {
        /// <summary>The index of the font in the font table.</summary>
        public uint font_idx;

        /// <summary>The size in half-points.</summary>
        public int font_size = 24;

        /// <summary>Bold.</summary>
        public bool bold;

        /// <summary>Italic.</summary>
        public bool italic;

        /// <summary>Underlined.</summary>
        public bool underline;

        /// <summary>The color.</summary>
        public Color color = Color.Black;

        /// <summary>Returns a copy.</summary>
        public RunFormat Clone()
        {
            return (RunFormat)MemberwiseClone();
        }
    }
}
