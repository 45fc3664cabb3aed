/*
 * Builds the FixedDocument part of an XPS package. Page exporters are registered with AddPart.
 * WriteManifest then writes one PageContent entry per registered page, in registration order, and
 * adds the XML to the zip under FileName. Pages added after WriteManifest is called do not appear
 * in the written part.
 */
using System.IO;
using FastReport.Export;
using FastReport.Format;
using System;
using System.Collections;
using FastReport.Export.OoXML;

namespace XpsExport
{
    internal class XpsManifestWriter : OoXmlPackage.PackagePart
    {
        /// <summary>
        /// Holds XpsPageExporter objects in the order their pages appear in the document.
        /// </summary>
        private ArrayList properties;

        #region Properties

        public override string RelationType()
        {
            return null;
        }

        public override string ContentType()
        {
            return null;
        }

        public override String FileName
        {
            get
            {
                return "/Documents/1/FixedDocument.fdoc";
            }
        }

        #endregion // Properties

        internal void AddPart(XpsPageExporter part)
        {
            properties.Add(part);
        }

        internal void WriteManifest(XPSExport package)
        {
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, "<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            ExportUtils.WriteLine(stream, "<FixedDocument xmlns=\"http://schemas.microsoft.com/xps/2005/06\">");
            foreach (XpsPageExporter p in properties)
            {
                // Each page file name goes through EscapeXml before it is placed in the quoted
                // Source attribute.
                ExportUtils.WriteLine(stream, "  <PageContent Source=\"" + EscapeXml(p.FileName) + "\"/>");
            }
            ExportUtils.WriteLine(stream, "</FixedDocument>");
            // Rewinds so the archive reads the XML from the start.
            stream.Position = 0;
            package.GetZipArchive().AddStream(ExportUtils.NormalizeZipPath(this.FileName), stream);
        }


        internal XpsManifestWriter()
        {
            properties = new ArrayList();
        }
    }
}
