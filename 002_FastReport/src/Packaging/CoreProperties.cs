using System;
using System.IO;
using FastReport.Export;
using FastReport.Export.OoXML;
using OoXmlPackage;

namespace Packaging
{
    /// <summary>
    /// The package's core properties part (docProps/core.xml): title, author, dates.
    /// </summary>
    internal class CoreProperties : PackagePart
    {
        /// <inheritdoc/>
        public override string FileName
        {
            // The path is fixed, so a package can hold only one of these parts.
            get { return "docProps/core.xml"; }
        }

        /// <inheritdoc/>
        public override string RelationType()
        {
            return "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
        }

        /// <inheritdoc/>
        public override string ContentType()
        {
            return "application/vnd.openxmlformats-package.core-properties+xml";
        }

        /// <summary>
        /// Returns the type the package's relationship to this part has.
        /// </summary>
        public string GetContentTypeString()
        {
            // This returns the relationship type, the same value as RelationType(), not
            // ContentType().
            return RelationType();
        }

        /// <summary>
        /// Writes the part, filled from the report's information.
        /// </summary>
        public void AddToPackage(OOExportBase export)
        {
            FastReport.Report report = export.Report;
            // One UTC value in whole seconds with a Z suffix is used for both created and
            // modified.
            string now = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'");
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
            ExportUtils.WriteLine(stream, "<cp:coreProperties xmlns:cp=\"http://schemas.openxmlformats.org/package/2006/metadata/core-properties\" " +
                "xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:dcterms=\"http://purl.org/dc/terms/\" " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
            // The report name and author are escaped since they are free text. A null value
            // becomes empty.
            ExportUtils.WriteLine(stream, "<dc:title>" + EscapeXml(report.ReportInfo.Name) + "</dc:title>");
            ExportUtils.WriteLine(stream, "<dc:creator>" + EscapeXml(report.ReportInfo.Author) + "</dc:creator>");
            ExportUtils.WriteLine(stream, "<dcterms:created xsi:type=\"dcterms:W3CDTF\">" + now + "</dcterms:created>");
            ExportUtils.WriteLine(stream, "<dcterms:modified xsi:type=\"dcterms:W3CDTF\">" + now + "</dcterms:modified>");
            ExportUtils.WriteLine(stream, "</cp:coreProperties>");
            stream.Position = 0;
            export.GetZipArchive().AddStream(FileName, stream);
        }
    }
}
