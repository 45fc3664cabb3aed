using System.Drawing;

namespace FastReport
{
    /// <summary>
    /// An object whose text the preview's Find searches.
    /// </summary>
    public interface ISearchable
    {
        /// <summary>
        /// Returns the places of the text in the object's text, or null when it isn't there.
        /// </summary>
        CharacterRange[] SearchText(string text, bool matchCase, bool wholeWord);
    }
}
