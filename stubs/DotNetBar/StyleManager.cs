// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System.ComponentModel;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Holds the application-wide style.</summary>
    public class StyleManager : Component
    {
        /// <summary>Gets or sets the application-wide style.</summary>
        public static eStyle Style { get; set; }
    }
}
