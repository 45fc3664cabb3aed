namespace FastReport.Barcode
{
    /// <summary>
    /// The base of two-dimensional barcodes.
    /// </summary>
    public abstract class Barcode2DBase : BarcodeBase
    {
    }
}
