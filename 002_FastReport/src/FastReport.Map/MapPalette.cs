namespace FastReport.Map
{
    /// <summary>
    /// The color palettes of map layers.
    /// </summary>
    public enum MapPalette
    {
        /// <summary>No palette.</summary>
        None,
        /// <summary>Light colors.</summary>
        Light,
        /// <summary>Pastel colors.</summary>
        Pastel,
        /// <summary>Shades of gray.</summary>
        Grayscale,
        /// <summary>Earth colors.</summary>
        Earth,
        /// <summary>Sea colors.</summary>
        Sea,
        /// <summary>Bright colors.</summary>
        Bright
    }
}
