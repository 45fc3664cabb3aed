using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// A drawing surface that text is measured on.
    /// </summary>
    public interface IGraphics
    {
        /// <summary>Gets the GDI+ surface.</summary>
        Graphics Graphics { get; }
    }
}
