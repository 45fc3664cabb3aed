using System;
using App.Messages;

namespace FastReport
{
    /// <summary>
    /// Business card payload (vCard).
    /// </summary>
    public class AddressQrData : MessageBase
    {
        /// <summary>First name.</summary>
        public string Name;
        /// <summary>Last name.</summary>
        public string Contact;
        /// <summary>Title.</summary>
        public string Info1;
        /// <summary>Company.</summary>
        public string Info2;
        /// <summary>Web site.</summary>
        public string Info3;
        /// <summary>Personal e-mail.</summary>
        public string Email;
        /// <summary>Business e-mail.</summary>
        public string Phone;
        /// <summary>Mobile phone.</summary>
        public string ZipCode;
        /// <summary>Personal phone.</summary>
        public string Receiver;
        /// <summary>Business phone.</summary>
        public string Website;
        /// <summary>Street.</summary>
        public string HouseNumber;
        /// <summary>Zip code.</summary>
        public string Street;
        /// <summary>City.</summary>
        public string Country;
        /// <summary>Country.</summary>
        public string City;

        /// <inheritdoc/>
        public override string Serialize()
        {
            // Null fields concatenate as empty text. Values are not escaped, so a ';' or newline
            // inside a value changes how Deserialize splits it.
            return "BEGIN:VCARD\nVERSION:3.0\nN:" + Contact + ";" + Name + "\nFN:" + Name + " " + Contact +
                "\nTITLE:" + Info1 + "\nORG:" + Info2 + "\nURL:" + Info3 + "\nEMAIL;TYPE=INTERNET:" + Email +
                "\nEMAIL;TYPE=WORK:" + Phone + "\nTEL;TYPE=CELL:" + ZipCode + "\nTEL;TYPE=HOME:" + Receiver +
                "\nTEL;TYPE=WORK:" + Website + "\nADR:;;" + HouseNumber + ";" + Country + ";;" + Street + ";" + City + "\nEND:VCARD";
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            // Keys that are not listed, such as BEGIN, FN and END, are skipped. A "\r" before each
            // "\n" would stay at the end of the value.
            foreach (string line in data.Split('\n'))
            {
                // Only the first colon separates key from value, so values like URLs keep their
                // own colons.
                int i = line.IndexOf(':');
                if (i < 0)
                    continue;
                string value = line.Substring(i + 1);
                string[] parts = value.Split(';');
                // The key keeps its parameters, so "EMAIL;TYPE=WORK" must match exactly.
                switch (line.Substring(0, i))
                {
                    // An N line without a ';' sets Name to "".
                    case "N": Contact = parts[0]; Name = parts.Length > 1 ? parts[1] : ""; break;
                    case "TITLE": Info1 = value; break;
                    case "ORG": Info2 = value; break;
                    case "URL": Info3 = value; break;
                    case "EMAIL;TYPE=INTERNET": Email = value; break;
                    case "EMAIL;TYPE=WORK": Phone = value; break;
                    case "TEL;TYPE=CELL": ZipCode = value; break;
                    case "TEL;TYPE=HOME": Receiver = value; break;
                    case "TEL;TYPE=WORK": Website = value; break;
                    // "ADR:;;h;c;;s;t" splits into seven fields. Indexes 2, 3, 5 and 6 follow the
                    // order Serialize writes them in. A line with fewer fields throws.
                    case "ADR":
                        HouseNumber = parts[2];
                        Country = parts[3];
                        Street = parts[5];
                        City = parts[6];
                        break;
                }
            }
        }
    }
}
