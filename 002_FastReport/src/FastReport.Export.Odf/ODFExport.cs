using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using ExportComponents;
using ExportPages;
using ExportStyles;
using FastReport.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace FastReport.Export.Odf
{
    /// <summary>
    /// The base of the OpenDocument exports: writes the report as a zip package (mimetype stored first,
    /// META-INF/manifest.xml, content.xml, styles.xml, meta.xml and the pictures) holding a spreadsheet
    /// of the report's cells or a text document of its texts.
    /// </summary>
    public abstract class ODFExport : ExportBase
    {
        /// <summary>
        /// The specifications the document follows.
        /// </summary>
        public enum OdfStandard
        {
            /// <summary>OpenDocument 1.2.</summary>
            None,
            /// <summary>OpenDocument 1.0.</summary>
            Odf1_0,
            /// <summary>OpenDocument 1.1.</summary>
            Odf1_1,
            /// <summary>The extended OpenDocument of OpenOffice Writer.</summary>
            Xodt
        }

        private ExportMatrix matrix;

        /// <summary>Gets or sets the kind of document written.</summary>
        public OpenOfficeFormat ExportType { get; set; }

        /// <summary>Gets or sets the specifications followed.</summary>
        public OdfStandard OdfCompliance { get; set; }

        /// <summary>Gets whether the extended OpenDocument is written.</summary>
        public bool IsXOTD
        {
            get { return OdfCompliance == OdfStandard.Xodt; }
        }

        /// <summary>Gets or sets whether pictures are exported.</summary>
        public bool Wysiwyg { get; set; } = true;

        /// <summary>Gets or sets whether each report page starts a new printed page.</summary>
        public bool PageBreaks { get; set; } = true;

        /// <summary>Gets or sets whether the document's language is written.</summary>
        public bool ExportLocale { get; set; }

        /// <summary>Gets or sets the document's language (null: the current culture's).</summary>
        public CultureInfo Locale { get; set; }

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (ODFExportForm form = new ODFExportForm())
                return form.ShowDialog(this);
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            matrix = new ExportMatrix();
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            matrix.AddPage(page);
        }

        private static string Cm(float pixels)
        {
            return ExportUtils.FloatToString(pixels * 2.54 / 96, 3) + "cm";
        }

        private static string Esc(string text)
        {
            return SecurityElement.Escape(text ?? "");
        }

        private static string Paragraph(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string line in text.Replace("\r", "").Split('\n'))
                sb.Append("<text:p>").Append(Esc(line)).Append("</text:p>");
            return sb.ToString();
        }

        private static void AddEntry(ZipOutputStream zip, string name, byte[] data, bool stored)
        {
            ZipEntry entry = new ZipEntry(name) { CompressionMethod = stored ? CompressionMethod.Stored : CompressionMethod.Deflated, Size = data.Length };
            if (stored)
            {
                ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
                crc.Update(data);
                entry.Crc = crc.Value;
            }
            zip.PutNextEntry(entry);
            zip.Write(data, 0, data.Length);
            zip.CloseEntry();
        }

        private static string StyleProperties(FontSource style)
        {
            string border = "";
            foreach (BorderLines side in new BorderLines[] { BorderLines.Left, BorderLines.Top, BorderLines.Right, BorderLines.Bottom })
            {
                if ((style.Border.Lines & side) != 0)
                    border += " fo:border-" + side.ToString().ToLower() + "=\"" + ExportUtils.FloatToString(style.Border.Width * 0.75) + "pt solid " + ExportUtils.GetHtmlColor(style.Border.Color) + "\"";
            }
            string fill = style.FillColor.A == 0 ? "transparent" : ExportUtils.GetHtmlColor(style.FillColor);
            string align = style.HorzAlign == HorzAlign.Center ? "center" : style.HorzAlign == HorzAlign.Right ? "end" : style.HorzAlign == HorzAlign.Justify ? "justify" : "start";
            return "<style:table-cell-properties fo:background-color=\"" + fill + "\" style:vertical-align=\"" +
                (style.VertAlign == VertAlign.Center ? "middle" : style.VertAlign.ToString().ToLower()) + "\"" + border + "/>" +
                "<style:paragraph-properties fo:text-align=\"" + align + "\"/>" +
                "<style:text-properties fo:font-family=\"" + Esc(style.Font.Name) + "\" fo:font-size=\"" + ExportUtils.FloatToString(style.Font.SizeInPoints) + "pt\"" +
                (style.Font.Bold ? " fo:font-weight=\"bold\"" : "") + (style.Font.Italic ? " fo:font-style=\"italic\"" : "") +
                " fo:color=\"" + ExportUtils.GetHtmlColor(style.TextColor) + "\"/>";
        }

        private static string PictureName(ExportComponent c)
        {
            return "Pictures/" + c.GetImageHash().Replace('/', '_').Replace('+', '-').TrimEnd('=') + ".png";
        }

        private string Picture(ExportComponent c, List<string> pictures)
        {
            string name = PictureName(c);
            if (!pictures.Contains(name))
                pictures.Add(name);
            return "<draw:frame draw:name=\"" + Esc(c.Name) + "\" text:anchor-type=\"" + (ExportType == OpenOfficeFormat.Spreadsheet ? "paragraph" : "as-char") +
                "\" svg:width=\"" + Cm(c.Width) + "\" svg:height=\"" + Cm(c.Height) + "\"><draw:image xlink:href=\"" + name +
                "\" xlink:type=\"simple\" xlink:show=\"embed\" xlink:actuate=\"onLoad\"/></draw:frame>";
        }

        private string Spreadsheet(ExportPage page, StringBuilder styles, List<string> pictures)
        {
            StringBuilder body = new StringBuilder("<office:spreadsheet><table:table table:name=\"" + Esc(page.pages[0].Name) + "\">");
            for (int i = 0; i < page.Width - 1; i++)
            {
                styles.Append("<style:style style:name=\"co" + i + "\" style:family=\"table-column\"><style:table-column-properties style:column-width=\"" + Cm(page.GetColumnX(i + 1) - page.GetColumnX(i)) + "\"/></style:style>");
                body.Append("<table:table-column table:style-name=\"co" + i + "\"/>");
            }
            int pageBreak = 0;
            for (int j = 0; j < page.Height - 1; j++)
            {
                string breakBefore = "";
                if (page.GetRowY(j) >= page.GetPageBreakPosition(pageBreak))
                {
                    pageBreak++;
                    breakBefore = PageBreaks ? " fo:break-before=\"page\"" : "";
                }
                styles.Append("<style:style style:name=\"ro" + j + "\" style:family=\"table-row\"><style:table-row-properties style:row-height=\"" + Cm(page.GetRowY(j + 1) - page.GetRowY(j)) + "\"" + breakBefore + "/></style:style>");
                body.Append("<table:table-row table:style-name=\"ro" + j + "\">");
                for (int i = 0; i < page.Width - 1; i++)
                {
                    int index = page.GetCellIndex(i, j);
                    int x, y, colSpan, rowSpan;
                    if (index == -1)
                    {
                        body.Append("<table:table-cell/>");
                        continue;
                    }
                    page.GetCellBounds(index, out x, out y, out colSpan, out rowSpan);
                    if (x != i || y != j)
                    {
                        body.Append("<table:covered-table-cell/>");
                        continue;
                    }
                    ExportComponent c = page.GetComponent(index);
                    body.Append("<table:table-cell table:style-name=\"ce" + c.GetStyleIndex() + "\" table:number-columns-spanned=\"" + colSpan + "\" table:number-rows-spanned=\"" + rowSpan + "\"");
                    if (c.IsNumeric())
                        body.Append(" office:value-type=\"float\" office:value=\"" + ((decimal)c.Value).ToString(CultureInfo.InvariantCulture) + "\">");
                    else
                        body.Append(" office:value-type=\"string\">");
                    if (!c.IsValueCell() && Wysiwyg)
                        body.Append(Picture(c, pictures));
                    body.Append(Paragraph(c.Text)).Append("</table:table-cell>");
                }
                body.Append("</table:table-row>");
            }
            return body.Append("</table:table></office:spreadsheet>").ToString();
        }

        private string TextDocument(ExportPage page, List<string> pictures)
        {
            StringBuilder body = new StringBuilder("<office:text>");
            int pageBreak = 0;
            for (int n = 0; n < page.GetComponentCount(); n++)
            {
                ExportComponent c = page.GetComponent(n);
                if (c.Top >= page.GetPageBreakPosition(pageBreak))
                {
                    pageBreak++;
                    if (PageBreaks)
                        body.Append("<text:p text:style-name=\"PB\"/>");
                }
                if (!c.IsValueCell())
                {
                    if (Wysiwyg)
                        body.Append("<text:p>").Append(Picture(c, pictures)).Append("</text:p>");
                    continue;
                }
                foreach (string line in c.Text.Replace("\r", "").Split('\n'))
                    body.Append("<text:p text:style-name=\"P" + c.GetStyleIndex() + "\">").Append(Esc(line)).Append("</text:p>");
            }
            return body.Append("</office:text>").ToString();
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            ExportPage page = matrix.Prepare();
            bool sheet = ExportType == OpenOfficeFormat.Spreadsheet;
            string mime = "application/vnd.oasis.opendocument." + (sheet ? "spreadsheet" : "text");
            string version = OdfCompliance == OdfStandard.Odf1_0 ? "1.0" : OdfCompliance == OdfStandard.Odf1_1 ? "1.1" : "1.2";
            const string ns = " xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:style=\"urn:oasis:names:tc:opendocument:xmlns:style:1.0\"" +
                " xmlns:text=\"urn:oasis:names:tc:opendocument:xmlns:text:1.0\" xmlns:table=\"urn:oasis:names:tc:opendocument:xmlns:table:1.0\"" +
                " xmlns:draw=\"urn:oasis:names:tc:opendocument:xmlns:drawing:1.0\" xmlns:fo=\"urn:oasis:names:tc:opendocument:xmlns:xsl-fo-compatible:1.0\"" +
                " xmlns:xlink=\"http://www.w3.org/1999/xlink\" xmlns:svg=\"urn:oasis:names:tc:opendocument:xmlns:svg-compatible:1.0\"" +
                " xmlns:meta=\"urn:oasis:names:tc:opendocument:xmlns:meta:1.0\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"";
            string head = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

            StringBuilder styles = new StringBuilder();
            for (int i = 0; i < page.GetStyleCount(); i++)
                styles.Append("<style:style style:name=\"" + (sheet ? "ce" : "P") + i + "\" style:family=\"" + (sheet ? "table-cell" : "paragraph") + "\">" + StyleProperties(page.GetStyle(i)) + "</style:style>");
            styles.Append("<style:style style:name=\"PB\" style:family=\"paragraph\"><style:paragraph-properties fo:break-before=\"page\"/></style:style>");
            List<string> pictures = new List<string>();
            string body = sheet ? Spreadsheet(page, styles, pictures) : TextDocument(page, pictures);
            string content = head + "<office:document-content" + ns + " office:version=\"" + version + "\"><office:automatic-styles>" + styles +
                "</office:automatic-styles><office:body>" + body + "</office:body></office:document-content>";

            ReportPage first = page.pages[0];
            CultureInfo culture = Locale ?? CultureInfo.CurrentCulture;
            string language = ExportLocale && culture.Name.Contains("-") ? "<style:default-style style:family=\"paragraph\"><style:text-properties fo:language=\"" +
                culture.TwoLetterISOLanguageName + "\" fo:country=\"" + culture.Name.Substring(culture.Name.IndexOf('-') + 1) + "\"/></style:default-style>" : "";
            string stylesXml = head + "<office:document-styles" + ns + " office:version=\"" + version + "\"><office:styles>" + language + "</office:styles><office:automatic-styles>" +
                "<style:page-layout style:name=\"pm1\"><style:page-layout-properties fo:page-width=\"" + ExportUtils.FloatToString(ExportUtils.GetPageWidth(first) / 10, 3) +
                "cm\" fo:page-height=\"" + ExportUtils.FloatToString(ExportUtils.GetPageHeight(first) / 10, 3) + "cm\" style:print-orientation=\"" + (first.Landscape ? "landscape" : "portrait") +
                "\" fo:margin-left=\"" + ExportUtils.FloatToString(first.LeftMargin / 10, 3) + "cm\" fo:margin-top=\"" + ExportUtils.FloatToString(first.TopMargin / 10, 3) +
                "cm\" fo:margin-right=\"" + ExportUtils.FloatToString(first.RightMargin / 10, 3) + "cm\" fo:margin-bottom=\"" + ExportUtils.FloatToString(first.BottomMargin / 10, 3) +
                "cm\"/></style:page-layout></office:automatic-styles><office:master-styles><style:master-page style:name=\"Default\" style:page-layout-name=\"pm1\"/></office:master-styles></office:document-styles>";
            string metaXml = head + "<office:document-meta" + ns + " office:version=\"" + version + "\"><office:meta><meta:generator>FastReport</meta:generator><dc:title>" +
                Esc(Report.ReportInfo.Name) + "</dc:title><meta:creation-date>" + DateTime.Now.ToString("s", CultureInfo.InvariantCulture) + "</meta:creation-date></office:meta></office:document-meta>";
            StringBuilder manifest = new StringBuilder(head + "<manifest:manifest xmlns:manifest=\"urn:oasis:names:tc:opendocument:xmlns:manifest:1.0\"" +
                (version == "1.2" ? " manifest:version=\"1.2\"" : "") + "><manifest:file-entry manifest:full-path=\"/\" manifest:media-type=\"" + mime + "\"/>");
            foreach (string name in new string[] { "content.xml", "styles.xml", "meta.xml" })
                manifest.Append("<manifest:file-entry manifest:full-path=\"" + name + "\" manifest:media-type=\"text/xml\"/>");
            foreach (string name in pictures)
                manifest.Append("<manifest:file-entry manifest:full-path=\"" + name + "\" manifest:media-type=\"image/png\"/>");
            manifest.Append("</manifest:manifest>");

            using (ZipOutputStream zip = new ZipOutputStream(Stream) { IsStreamOwner = false, UseZip64 = UseZip64.Off })
            {
                AddEntry(zip, "mimetype", Encoding.ASCII.GetBytes(mime), true);
                AddEntry(zip, "META-INF/manifest.xml", Encoding.UTF8.GetBytes(manifest.ToString()), false);
                AddEntry(zip, "content.xml", Encoding.UTF8.GetBytes(content), false);
                AddEntry(zip, "styles.xml", Encoding.UTF8.GetBytes(stylesXml), false);
                AddEntry(zip, "meta.xml", Encoding.UTF8.GetBytes(metaXml), false);
                for (int n = 0; n < page.GetComponentCount(); n++)
                {
                    ExportComponent c = page.GetComponent(n);
                    string name = c.IsValueCell() ? null : PictureName(c);
                    if (name != null && pictures.Remove(name))
                        AddEntry(zip, name, c.PictureStream.ToArray(), true);
                }
            }
        }
    }
}
