using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using FastReport.Utils;

namespace FastReport.Export
{
    /// <summary>
    /// The base of exports: writes the chosen prepared pages of a report to a file or stream,
    /// calling <see cref="Start"/>, then <see cref="ExportPageBegin"/>, <see cref="ExportBand"/> for each band
    /// and <see cref="ExportPageEnd"/> for each page, then <see cref="Finish"/>. Its options are its public
    /// properties, saved and read like the report's objects.
    /// </summary>
    public class ExportBase : Base
    {
        private int[] pages = new int[0];

        /// <summary>
        /// Gets or sets the pages exported.
        /// </summary>
        public PageRange PageRange { get; set; }

        /// <summary>
        /// Gets or sets the page numbers exported when <see cref="PageRange"/> is PageNumbers, as "1,3-5".
        /// </summary>
        public string PageNumbers { get; set; } = "";

        /// <summary>
        /// Gets or sets the page shown in the preview (1-based), exported when <see cref="PageRange"/> is Current.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurPage { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether the file is opened once written.
        /// </summary>
        public bool OpenAfterExport { get; set; }

        /// <summary>
        /// Gets or sets whether the export may offer to open the file once written.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowOpenAfter { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the pages of all preview tabs are exported.
        /// </summary>
        public bool ExportAllTabs { get; set; }

        /// <summary>
        /// Gets or sets the scale of the exported pages.
        /// </summary>
        public float Zoom { get; set; } = 1;

        /// <summary>
        /// Gets or sets the stream written.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stream Stream { get; set; }

        /// <summary>
        /// Gets or sets the name of the file written ("" when writing to a stream only).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileName { get; set; } = "";

        /// <summary>
        /// Gets or sets whether the export writes several files (listed in <see cref="GeneratedFiles"/>).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasMultipleFiles { get; set; }

        /// <summary>
        /// Gets the files the export wrote.
        /// </summary>
        [Browsable(false)]
        public List<string> GeneratedFiles { get; private set; } = new List<string>();

        /// <summary>
        /// Gets the streams the export wrote besides <see cref="Stream"/>.
        /// </summary>
        [Browsable(false)]
        public List<Stream> GeneratedStreams { get; protected set; } = new List<Stream>();

        /// <summary>
        /// Gets the indexes of the prepared pages being exported.
        /// </summary>
        [Browsable(false)]
        public int[] Pages
        {
            get { return pages; }
        }

        /// <summary>
        /// Gets the file filter of the save dialog, as "PDF file (*.pdf)|*.pdf".
        /// </summary>
        [Browsable(false)]
        public string FileFilter
        {
            get { return GetFileFilter(); }
        }

        /// <summary>
        /// Returns the file filter of the save dialog.
        /// </summary>
        protected virtual string GetFileFilter()
        {
            return "";
        }

        /// <summary>
        /// Shows the export's options form. Returns false when the user cancels.
        /// </summary>
        public virtual bool ShowDialog()
        {
            return true;
        }

        /// <summary>
        /// Returns a copy of the prepared page with the given index among the exported pages.
        /// </summary>
        protected ReportPage GetPage(int index)
        {
            return Report.PreparedPages.GetPage(pages[index]);
        }

        /// <summary>
        /// Called before the first page is written.
        /// </summary>
        protected virtual void Start()
        {
        }

        /// <summary>
        /// Called when a page begins.
        /// </summary>
        protected virtual void ExportPageBegin(ReportPage page)
        {
        }

        /// <summary>
        /// Called for each band of the page, top to bottom.
        /// </summary>
        protected virtual void ExportBand(BandBase band)
        {
        }

        /// <summary>
        /// Called when a page ends.
        /// </summary>
        protected virtual void ExportPageEnd(ReportPage page)
        {
        }

        /// <summary>
        /// Called after the last page is written.
        /// </summary>
        protected virtual void Finish()
        {
        }

        private int[] GetPageIndexes()
        {
            int count = Report.PreparedPages.Count;
            List<int> result = new List<int>();
            if (PageRange == PageRange.Current)
                result.Add(CurPage - 1);
            else if (PageRange == PageRange.PageNumbers && PageNumbers.Trim() != "")
            {
                foreach (string part in PageNumbers.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] range = part.Split('-');
                    int first = int.Parse(range[0].Trim());
                    int last = range.Length > 1 ? (range[1].Trim() == "" ? count : int.Parse(range[1].Trim())) : first;
                    for (int i = first; i <= last; i++)
                        result.Add(i - 1);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                    result.Add(i);
            }
            return result.FindAll(i => i >= 0 && i < count).ToArray();
        }

        /// <summary>
        /// Writes the report's prepared pages to the stream.
        /// </summary>
        public void Export(Report report, Stream stream)
        {
            SetReport(report);
            Stream = stream;
            GeneratedFiles.Clear();
            pages = GetPageIndexes();
            if (pages.Length == 0)
                return;
            Start();
            for (int i = 0; i < pages.Length; i++)
            {
                ReportPage page = GetPage(i);
                ExportPageBegin(page);
                List<BandBase> bands = new List<BandBase>();
                foreach (Base obj in page.ChildObjects)
                {
                    if (obj is BandBase)
                        bands.Add((BandBase)obj);
                }
                bands.Sort((a, b) => a.Top.CompareTo(b.Top));
                foreach (BandBase band in bands)
                    ExportBand(band);
                ExportPageEnd(page);
            }
            Finish();
        }

        /// <summary>
        /// Writes the report's prepared pages to the file, and opens it when <see cref="OpenAfterExport"/> is set.
        /// </summary>
        public void Export(Report report, string fileName)
        {
            FileName = fileName;
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                Export(report, stream);
            if (!GeneratedFiles.Contains(fileName))
                GeneratedFiles.Insert(0, fileName);
            if (OpenAfterExport && AllowOpenAfter)
                ProcessHelper.StartProcess(fileName);
        }

        /// <summary>
        /// Writes the report's prepared pages, preparing the report first if it has none.
        /// </summary>
        public void Export(Report report)
        {
            if (report.PreparedPages.Count == 0)
                report.Prepare();
            Export(report, FileName);
        }

        /// <summary>
        /// Initializes the export.
        /// </summary>
        public ExportBase()
        {
            BaseName = "Export";
        }
    }
}
