namespace FastReport.Utils
{
    /// <summary>
    /// The units of measure of a report page.
    /// </summary>
    public enum PageUnits
    {
        /// <summary>Millimeters.</summary>
        Millimeters,
        /// <summary>Centimeters.</summary>
        Centimeters,
        /// <summary>Inches.</summary>
        Inches,
        /// <summary>Hundredths of an inch.</summary>
        HundrethsOfInch
    }
}
