namespace FastReport.Import.RDL
{
    /// <summary>
    /// Pixels in one unit of size.
    /// </summary>
    public static class SizeUnitsP
    {
        /// <summary>
        /// Pixels in a millimeter.
        /// </summary>
        public const float Millimeter = FastReport.Utils.Units.Millimeters;
    }
}
