/*
 * Writes the package-level relationships part, which points a reader to the extended properties,
 * thumbnail, core properties and main document parts. ExportRelations writes the XML lines into a
 * memory stream, rewinds it and adds it to the export's zip archive under the normalized FileName.
 * RelationType and ContentType both return the part's own path.
 */
using System;
using System.IO;
using global::FastReport.Export;

internal class PackageRelationsExport : OoXmlPackage.PackagePart
{
    public override string RelationType()
    {
        return "/_rels/.rels";
    }

    public override string ContentType()
    {
        return "/_rels/.rels";
    }

    public override string FileName
    {
        get
        {
            return "_rels/.rels";
        }
    }

    public void ExportRelations(FastReport.Export.OoXML.OOExportBase ooXMLExport)
    {
        var ms = new MemoryStream();

        ExportUtils.WriteLine(ms, "<?xml version=\"1.0\" encoding=\"utf-8\"?>");
        ExportUtils.WriteLine(ms, "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
        // Relationship ids only need to be unique within this part, so their order here has no
        // effect.
        ExportUtils.WriteLine(ms, "<Relationship Id =\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties\" Target=\"docProps/app.xml\" />");
        ExportUtils.WriteLine(ms, "<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/thumbnail\" Target=\"docProps/thumbnail.jpeg\" />");
        ExportUtils.WriteLine(ms, "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties\" Target=\"docProps/core.xml\" />");
        ExportUtils.WriteLine(ms, "<Relationship Id=\"rId4\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\" />");
        ExportUtils.WriteLine(ms, "</Relationships>");

        // Writing leaves the position at the end, so it is reset to zero before the stream is
        // handed to the archive.
        ms.Position = 0;
        ooXMLExport.GetZipArchive().AddStream(ExportUtils.NormalizeZipPath(FileName), ms);
    }
}
