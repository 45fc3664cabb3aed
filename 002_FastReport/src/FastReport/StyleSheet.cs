using System.Collections;

namespace FastReport
{
    /// <summary>
    /// A list of style sets.
    /// </summary>
    public class StyleSheet : CollectionBase
    {
        /// <summary>
        /// Gets a style set by index.
        /// </summary>
        public StyleCollection this[int index]
        {
            get { return (StyleCollection)List[index]; }
        }

        /// <summary>
        /// Adds a style set.
        /// </summary>
        public int Add(StyleCollection styles)
        {
            return List.Add(styles);
        }
    }
}
