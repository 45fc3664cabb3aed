using System.IO;
using FastReport.Export;
using FastReport.Export.OoXML;

namespace OoXmlPackage
{
    /// <summary>
    /// A part of a package whose XML is given whole.
    /// </summary>
    internal class XmlPart : PackagePart
    {
        private string fileName;
        private string relationType;
        private string contentType;
        private string xml;

        /// <inheritdoc/>
        public override string FileName
        {
            get { return fileName; }
        }

        /// <inheritdoc/>
        public override string RelationType()
        {
            return relationType;
        }

        /// <inheritdoc/>
        public override string ContentType()
        {
            return contentType;
        }

        /// <summary>
        /// Stores the part in the package.
        /// </summary>
        public void Export(OOExportBase export)
        {
            // The declaration is written first, so xml must not carry one of its own.
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
            ExportUtils.Write(stream, xml);
            stream.Position = 0;
            // Only the part itself is stored here. Its .rels part is written separately by
            // CreateRelationForPage.
            export.GetZipArchive().AddStream(fileName, stream);
        }

        /// <summary>
        /// Initializes a part.
        /// </summary>
        public XmlPart(string fileName, string relationType, string contentType, string xml)
        {
            this.fileName = fileName;
            this.relationType = relationType;
            this.contentType = contentType;
            this.xml = xml;
        }
    }
}
