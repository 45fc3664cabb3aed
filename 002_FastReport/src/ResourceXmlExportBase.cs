/*
 * Loads an embedded XML resource, sets the default run language under w:docDefaults, and stores
 * the result in the export's zip archive under the subclass's FileName. The subclass picks the
 * resource, and this base supplies the locale handling and the archive write.
 */
using System.Reflection;
using System.IO;

internal abstract class ResourceXmlExportBase : OoXmlPackage.PackagePart
{
    protected void EmbedResourceXml(global::FastReport.Export.OoXML.OOExportBase ooXMLExport, string resourceName)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        string[] names = assembly.GetManifestResourceNames();
        using (System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName))
        {
            global::FastReport.Utils.XmlDocument xml = new global::FastReport.Utils.XmlDocument();
            xml.Load(stream);
            global::FastReport.Utils.XmlItem item = xml.Root.FindItem("w:docDefaults").FindItem("w:rPrDefault").FindItem("w:rPr").FindItem("w:lang");
            // The export must be a Word2007Export: the as cast gives null otherwise, and reading
            // Locale then throws. w:val takes the report locale name unless a locale is set and
            // ExportLocale is on.
            if ((ooXMLExport as global::FastReport.Export.OoXML.Word2007Export).Locale == null || !(ooXMLExport as global::FastReport.Export.OoXML.Word2007Export).ExportLocale)
                item.SetProp("w:val", global::FastReport.Utils.Res.LocaleName);
            else
                item.SetProp("w:val", (ooXMLExport as global::FastReport.Export.OoXML.Word2007Export).Locale.Name);
            // The East Asian language always follows the report locale, whatever was chosen for
            // w:val.
            item.SetProp("w:eastAsia", global::FastReport.Utils.Res.LocaleName);

            MemoryStream ms = new MemoryStream();
            xml.Save(ms);
            // Rewinds the saved stream so the archive gets the XML from its start. The using block
            // closes the resource stream, while this one is left open for the archive.
            ms.Position = 0;
            ooXMLExport.GetZipArchive().AddStream(global::FastReport.Export.ExportUtils.NormalizeZipPath(FileName), ms);
        }
    }

}
