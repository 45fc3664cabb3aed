/// <summary>
/// Supplies the styles part of a Word package: it gives the styles relationship and content types,
/// stores the part at word/styles.xml, and fills it from the embedded style pattern through the
/// base class, which also sets the default language.
/// </summary>
internal class WordSettingsExport : ResourceXmlExportBase
{
    public override string RelationType()
    {
        return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
    }

    public override string ContentType()
    {
        return "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml";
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
