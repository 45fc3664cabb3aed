namespace FastReport
{
    /// <summary>
    /// The paragraph settings of a text: first line indent and line spacing.
    /// </summary>
    public class ParagraphFormat
    {
        /// <summary>Gets or sets the first line's indent, in pixels.</summary>
        public float FirstLineIndent { get; set; }

        /// <summary>Gets or sets the line spacing, in pixels (for AtLeast and Exactly).</summary>
        public float LineSpacing { get; set; }

        /// <summary>Gets or sets the factor of single spacing (for Multiple).</summary>
        public float LineSpacingMultiple { get; set; } = 1;

        /// <summary>Gets or sets how the line spacing is given.</summary>
        public LineSpacingType LineSpacingType { get; set; }

        /// <summary>
        /// Returns a copy with the lengths multiplied by the scale.
        /// </summary>
        public ParagraphFormat MultipleScale(float scale)
        {
            ParagraphFormat result = (ParagraphFormat)MemberwiseClone();
            result.FirstLineIndent *= scale;
            result.LineSpacing *= scale;
            return result;
        }
    }
}
