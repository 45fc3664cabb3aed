namespace FastReport.Utils
{
    /// <summary>
    /// The visual styles of the user interface.
    /// </summary>
    public enum UIStyle
    {
        /// <summary>Visual Studio 2005.</summary>
        VisualStudio2005,
        /// <summary>Office 2003.</summary>
        Office2003,
        /// <summary>Office 2007, blue.</summary>
        Office2007Blue,
        /// <summary>Office 2007, silver.</summary>
        Office2007Silver,
        /// <summary>Office 2007, black.</summary>
        Office2007Black,
        /// <summary>Vista glass.</summary>
        VistaGlass,
        /// <summary>Visual Studio 2010.</summary>
        VisualStudio2010,
        /// <summary>Office 2013.</summary>
        Office2013,
        /// <summary>Visual Studio 2012 light.</summary>
        VisualStudio2012Light
    }
}
