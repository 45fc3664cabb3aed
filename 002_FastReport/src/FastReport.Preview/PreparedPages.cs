using System;
using System.Collections.Generic;
using System.IO;
using FastReport.Utils;

namespace FastReport.Preview
{
    /// <summary>
    /// The pages of a prepared report: each a report page whose bands hold the printed objects at their places.
    /// Saved to and loaded from .fpx files.
    /// </summary>
    public class PreparedPages : IDisposable
    {
        private List<ReportPage> pages = new List<ReportPage>();
        private Report report;

        /// <summary>
        /// Gets the number of pages.
        /// </summary>
        public int Count
        {
            get { return pages.Count; }
        }

        /// <summary>
        /// Adds a page built by the engine.
        /// </summary>
        public void AddPage(ReportPage page)
        {
            if (page.Report == null)
                page.SetReport(report);
            pages.Add(page);
        }

        /// <summary>
        /// Returns a copy of the page with the given index.
        /// </summary>
        public ReportPage GetPage(int index)
        {
            ReportPage source = pages[index];
            ReportPage page = new ReportPage();
            page.SetReport(report);
            page.Assign(source);
            page.Name = source.Name;
            page.OriginalComponent = source;
            foreach (BandBase band in source.Bands)
                page.Bands.Add(band.Clone());
            return page;
        }

        /// <summary>
        /// Replaces the page with the given index.
        /// </summary>
        public void ModifyPage(int index, ReportPage page)
        {
            ReportPage copy = new ReportPage();
            copy.SetReport(report);
            copy.Assign(page);
            copy.Name = page.Name;
            copy.OriginalComponent = pages[index].OriginalComponent;
            foreach (Base obj in page.ChildObjects)
            {
                if (obj is BandBase)
                    copy.Bands.Add(((BandBase)obj).Clone());
            }
            pages[index] = copy;
        }

        /// <summary>
        /// Inserts a copy of the page after it.
        /// </summary>
        public void CopyPage(int index)
        {
            ReportPage copy = GetPage(index);
            copy.OriginalComponent = pages[index].OriginalComponent;
            pages.Insert(index + 1, copy);
        }

        /// <summary>
        /// Removes the page.
        /// </summary>
        public void RemovePage(int index)
        {
            pages.RemoveAt(index);
        }

        /// <summary>
        /// Gives every page a copy of the watermark.
        /// </summary>
        public void ApplyWatermark(Watermark watermark)
        {
            foreach (ReportPage page in pages)
                page.Watermark = watermark.Clone();
        }

        /// <summary>
        /// Determines whether the page number (1-based) is that of a page.
        /// </summary>
        public bool IsValidPage(int pageNo)
        {
            return pageNo >= 1 && pageNo <= pages.Count;
        }

        /// <summary>
        /// Removes all pages.
        /// </summary>
        public void Clear()
        {
            pages.Clear();
        }

        /// <summary>
        /// Saves the pages to a stream in the .fpx format.
        /// </summary>
        public void Save(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Root.Name = "preparedreport";
            XmlItem pagesItem = doc.Root.Add();
            pagesItem.Name = "pages";
            foreach (ReportPage page in pages)
            {
                using (FRWriter writer = new FRWriter())
                using (MemoryStream ms = new MemoryStream())
                {
                    writer.Write(page);
                    writer.Save(ms);
                    ms.Position = 0;
                    XmlDocument pageDoc = new XmlDocument();
                    pageDoc.Load(ms);
                    pagesItem.AddItem(pageDoc.Root);
                }
            }
            doc.Save(stream);
        }

        /// <summary>
        /// Saves the pages to a .fpx file.
        /// </summary>
        public void Save(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                Save(stream);
        }

        /// <summary>
        /// Replaces the pages with those of a stream in the .fpx format.
        /// </summary>
        public void Load(Stream stream)
        {
            Clear();
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            XmlItem pagesItem = doc.Root.FindItem("pages");
            if (pagesItem == null)
                return;
            foreach (XmlItem item in pagesItem.Items)
            {
                List<XmlItem> bands = new List<XmlItem>(item.Items);
                item.Items.Clear();
                ReportPage page = new ReportPage();
                page.SetReport(report);
                using (FRReader reader = new FRReader(report, item))
                    reader.Read(page);
                foreach (XmlItem bandItem in bands)
                {
                    FRReader reader = new FRReader(report, bandItem);
                    BandBase band = reader.Read() as BandBase;
                    reader.Resolve();
                    if (band != null)
                        page.Bands.Add(band);
                }
                pages.Add(page);
            }
        }

        /// <summary>
        /// Replaces the pages with those of a .fpx file.
        /// </summary>
        public void Load(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                Load(stream);
        }

        /// <summary>
        /// Frees the pages.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Initializes the prepared pages of a report.
        /// </summary>
        public PreparedPages(Report report)
        {
            this.report = report;
        }
    }
}
