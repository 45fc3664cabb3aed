namespace FastReport.Barcode
{
    /// <summary>
    /// The error correction levels of a QR code.
    /// </summary>
    public enum QRCodeErrorCorrection
    {
        /// <summary>About 7% may be lost.</summary>
        L,
        /// <summary>About 15% may be lost.</summary>
        M,
        /// <summary>About 25% may be lost.</summary>
        Q,
        /// <summary>About 30% may be lost.</summary>
        H
    }
}
