// Stands in for FastReport.DevComponents.DotNetBar (a third-party WinForms UI library that cannot be had).
using System;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Asks the application for one of the library's own texts.</summary>
    public class LocalizeEventArgs : EventArgs
    {
        /// <summary>Gets the key of the text.</summary>
        public string Key { get; private set; }

        /// <summary>Gets or sets the text to use.</summary>
        public string LocalizedValue { get; set; }

        /// <summary>Gets or sets whether LocalizedValue was given.</summary>
        public bool Handled { get; set; }

        internal LocalizeEventArgs(string key, string value)
        {
            Key = key;
            LocalizedValue = value;
        }
    }
}
