using System;
using Fi3w8iw1O3nUVPjfKn1;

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
        /// <summary>Mobile phone.</summary>
        public string Info1;
        /// <summary>Organization.</summary>
        public string Info2;
        /// <summary>Region.</summary>
        public string Info3;
        /// <summary>E-mail.</summary>
        public string Email;
        /// <summary>Work phone.</summary>
        public string Phone;
        /// <summary>Zip code.</summary>
        public string ZipCode;
        /// <summary>Title.</summary>
        public string Receiver;
        /// <summary>Web site.</summary>
        public string Website;
        /// <summary>House number.</summary>
        public string HouseNumber;
        /// <summary>Street.</summary>
        public string Street;
        /// <summary>Country.</summary>
        public string Country;
        /// <summary>City.</summary>
        public string City;

        /// <inheritdoc/>
        public override string Serialize()
        {
            return "BEGIN:VCARD\nVERSION:3.0\nN:" + Contact + ";" + Name + "\nFN:" + Name + " " + Contact +
                "\nTITLE:" + Receiver + "\nORG:" + Info2 + "\nURL:" + Website + "\nEMAIL;TYPE=INTERNET:" + Email +
                "\nTEL;TYPE=CELL:" + Info1 + "\nTEL;TYPE=WORK:" + Phone + "\nADR:;;" + Street + " " + HouseNumber +
                ";" + City + ";" + Info3 + ";" + ZipCode + ";" + Country + "\nEND:VCARD";
        }

        /// <inheritdoc/>
        public override void Deserialize(string data)
        {
            foreach (string line in data.Split('\n'))
            {
                int i = line.IndexOf(':');
                if (i < 0)
                    continue;
                string value = line.Substring(i + 1);
                string[] parts = value.Split(';');
                switch (line.Substring(0, i))
                {
                    case "N": Contact = parts[0]; Name = parts.Length > 1 ? parts[1] : ""; break;
                    case "TITLE": Receiver = value; break;
                    case "ORG": Info2 = value; break;
                    case "URL": Website = value; break;
                    case "EMAIL;TYPE=INTERNET": Email = value; break;
                    case "TEL;TYPE=CELL": Info1 = value; break;
                    case "TEL;TYPE=WORK": Phone = value; break;
                    case "ADR":
                        int space = parts[2].LastIndexOf(' ');
                        Street = space < 0 ? parts[2] : parts[2].Substring(0, space);
                        HouseNumber = space < 0 ? "" : parts[2].Substring(space + 1);
                        City = parts[3];
                        Info3 = parts[4];
                        ZipCode = parts[5];
                        Country = parts[6];
                        break;
                }
            }
        }
    }
}
