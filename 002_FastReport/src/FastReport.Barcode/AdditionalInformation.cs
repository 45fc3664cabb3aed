namespace FastReport.Barcode
{
    /// <summary>
    /// The unstructured message and the bill information of a Swiss QR bill.
    /// </summary>
    public class AdditionalInformation
    {
        /// <summary>Unstructured message.</summary>
        public string UnstructuredMessage;
        /// <summary>Bill information.</summary>
        public string BillInformation;

        /// <summary>
        /// Creates the information.
        /// </summary>
        public AdditionalInformation(string unstructuredMessage, string billInformation)
        {
            UnstructuredMessage = unstructuredMessage;
            BillInformation = billInformation;
        }
    }
}
