namespace FastReport.RichTextParser
{
    /// <summary>
    /// The format of a paragraph; lengths in twips.
    /// </summary>
    public class ParagraphFormat
    {
        /// <summary>The horizontal alignments.</summary>
        public enum HorizontalAlign
        {
            /// <summary>To the left.</summary>
            Left,
            /// <summary>Centered.</summary>
            Centered,
            /// <summary>To the right.</summary>
            Right,
            /// <summary>Justified.</summary>
            Justified
        }

        /// <summary>How the line spacing is taken.</summary>
        public enum LnSpcMult
        {
            /// <summary>Exactly the spacing given.</summary>
            Exactly,
            /// <summary>A multiple of single spacing.</summary>
            Multiply
        }

        /// <summary>The alignment.</summary>
        public HorizontalAlign align;

        /// <summary>The indent of the first line.</summary>
        public int first_line_indent;

        /// <summary>The space before.</summary>
        public int space_before;

        /// <summary>The space after.</summary>
        public int space_after;

        /// <summary>The line spacing in tenths of twips (24: single).</summary>
        public int line_spacing = 24;

        /// <summary>How the line spacing is taken.</summary>
        public LnSpcMult lnspcmult = LnSpcMult.Multiply;

        /// <summary>Returns a copy.</summary>
        public ParagraphFormat Clone()
        {
            return (ParagraphFormat)MemberwiseClone();
        }
    }
}
