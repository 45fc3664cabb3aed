using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using ExportPages;
using FastReport.Utils;
using OoXmlPackage;
using Packaging;
using WordDocxExport;

namespace FastReport.Export.OoXML
{
    /// <summary>
    /// Writes the report as a Word 2007 document (.docx): each page as a table of the objects' grid (the default),
    /// as paragraphs in columns, or as positioned frames.
    /// </summary>
    public class Word2007Export : OOExportBase
    {
        private WordXmlExporter document;
        private List<ExportPage> pages;
        private List<PackagePart> parts;
        private int pageNumber;

        /// <summary>Gets or sets whether each page is written as a table of the objects' grid.</summary>
        public bool MatrixBased { get; set; } = true;

        /// <summary>Gets or sets whether the objects are written as paragraphs, rows of the grid as sections of columns.</summary>
        public bool ParagraphBased { get; set; }

        /// <summary>Gets or sets whether pages are not separated by section breaks.</summary>
        public bool DisableSectionBreak { get; set; }

        /// <summary>Gets or sets whether the document's language is <see cref="Locale"/>.</summary>
        public bool ExportLocale { get; set; }

        /// <summary>Gets or sets the document's language; null for the program's.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CultureInfo Locale { get; set; }

        /// <summary>Gets the width of the page being written, in millimeters.</summary>
        [Browsable(false)]
        public float PageWidth { get; private set; }

        /// <summary>Gets the height of the page being written, in millimeters.</summary>
        [Browsable(false)]
        public float PageHeight { get; private set; }

        /// <summary>Gets the top margin of the page being written, in millimeters.</summary>
        [Browsable(false)]
        public float TopMargin { get; private set; }

        /// <summary>Gets the bottom margin of the page being written, in millimeters.</summary>
        [Browsable(false)]
        public float BottomMargin { get; private set; }

        /// <summary>Gets the left margin of the page being written, in millimeters.</summary>
        [Browsable(false)]
        public float LeftMargin { get; private set; }

        /// <summary>Gets the right margin of the page being written, in millimeters.</summary>
        [Browsable(false)]
        public float RightMargin { get; private set; }

        /// <summary>Gets whether the page being written is landscape.</summary>
        [Browsable(false)]
        public bool Landscape { get; private set; }

