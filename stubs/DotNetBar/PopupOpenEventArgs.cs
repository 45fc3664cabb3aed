// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Data of the PopupOpen event.</summary>
    public class PopupOpenEventArgs : EventArgs
    {
    }
}
