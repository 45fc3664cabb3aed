using FastReport.Utils;

namespace FastReport.Code
{
    /// <summary>
    /// The state of a search for bracketed expressions in a text.
    /// </summary>
    public class FindTextArgs
    {
        /// <summary>
        /// Gets or sets the text searched.
        /// </summary>
        public FastString Text { get; set; }

        /// <summary>
        /// Gets or sets the opening bracket.
        /// </summary>
        public string OpenBracket { get; set; }

        /// <summary>
        /// Gets or sets the closing bracket.
        /// </summary>
        public string CloseBracket { get; set; }

        /// <summary>
        /// Gets or sets where the search starts; after a find, where the opening bracket is.
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or sets the index after the closing bracket of the expression found.
        /// </summary>
        public int EndIndex { get; set; }

        /// <summary>
        /// Gets or sets the expression found, without its brackets.
        /// </summary>
        public string FoundText { get; set; }
    }
}
