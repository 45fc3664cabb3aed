namespace FastReport.Barcode
{
    /// <summary>
    /// The QR code.
    /// </summary>
    public class BarcodeQR : Barcode2DBase
    {
        /// <summary>
        /// Gets or sets the error correction level.
        /// </summary>
        public QRCodeErrorCorrection ErrorCorrection { get; set; } = QRCodeErrorCorrection.L;

        /// <summary>
        /// Gets or sets whether a quiet zone is drawn around the code.
        /// </summary>
        public bool QuietZone { get; set; } = true;
    }
}
