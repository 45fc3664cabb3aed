namespace OoXmlPackage
{
    /// <summary>
    /// An external target of a relationship (a hyperlink's address), referred to but not stored in the package.
    /// </summary>
    internal class XmlString : PackagePart
    {
        private string target;

        /// <inheritdoc/>
        public override string FileName
        {
            // The address acts as the path. It becomes the relationship Target and is the key
            // IsResourceAdded matches duplicates on.
            get { return target; }
        }

        /// <inheritdoc/>
        public override string RelationType()
        {
            return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
        }

        /// <inheritdoc/>
        public override string ContentType()
        {
            // There is no content type, since the target is never stored in the package.
            return null;
        }

        /// <summary>
        /// Initializes a target with the given address.
        /// </summary>
        public XmlString(string target)
        {
            this.target = target;
        }
    }
}
