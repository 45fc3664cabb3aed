using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// The outline of a text's characters.
    /// </summary>
    public class TextOutline
    {
        /// <summary>
        /// Gets or sets whether the outline is drawn.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
