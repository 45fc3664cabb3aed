internal class WordSettingsExport : ResourceXmlExportBase
{
    public override string RelationsFileName()
    {
        return "/word/_rels/styles.xml.rels";
    }

    public override string ContentType()
    {
        return "/word/styles.xml";
    }


    public override string FileName
    {
        get { return "word/styles.xml"; }
    }

    public void ExportResource(FastReport.Export.OoXML.OOExportBase ooXMLExport)
    {
        EmbedResourceXml(ooXMLExport, "FastReport.Export.OoXML.Resources.StylePattern2007.xml");
    }
}
