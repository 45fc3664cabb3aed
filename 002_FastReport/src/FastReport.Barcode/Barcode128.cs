namespace FastReport.Barcode
{
    /// <summary>
    /// The Code 128 barcode.
    /// </summary>
    public class Barcode128 : LinearBarcodeBase
    {
        /// <summary>
        /// Gets or sets whether the code sets are chosen automatically.
        /// </summary>
        public bool AutoEncode { get; set; } = true;
    }
}
