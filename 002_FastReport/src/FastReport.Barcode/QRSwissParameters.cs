namespace FastReport.Barcode
{
    /// <summary>
    /// The data of a Swiss QR bill.
    /// </summary>
    public class QRSwissParameters
    {
        /// <summary>Creditor's account.</summary>
        public Iban Iban { get; set; }
        /// <summary>Creditor.</summary>
        public Contact Creditor { get; set; }
        /// <summary>Payment reference.</summary>
        public Reference Reference { get; set; }
        /// <summary>First alternative procedure.</summary>
        public string AlternativeProcedure1 { get; set; }
        /// <summary>Second alternative procedure.</summary>
        public string AlternativeProcedure2 { get; set; }
        /// <summary>Message and bill information.</summary>
        public AdditionalInformation AdditionalInformation { get; set; }
        /// <summary>Amount, none when open.</summary>
        public decimal? Amount { get; set; }
        /// <summary>Currency.</summary>
        public Currency? Currency { get; set; }
        /// <summary>Ultimate debtor, none when open.</summary>
        public Contact Debitor { get; set; }
    }
}