        /// <summary>Gets the border of the page being written.</summary>
        [Browsable(false)]
        public Border Border { get; private set; } = new Border();

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (FastReport.Forms.Word2007ExportForm form = new FastReport.Forms.Word2007ExportForm())
                return form.ShowDialog(this);
        }

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return new MyRes("FileFilters").Get("DocxFile");
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            base.Start();
            // A fresh package and fresh lists are made for each export, so a reused exporter
            // starts again with page 1.
            CreatePackage(new ZipArchive());
            document = new WordXmlExporter(this);
            pages = new List<ExportPage>();
            pageNumber = 0;
            string w = "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"";
            parts = new List<PackagePart>();
            // The order matters: Finish reads settings at index 0, the header at 1 and the footer
            // at 2.
            parts.Add(new WordSettingsExport());
            parts.Add(new XmlPart("word/header1.xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/header",
                "application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml", "<w:hdr " + w + "><w:p/></w:hdr>"));
            parts.Add(new XmlPart("word/footer1.xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer",
                "application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml", "<w:ftr " + w + "><w:p/></w:ftr>"));
            // Relation ids run from 1, one for each part in list order.
            for (int i = 0; i < parts.Count; i++)
                document.AddRelation(i + 1, parts[i]);
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            base.ExportPageBegin(page);
            pageNumber++;
            PageWidth = ExportUtils.GetPageWidth(page);
            PageHeight = ExportUtils.GetPageHeight(page);
            TopMargin = page.TopMargin;
            BottomMargin = page.BottomMargin;
            LeftMargin = page.LeftMargin;
            RightMargin = page.RightMargin;
            Landscape = page.Landscape;
            Border = page.Border;
            // In the grid and paragraph modes, pages are collected as prepared matrices and
            // written in Finish. Otherwise the page start, page setup and each band are written as
            // they arrive.
            if (MatrixBased || ParagraphBased)
            {
                ExportMatrix matrix = new ExportMatrix();
                matrix.AddPage(page);
                pages.Add(matrix.Prepare());
            }
            else
            {
                // Only the first page is flagged, so it alone is treated as the document start.
                document.WritePageStart(page, pageNumber, pageNumber == 1, DisableSectionBreak);
                document.WritePageSetup(page, false, pageNumber == 1, DisableSectionBreak);
            }
        }

        /// <inheritdoc/>
        protected override void ExportBand(BandBase band)
        {
            base.ExportBand(band);
            if (!MatrixBased && !ParagraphBased)
                document.WriteBand(band);
        }

        private void WriteThumbnail()
        {
            // The thumbnail draws the first page at quarter scale. Its size comes from PageWidth
            // and PageHeight, which hold the values of the page begun last.
            ReportPage page = GetPage(0);
            float scale = 0.25f;
            // Math.Max keeps each side at least 1 pixel, because a Bitmap cannot have zero width
            // or height.
            using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)(PageWidth * Units.Millimeters * scale)), Math.Max(1, (int)(PageHeight * Units.Millimeters * scale))))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (GraphicCache cache = new GraphicCache())
                {
                    g.Clear(Color.White);
                    // The drawing is shifted by the page margins.
                    g.TranslateTransform(page.LeftMargin * Units.Millimeters * scale, page.TopMargin * Units.Millimeters * scale);
                    ObjectPainter.DrawPage(page, new FRPaintEventArgs(g, scale, scale, cache));
                }
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Jpeg);
                // The stream is rewound so the archive reads the image from the start.
                stream.Position = 0;
                GetZipArchive().AddStream("docProps/thumbnail.jpeg", stream);
            }
        }

        private void WriteContentTypes(CoreProperties core, XmlPart app)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>\r\n");
            sb.Append("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">\r\n");
            sb.Append("<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>\r\n");
            sb.Append("<Default Extension=\"xml\" ContentType=\"application/xml\"/>\r\n");
            sb.Append("<Default Extension=\"png\" ContentType=\"image/png\"/>\r\n");
            sb.Append("<Default Extension=\"jpeg\" ContentType=\"image/jpeg\"/>\r\n");
            // Each part, plus the document, core and app parts, gets an Override entry. Other
            // files rely on the rels, xml, png and jpeg defaults.
            List<PackagePart> all = new List<PackagePart>(parts);
            all.Add(document);
            all.Add(core);
            all.Add(app);
            foreach (PackagePart part in all)
                sb.Append("<Override PartName=\"/" + ExportUtils.NormalizeZipPath(part.FileName) + "\" ContentType=\"" + part.ContentType() + "\"/>\r\n");
            sb.Append("</Types>");
            MemoryStream stream = new MemoryStream();
            ExportUtils.Write(stream, sb.ToString());
            stream.Position = 0;
            GetZipArchive().AddStream("[Content_Types].xml", stream);
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            CoreProperties core = new CoreProperties();
            XmlPart app = new XmlPart("docProps/app.xml", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties",
                "application/vnd.openxmlformats-officedocument.extended-properties+xml",
                "<Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/extended-properties\"><Application>FastReport</Application><Pages>" +
                Pages.Length.ToString() + "</Pages></Properties>");
            WriteContentTypes(core, app);
            new PackageRelationsExport().ExportRelations(this);
            core.AddToPackage(this);
            app.Export(this);
            WriteThumbnail();
            ((WordSettingsExport)parts[0]).ExportResource(this);
            ((XmlPart)parts[1]).Export(this);
            ((XmlPart)parts[2]).Export(this);
            // The mode here must match the one used in ExportPageBegin; otherwise the collected
            // pages or the directly written content would be lost.
            if (MatrixBased || ParagraphBased)
                document.ExportPages(this, pages);
            else
                document.ExportDocument(this);
            GetZipArchive().SaveToStream(Stream);
            // Clearing after saving drops the entries so that they are not kept with the exporter.
            GetZipArchive().Clear();
        }
    }
}
