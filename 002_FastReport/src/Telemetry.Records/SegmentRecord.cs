using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using App.Messages;

namespace Telemetry.Records
{
    /// <summary>
    /// Russian payment slip payload (ST00012): the numbered segments are its fields in the format's order.
    /// </summary>
    public class SegmentRecord : MessageBase
    {
        /// <summary>
        /// Key i names the field numbered i: Segment for text, Timestamp for dates. Position 35 has
        /// neither, so it is skipped both ways.
        /// </summary>
        private static readonly string[] keys = { "Name", "PersonalAcc", "BankName", "BIC", "CorrespAcc", "Sum", "Purpose",
            "PayeeINN", "PayerINN", "DrawerStatus", "KPP", "CBC", "OKTMO", "PaytReason", "TaxPeriod", "DocNo", "DocDate",
            "TaxPaytKind", "LastName", "FirstName", "MiddleName", "PayerAddress", "PersonalAccount", "DocIdx", "PensAcc",
            "Contract", "PersAcc", "Flat", "Phone", "PayerIdType", "PayerIdNum", "ChildFio", "BirthDate", "PaymTerm",
            "PaymPeriod", "Category", "ServiceName", "CounterId", "CounterVal", "QuittId", "QuittDate", "InstNum",
            "ClassNum", "SpecFio", "AddAmount", "RuleId", "ExecId", "RegType", "UIN", "TechCode" };

#pragma warning disable 1591
        public string Segment01, Segment02, Segment03, Segment04, Segment05, Segment06, Segment07, Segment08, Segment09, Segment10,
            Segment11, Segment12, Segment13, Segment14, Segment15, Segment16, Segment18, Segment19, Segment20, Segment21,
            Segment22, Segment23, Segment24, Segment25, Segment26, Segment27, Segment28, Segment29, Segment30, Segment31,
            Segment32, Segment36, Segment37, Segment38, Segment39, Segment40, Segment42, Segment43, Segment44, Segment45,
            Segment46, Segment47, Segment48, Segment49, Segment50;
        public DateTime Timestamp17, Timestamp33, Timestamp34, Timestamp41;
#pragma warning restore 1591

        private FieldInfo GetField(int n)
        {
            return GetType().GetField("Segment" + n.ToString("d2")) ?? GetType().GetField("Timestamp" + n.ToString("d2"));
        }

        /// <inheritdoc/>
        public override string Serialize()
        {
            // For example, Segment01 "A" and Segment06 "100" give "ST00012|Name=A|Sum=100".
            StringBuilder sb = new StringBuilder("ST00012");
            for (int i = 1; i <= keys.Length; i++)
            {
                FieldInfo field = GetField(i);
                object value = field == null ? null : field.GetValue(this);
                if (value is DateTime)
                    value = (DateTime)value == DateTime.MinValue ? null : ((DateTime)value).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                if (!String.IsNullOrEmpty(value as string))
                    sb.Append('|').Append(keys[i - 1]).Append('=').Append(value);
            }
            return sb.ToString();
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            foreach (string part in data.Split('|'))
            {
                // The leading "ST00012" part has no '=' and is skipped, as are unknown keys. The
                // value keeps any later '=' characters.
                int eq = part.IndexOf('=');
                int i = eq < 0 ? -1 : Array.IndexOf(keys, part.Substring(0, eq));
                if (i < 0)
                    continue;
                FieldInfo field = GetField(i + 1);
                if (field == null)
                    continue;
                string value = part.Substring(eq + 1);
                if (field.FieldType == typeof(DateTime))
                    field.SetValue(this, DateTime.ParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture));
                else
                    field.SetValue(this, value);
            }
        }
    }
}
