using CompoundDocument;
using Export.Excel.Biff8;
using ExportPages;
using FastReport.Utils;
using SheetRecords;

namespace FastReport.Export.BIFF8
{
    /// <summary>
    /// Exports the report to an Excel 97 workbook (.xls): one BIFF8 sheet in the "Workbook" stream of a compound file.
    /// </summary>
    public class Excel97Export : ExportBase
    {
        private ExportMatrix matrix;

        /// <summary>
        /// Gets or sets whether the page breaks of the report are kept on the sheet.
        /// </summary>
        public bool PageBreaks { get; set; } = true;

        /// <summary>
        /// Gets or sets whether only the objects of data bands are exported.
        /// </summary>
        public bool DataOnly { get; set; }

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return Res.Get("ImportExport,Export,Excel,Xls");
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            matrix = new ExportMatrix();
            matrix.DataOnly = DataOnly;
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            matrix.AddPage(page);
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            ExportPage page = matrix.Prepare();
            CompoundFile file = new CompoundFile();
            DirectoryEntry root = new DirectoryEntry("Root Entry", DirectoryEntry.ObjectKind.Root);
            DirectoryEntry book = new DirectoryEntry("Workbook", DirectoryEntry.ObjectKind.Stream);
            root.ChildId = 1;
            root.NodeColor = 1;
            root.StartSector = 0xFFFFFFFE;
            book.NodeColor = 1;
            BiffExportStream stream = new BiffExportStream(file, book);
            stream.WriteSheet(page, PageBreaks, "");
            stream.WriteToFile();
            file.SeekToSector(file.directoryStartSector);
            root.WriteTo(file);
            book.WriteTo(file);
            new DirectoryEntry().WriteTo(file);
            new DirectoryEntry().WriteTo(file);
            file.Save();
            file.ExportTo(Stream);
        }
    }
}
