using System;
using System.IO;
using global::FastReport.Export;

internal class PackageRelationsExport : OoXmlPackage.ExportBase2
{
    public override string RelationsFileName()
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

        ExportUtils.WriteLn(ms, "<?xml version=\"1.0\" encoding=\"utf-8\"?>");
        ExportUtils.WriteLn(ms, "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
        ExportUtils.WriteLn(ms, "<Relationship Id =\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties\" Target=\"docProps/app.xml\" />");
        ExportUtils.WriteLn(ms, "<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/thumbnail\" Target=\"docProps/thumbnail.jpeg\" />");
        ExportUtils.WriteLn(ms, "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties\" Target=\"docProps/core.xml\" />");
        ExportUtils.WriteLn(ms, "<Relationship Id=\"rId4\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\" />");
        ExportUtils.WriteLn(ms, "</Relationships>");

        ms.Position = 0;
        ooXMLExport.Zip().AddStream(ExportUtils.NormalizeZipPath(FileName), ms);
    }
}
