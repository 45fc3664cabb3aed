namespace FastReport.Utils
{
    /// <summary>
    /// The number of report pixels in one unit of measure.
    /// </summary>
    public static class Units
    {
        /// <summary>Pixels in a millimeter.</summary>
        public const float Millimeters = 3.78f;
        /// <summary>Pixels in a centimeter.</summary>
        public const float Centimeters = 37.8f;
        /// <summary>Pixels in an inch.</summary>
        public const float Inches = 96;
        /// <summary>Pixels in a tenth of an inch.</summary>
        public const float TenthsOfInch = 9.6f;
        /// <summary>Pixels in a hundredth of an inch.</summary>
        public const float HundrethsOfInch = 0.96f;
    }
}
