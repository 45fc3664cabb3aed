namespace FastReport.Utils
{
    /// <summary>
    /// A name/value pair of an <see cref="XmlItem"/>.
    /// </summary>
    public struct XmlProperty
    {
        /// <summary>
        /// The property name.
        /// </summary>
        public string Key;

        /// <summary>
        /// The property value.
        /// </summary>
        public string Value;

        /// <summary>
        /// Creates a property with the given name and value.
        /// </summary>
        public static XmlProperty Create(string key, string value)
        {
            XmlProperty result = new XmlProperty();
            result.Key = key;
            result.Value = value;
            return result;
        }
    }
}
