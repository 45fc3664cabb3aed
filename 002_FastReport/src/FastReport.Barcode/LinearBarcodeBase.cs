namespace FastReport.Barcode
{
    /// <summary>
    /// The base of one-dimensional barcodes.
    /// </summary>
    public abstract class LinearBarcodeBase : BarcodeBase
    {
        /// <summary>
        /// Gets or sets the ratio of wide bars to narrow ones.
        /// </summary>
        public float WideBarRatio { get; set; } = 2;

        /// <summary>
        /// Gets or sets whether the check digit is calculated.
        /// </summary>
        public bool CalcCheckSum { get; set; } = true;
    }
}
