using System;
using System.Globalization;
using App.Messages;
using FastReport.Barcode;

namespace FastReport
{
    /// <summary>
    /// Swiss QR bill payload (SPC, version 0200).
    /// </summary>
    public class SepaPaymentBarcode : MessageBase
    {
        /// <summary>
        /// The bill's data.
        /// </summary>
        public QRSwissParameters Parameters;

        /// <summary>
        /// Creates the payload of the bill.
        /// </summary>
        public SepaPaymentBarcode(QRSwissParameters parameters)
        {
            Parameters = parameters;
        }

        /// <summary>
        /// Creates the payload read from the barcode's text.
        /// </summary>
        public SepaPaymentBarcode(string data) : base(data)
        {
        }

        /// <inheritdoc/>
        public override string Serialize()
        {
            // Fields are written as CRLF-separated lines in a fixed order, because Deserialize
            // reads each one back by its line index.
            QRSwissParameters p = Parameters;
            // A missing amount leaves its line empty, and 12.5 is written as "12.50" whatever the
            // culture. A missing debitor becomes seven empty lines, so the reference stays on the
            // same index.
            return "SPC\r\n0200\r\n1\r\n" + p.Iban.Value + "\r\n" + p.Creditor + "\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                (p.Amount.HasValue ? p.Amount.Value.ToString("0.00", CultureInfo.InvariantCulture) : "") + "\r\n" + p.Currency + "\r\n" +
                (p.Debitor != null ? p.Debitor.ToString() : "\r\n\r\n\r\n\r\n\r\n\r\n\r\n") +
                p.Reference.RefType + "\r\n" + p.Reference.ReferenceText + "\r\n" + p.AdditionalInformation.UnstructuredMessage +
                "\r\nEPD\r\n" + p.AdditionalInformation.BillInformation + "\r\n" + p.AlternativeProcedure1 + "\r\n" + p.AlternativeProcedure2;
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            // StringSplitOptions.None keeps empty lines so indices hold. Fewer than 34 lines
            // throws IndexOutOfRangeException.
            string[] l = data.Split(new string[] { "\r\n" }, StringSplitOptions.None);
            // A fifth IBAN character '3' marks a QR-IBAN. Empty amount or debitor name lines give
            // null, and an unknown currency or reference type name makes Enum.Parse throw.
            Parameters = new QRSwissParameters()
            {
                Iban = new Iban(l[3], l[3].Length > 5 && l[3][4] == '3' ? Iban.IbanType.QrIban : Iban.IbanType.Iban),
                Creditor = new Contact(l[5], l[8], l[9], l[10], l[6], l[7]),
                Amount = l[18] == "" ? (decimal?)null : decimal.Parse(l[18], CultureInfo.InvariantCulture),
                Currency = (Currency)Enum.Parse(typeof(Currency), l[19]),
                Debitor = l[21] == "" ? null : new Contact(l[21], l[24], l[25], l[26], l[22], l[23]),
                Reference = new Reference((Reference.ReferenceType)Enum.Parse(typeof(Reference.ReferenceType), l[27]), l[28], null),
                AdditionalInformation = new AdditionalInformation(l[29], l[31]),
                AlternativeProcedure1 = l[32],
                AlternativeProcedure2 = l[33]
            };
        }
    }
}
