using System.IO;
using FastReport.Export;
using FastReport.Format;
using System;
using System.Collections;
using FastReport.Export.OoXML;
using XpsExport2;

namespace XpsExport
{
    internal class XpsManifestWriter : OoXmlPackage.ExportBase2
    {
        private ArrayList properties;

        #region Properties

        public override string RelationshipType
        {
            get
            {
                return null;
            }
        }

        public override string DefaultExtension
        {
            get
            {
                return null;
            }
        }

        public override String FileName
        {
            get
            {
                return "/fontlist.xml";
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
            ExportUtils.PrintElement(stream, "<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            ExportUtils.PrintElement(stream, "<FontList xmlns=\"http://schemas.microsoft.com/xps/2005/06/fontlist\">");
            foreach (XpsPageExporter p in properties)
            {
                ExportUtils.PrintElement(stream, "  <Font xml:lang=\"und\" Id=\"" + EscapeXml(p.FileName) + "\"/>");
            }
            ExportUtils.PrintElement(stream, "</FontList>");
            stream.Position = 0;
            package.Package.AddStream(ExportUtils.GetAbsolutePath(this.FileName), stream);
        }


        internal XpsManifestWriter()
        {
            properties = new ArrayList();
        }
    }
}
