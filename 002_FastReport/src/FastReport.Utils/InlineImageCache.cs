using System.Collections.Generic;
using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// The pictures a text's HTML tags name, kept by their source so each is read once.
    /// </summary>
    public class InlineImageCache
    {
        /// <summary>Gets the pictures by source.</summary>
        public Dictionary<string, Image> Images { get; private set; } = new Dictionary<string, Image>();
    }
}
