namespace FastReport.Barcode
{
    /// <summary>
    /// A party of a Swiss QR bill (structured address).
    /// </summary>
    public class Contact
    {
        /// <summary>Name.</summary>
        public string Name;
        /// <summary>Zip code.</summary>
        public string ZipCode;
        /// <summary>Town.</summary>
        public string City;
        /// <summary>Two-letter country code.</summary>
        public string Country;
        /// <summary>Street or post box.</summary>
        public string Street;
        /// <summary>House number.</summary>
        public string HouseNumber;

        /// <summary>
        /// Creates the party.
        /// </summary>
        public Contact(string name, string zipCode, string city, string country, string street, string houseNumber)
        {
            Name = name;
            ZipCode = zipCode;
            City = city;
            Country = country;
            Street = street;
            HouseNumber = houseNumber;
        }

        /// <summary>
        /// Returns the party's lines of the bill: address type S, name, street, house, zip, town, country.
        /// </summary>
        public override string ToString()
        {
            return "S\r\n" + Name + "\r\n" + Street + "\r\n" + HouseNumber + "\r\n" + ZipCode + "\r\n" + City + "\r\n" + Country + "\r\n";
        }
    }
}
