namespace FastReport.Barcode
{
    /// <summary>
    /// The creditor's account of a Swiss QR bill.
    /// </summary>
    public class Iban
    {
        /// <summary>
        /// Kind of account number.
        /// </summary>
        public enum IbanType
        {
            /// <summary>Ordinary IBAN.</summary>
            Iban,
            /// <summary>QR-IBAN.</summary>
            QrIban
        }

        /// <summary>
        /// The account number without spaces.
        /// </summary>
        public string Value;

        /// <summary>
        /// The kind of account number.
        /// </summary>
        public IbanType Type;

        /// <summary>
        /// Creates the account.
        /// </summary>
        public Iban(string iban, IbanType type)
        {
            Value = iban.Replace(" ", "").ToUpper();
            Type = type;
        }
    }
}
