namespace FastReport.Barcode
{
    /// <summary>
    /// The payment reference of a Swiss QR bill.
    /// </summary>
    public class Reference
    {
        /// <summary>
        /// Kind of reference.
        /// </summary>
        public enum ReferenceType
        {
            /// <summary>QR reference.</summary>
            QRR,
            /// <summary>Creditor reference (ISO 11649).</summary>
            SCOR,
            /// <summary>No reference.</summary>
            NON
        }

        /// <summary>
        /// Kind of reference text.
        /// </summary>
        public enum ReferenceTextType
        {
            /// <summary>QR reference.</summary>
            QrReference,
            /// <summary>Creditor reference (ISO 11649).</summary>
            CreditorReferenceIso11649
        }

        /// <summary>The kind of reference.</summary>
        public ReferenceType RefType;
        /// <summary>The reference, empty when none.</summary>
        public string ReferenceText = "";

        /// <summary>
        /// Creates a reference without text.
        /// </summary>
        public Reference(ReferenceType type)
        {
            RefType = type;
        }

        /// <summary>
        /// Creates a reference with its text.
        /// </summary>
        public Reference(ReferenceType type, string reference, ReferenceTextType? textType)
        {
            RefType = type;
            ReferenceText = reference.Replace(" ", "");
        }
    }
}
