/*
 * Exports a report to an XPS package held in a zip archive. Start creates the archive and fresh
 * helper objects. For each page, ExportPageBegin makes a numbered page exporter and registers it
 * with the manifest writer, ExportBand passes bands to it, and ExportPageEnd closes it. Finish
 * then adds the package-level parts and saves the archive to the output Stream, so Start must run
 * before any page call.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using FastReport.Barcode;
using FastReport.Table;
using System.Windows.Forms;
using FastReport.Utils;
using Packaging;
using XpsExport;
using App.Export.XpsFonts;
using Localization4;

namespace FastReport.Export.OoXML
{
    /// <summary>
    /// Represents XPS export filter.
    /// </summary>
    public class XPSExport : OOExportBase, IDisposable
    {
        /// <summary>
        /// Recreated on each Start; AddRels reads its content type and file name, and WriteXPSFiles
        /// lets it add its own parts.
        /// </summary>
        private CoreProperties coreProperties;
        /// <summary>
        /// Receives every page exporter through AddPart while pages are exported, and writes the
        /// manifest only in Finish, after the last page.
        /// </summary>
        private XpsManifestWriter manifestWriter;
        /// <summary>
        /// Disposed and replaced on each Start, handed out by GetPictures, and disposed again in
        /// Dispose.
        /// </summary>
        private FontMeasureCache fontCache;
        /// <summary>
        /// Count of the images in XPS document
        /// </summary>
        public int picturesCount;
        /// <summary>
        /// Whether to export file in indenting xml
        /// </summary>
        public bool humanReadable;
        /// <summary>
        /// Number of pages begun since the last Start; page exporters receive this value plus one.
        /// </summary>
        private int currentPageNumber;
        /// <summary>
        /// Page exporter for the page currently open: set in ExportPageBegin and used by ExportBand
        /// and ExportPageEnd. It stays null until the first page begins.
        /// </summary>
        private XpsPageExporter pageExporter;

        #region Public Methods

        /// <summary>
        /// Shows the export dialog window.
        /// </summary>
        /// <returns>True if OK was pressed in dialog window.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShowDialog()
        {
            // The form is given this export and is disposed by the using block once the dialog
            // closes; its ShowDialog result is returned unchanged.
            using (FastReport.Forms.XpsExportForm form = new Forms.XpsExportForm())
                return form.ShowDialog(this);
        }
        /// <summary>
        /// Returns the current font cache instance, which is null until Start has run once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal FontMeasureCache GetPictures()
        {
            return this.fontCache;
        }
        #endregion Public Methods

        /// <summary>
        /// Writes fixed lines from the string table into a memory stream and adds it to the archive
        /// under a fixed entry name. The position is reset to zero so reading starts at the first
        /// line written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddTypes()
        {
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, StringTable.GetString(323004));
            ExportUtils.WriteLine(stream, StringTable.GetString(323118));
            ExportUtils.WriteLine(stream, StringTable.GetString(325992));
            ExportUtils.WriteLine(stream, StringTable.GetString(326100));
            ExportUtils.WriteLine(stream, StringTable.GetString(326210));
            ExportUtils.WriteLine(stream, StringTable.GetString(326414));
            ExportUtils.WriteLine(stream, StringTable.GetString(326534));
            ExportUtils.WriteLine(stream, StringTable.GetString(326740));
            ExportUtils.WriteLine(stream, StringTable.GetString(326922));
            ExportUtils.WriteLine(stream, StringTable.GetString(327122));
            ExportUtils.WriteLine(stream, StringTable.GetString(327232));
            ExportUtils.WriteLine(stream, StringTable.GetString(327418));
            ExportUtils.WriteLine(stream, StringTable.GetString(327606));
            ExportUtils.WriteLine(stream, StringTable.GetString(323772));
            stream.Position = 0;
            this.GetZipArchive().AddStream(StringTable.GetString(323792), stream);
        }

        /// <summary>
        /// Builds the relationship entry: the third line joins string-table text with the core
        /// properties' content type and file name, each passed through Quoted. coreProperties must
        /// already exist, which Start guarantees.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRels()
        {
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, StringTable.GetString(323004));
            ExportUtils.WriteLine(stream, StringTable.GetString(323834));
            ExportUtils.WriteLine(stream, StringTable.GetString(324006) + Quoted(this.coreProperties.GetContentTypeString()) + StringTable.GetString(324068) + Quoted(this.coreProperties.FileName) + StringTable.GetString(327842));
            ExportUtils.WriteLine(stream, StringTable.GetString(327854));
            ExportUtils.WriteLine(stream, StringTable.GetString(324222));
            stream.Position = 0;
            this.GetZipArchive().AddStream(StringTable.GetString(324258), stream);
        }

        /// <summary>
        /// Adds one more fixed entry built the same way as in AddTypes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateMainPage()
        {
            MemoryStream stream = new MemoryStream();
            ExportUtils.WriteLine(stream, StringTable.GetString(323004));
            ExportUtils.WriteLine(stream, StringTable.GetString(328102));
            ExportUtils.WriteLine(stream, StringTable.GetString(328250));
            ExportUtils.WriteLine(stream, StringTable.GetString(328376));
            stream.Position = 0;
            this.GetZipArchive().AddStream(StringTable.GetString(328428), stream);
        }

        /// <summary>
        /// Runs only from Finish, after every page has been registered with manifestWriter. The
        /// fixed parts come first, then the helpers, each given this export so they can add their
        /// own entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteXPSFiles(System.IO.Stream stream)
        {
            this.AddTypes();
            this.AddRels();
            this.CreateMainPage();
            this.coreProperties.AddToPackage(this);
            this.manifestWriter.WriteManifest(this);
            this.fontCache.ExportFontEntries(this);
        }

        /// <summary>
        /// Performs some startup operations. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Start()
        {
            // Base setup runs first, then a new empty archive becomes the package target.
            base.Start();
            CreatePackage(new FastReport.Utils.ZipArchive());
            // Any cache left by an earlier export on this instance is disposed before it is
            // replaced.
            if (this.fontCache != null)
                this.fontCache.Dispose();
            picturesCount = 0;
            this.coreProperties = new CoreProperties();
            this.manifestWriter = new XpsManifestWriter();
            this.fontCache = new FontMeasureCache();
            currentPageNumber = 0;
        }

        /// <summary>
        /// Performs some page processing operations 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ExportPageBegin(ReportPage page)
        {
            base.ExportPageBegin(page);
            // Post-increment numbers pages from one: with the counter at 2, the third page gets
            // exporter number 3 and the counter becomes 3.
            pageExporter = new XpsPageExporter(currentPageNumber++ + 1);
            // The exporter is registered before it begins, so the manifest lists pages in export
            // order.
            this.manifestWriter.AddPart(pageExporter);
            pageExporter.BeginPage(this, page);
        }

        /// <summary>
        /// Performs some band processing operations 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ExportBand(BandBase band)
        {
            base.ExportBand(band);
            // Band content goes to the exporter of the page opened by the latest ExportPageBegin.
            pageExporter.ExportBandContent(this, band);
        }


        /// <summary>
        /// Performs some page processing operations 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ExportPageEnd(ReportPage page)
        {
            // Closes the exporter opened in ExportPageBegin for this page.
            pageExporter.EndPage(this, page);
        }

        /// <summary>
        /// Finishes the export.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Finish()
        {
            // Package-level parts are added only now, so the manifest and font entries reflect all
            // exported pages before the archive is written.
            this.WriteXPSFiles(Stream);
            base.GetZipArchive().SaveToStream(Stream);
            // Clearing the entries after saving releases the archive's content once it has been
            // written out.
            this.GetZipArchive().Clear();
        }

        /// <summary>
        /// Returns the FileFilter string to use in SaveFileDialog.
        /// </summary>
        /// <returns>The FileFilter string in the form of "description1|extension1|description2|extension2...".</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string GetFileFilter()
        {
            // The filter text is looked up through a MyRes resource section.
            return new MyRes(StringTable.GetString(83640)).Get(StringTable.GetString(328466));
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="XPSExport"/> class with default settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XPSExport() : base()
        {
            // By default the XML is written without indentation.
            humanReadable = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            base.Dispose();
            // The null check covers an instance that was never started, because fontCache is first
            // assigned in Start.
            if (this.fontCache != null)
                this.fontCache.Dispose();
        }

    }
}
