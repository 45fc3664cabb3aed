namespace FastReport.Barcode
{
    /// <summary>
    /// Currencies of a Swiss QR bill.
    /// </summary>
    public enum Currency
    {
        /// <summary>Swiss franc.</summary>
        CHF,
        /// <summary>Euro.</summary>
        EUR
    }
}
