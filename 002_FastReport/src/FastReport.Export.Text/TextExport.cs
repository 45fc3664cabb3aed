using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Export.Text
{
    /// <summary>
    /// Exports the prepared pages as plain text for dot-matrix printers: each page is laid out on a grid
    /// of characters (10 to the inch, 6 lines to the inch at scale 1), with the objects' frames drawn as lines.
    /// </summary>
    public class TextExport : ExportBase
    {
        /// <summary>
        /// One cell is 9.6 units wide and 16 units high before scaling. At scale 1, an object 96
        /// units wide spans 10 cells, and one 96 units tall spans 6 lines.
        /// </summary>
        private const float CellWidth = 9.6f;
        private const float CellHeight = 16f;
        /// <summary>
        /// Indexed by a cell's line mask: 1 joins left, 2 right, 4 up, 8 down. For example, 3 gives
        /// a horizontal line, 12 a vertical one, 10 (right and down) a top-left corner and 15 a
        /// crossing.
        /// </summary>
        private const string BoxChars = " ───│┘└┴│┐┌┬│┤├┼";
        private StringBuilder output;

        /// <summary>
        /// Gets or sets whether a form feed ends each page.
        /// </summary>
        public bool PageBreaks { get; set; } = true;

        /// <summary>
        /// Gets or sets whether empty lines are kept.
        /// </summary>
        public bool EmptyLines { get; set; }

        /// <summary>
        /// Gets or sets whether the objects' frames are drawn.
        /// </summary>
        public bool Frames { get; set; } = true;

        /// <summary>
        /// Gets or sets whether frames are drawn with the characters + - | instead of box-drawing ones.
        /// </summary>
        public bool TextFrames { get; set; }

        /// <summary>
        /// Gets or sets whether only the objects of data bands are exported.
        /// </summary>
        public bool DataOnly { get; set; }

        /// <summary>
        /// Gets or sets the encoding of the file.
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// Gets or sets the horizontal scale of the grid.
        /// </summary>
        public float ScaleX { get; set; } = 1;

        /// <summary>
        /// Gets or sets the vertical scale of the grid.
        /// </summary>
        public float ScaleY { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether the optimal scale is calculated before exporting, so no text is cut.
        /// </summary>
        public bool AvoidDataLoss { get; set; } = true;

        /// <summary>
        /// Gets or sets whether pages are laid out for the preview: no printer codes, no form feeds.
        /// </summary>
        public bool PreviewMode { get; set; }

        /// <summary>
        /// Gets or sets whether the text is sent to the printer once written.
        /// </summary>
        public bool PrintAfterExport { get; set; }

        /// <summary>
        /// Gets or sets the printer's name ("" for the default printer).
        /// </summary>
        public string PrinterName { get; set; } = "";

        /// <summary>
        /// Gets or sets the number of copies printed.
        /// </summary>
        public int Copies { get; set; } = 1;

        /// <summary>
        /// Gets or sets the printer types.
        /// </summary>
        public List<TextExportPrinterType> PrinterTypes { get; set; }

        /// <summary>
        /// Gets or sets the index of the printer type whose active commands are written (-1 for none).
        /// </summary>
        public int PrinterType { get; set; } = -1;

        /// <summary>
        /// Gets the width, in characters, of the last page laid out.
        /// </summary>
        public int PageWidth { get; private set; }

        /// <summary>
        /// Gets the height, in lines, of the last page laid out.
        /// </summary>
        public int PageHeight { get; private set; }

        /// <summary>
        /// Gets whether all texts of the last page laid out fit their places.
        /// </summary>
        public bool DataSaved { get; private set; } = true;

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return Res.Get("Export,Text,File");
        }

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (TextExportForm form = new TextExportForm())
                return form.ShowDialog(this);
        }

        /// <summary>
        /// Bands themselves are skipped because their contents appear in AllObjects on their own.
        /// With DataOnly, only direct children of a data band are kept. Rich text becomes a text
        /// object so it can be laid out as lines. The sequence is lazy and converts again on every
        /// pass.
        /// </summary>
        private IEnumerable<ReportComponentBase> GetObjects(ReportPage page)
        {
            foreach (Base obj in page.AllObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || c is BandBase || !c.Visible || !c.Exportable)
                    continue;
                if (DataOnly && !(c.Parent is DataBand))
                    continue;
                yield return c is RichObject ? ((RichObject)c).ToTextObject() : c;
            }
        }

        /// <summary>
        /// Carriage returns are removed so CRLF and LF texts split alike. Objects that are not
        /// text, and empty texts, give no lines.
        /// </summary>
        private static string[] GetLines(ReportComponentBase c)
        {
            TextObjectBase text = c as TextObjectBase;
            if (text == null || text.Text == "")
                return new string[0];
            return text.Text.Replace("\r", "").Split('\n');
        }

        /// <summary>
        /// Finds the smallest scale at which every text of the exported pages fits its place.
        /// </summary>
        public void CalculateScale(ProgressForm progress)
        {
            // Starting at 0.01 keeps the scale positive when no object has text. The result may
            // fall below 1 when every text has room to spare.
            float scaleX = 0.01f;
            float scaleY = 0.01f;
            // Reserves one cell on each side for a frame, whether or not the object has borders.
            int frame = Frames ? 2 : 0;
            for (int i = 0; i < Report.PreparedPages.Count; i++)
            {
                using (ReportPage page = Report.PreparedPages.GetPage(i))
                {
                    foreach (ReportComponentBase c in GetObjects(page))
                    {
                        string[] lines = GetLines(c);
                        if (lines.Length == 0 || c.Width <= 0 || c.Height <= 0)
                            continue;
                        int longest = 0;
                        foreach (string line in lines)
                            longest = Math.Max(longest, line.Length);
                        // For example, a 20-character line with frames, in an object 96 units
                        // wide, needs (20 + 2) * 9.6 / 96 = 2.2.
                        scaleX = Math.Max(scaleX, (longest + frame) * CellWidth / c.Width);
                        scaleY = Math.Max(scaleY, (lines.Length + frame) * CellHeight / c.Height);
                    }
                }
            }
            // Rounding up to hundredths keeps the stored scale from falling below the one
            // required, so 2.201 becomes 2.21.
            ScaleX = (float)Math.Ceiling(scaleX * 100) / 100;
            ScaleY = (float)Math.Ceiling(scaleY * 100) / 100;
        }

        private int Col(float x)
        {
            // Rounds to the nearest cell: x = 100 at ScaleX 1 gives 100 / 9.6 = 10.4, which is
            // column 10.
            return (int)Math.Round(x * ScaleX / CellWidth);
        }

        private int Row(float y)
        {
            return (int)Math.Round(y * ScaleY / CellHeight);
        }

        private string LayoutPage(ReportPage page)
        {
            // Reset for every page, so DataSaved reports only the last page laid out.
            DataSaved = true;
            int width = Math.Max(1, Col(page.Width));
            int height = Math.Max(1, Row(page.Height));
            // Materialized because the objects are walked twice, and the lazy sequence would
            // convert rich text again on the second pass.
            List<ReportComponentBase> objects = new List<ReportComponentBase>(GetObjects(page));
            foreach (ReportComponentBase c in objects)
            {
                // The grid grows to hold objects that reach past the page. The + 1 makes column
                // Col(AbsRight) exist, since a line object's end point is drawn inclusively.
                width = Math.Max(width, Col(c.AbsRight) + 1);
                height = Math.Max(height, Row(c.AbsBottom) + 1);
            }
            char[,] chars = new char[width, height];
            int[,] lines = new int[width, height];
            foreach (ReportComponentBase c in objects)
            {
                int x0 = Col(c.AbsLeft);
                int y0 = Row(c.AbsTop);
                // An object narrower or shorter than one cell still gets one cell.
                int x1 = Math.Max(x0 + 1, Col(c.AbsRight));
                int y1 = Math.Max(y0 + 1, Row(c.AbsBottom));
                if (Frames && c is LineObject)
                {
                    // A line is drawn horizontal when it spans at least as many columns as rows,
                    // and vertical otherwise, so a diagonal line becomes one or the other.
                    if (x1 - x0 >= y1 - y0)
                        DrawLine(lines, x0, y0, x1, y0);
                    else
                        DrawLine(lines, x0, y0, x0, y1);
                    continue;
                }
                // A frame needs at least 2 by 2 cells. Shapes always get all four sides.
                bool frame = Frames && (c.Border.Lines != BorderLines.None || c is ShapeObject) && x1 - x0 >= 2 && y1 - y0 >= 2;
                if (frame)
                {
                    BorderLines b = c is ShapeObject ? BorderLines.All : c.Border.Lines;
                    if ((b & BorderLines.Top) != 0)
                        DrawLine(lines, x0, y0, x1 - 1, y0);
                    if ((b & BorderLines.Bottom) != 0)
                        DrawLine(lines, x0, y1 - 1, x1 - 1, y1 - 1);
                    if ((b & BorderLines.Left) != 0)
                        DrawLine(lines, x0, y0, x0, y1 - 1);
                    if ((b & BorderLines.Right) != 0)
                        DrawLine(lines, x1 - 1, y0, x1 - 1, y1 - 1);
                    // The text area shrinks by one cell on each side whichever borders were drawn,
                    // so a framed object 5 cells wide keeps 3 columns for text.
                    x0++;
                    y0++;
                    x1--;
                    y1--;
                }
                // Later objects overwrite the characters of earlier ones in the same cells.
                DrawText(chars, c, x0, y0, x1 - x0, y1 - y0);
            }
            List<string> result = new List<string>();
            for (int y = 0; y < height; y++)
            {
                StringBuilder line = new StringBuilder(width);
                for (int x = 0; x < width; x++)
                {
                    // Text wins over frame lines in the same cell. With TextFrames, a mask of only
                    // horizontal bits gives '-', only vertical bits '|', and any mix '+'.
                    if (chars[x, y] != '\0')
                        line.Append(chars[x, y]);
                    else if (lines[x, y] != 0)
                        line.Append(TextFrames ? ((lines[x, y] & 12) == 0 ? '-' : (lines[x, y] & 3) == 0 ? '|' : '+') : BoxChars[lines[x, y]]);
                    else
                        line.Append(' ');
                }
                // Trailing spaces are dropped, and a line left empty is kept only with EmptyLines.
                string s = line.ToString().TrimEnd();
                if (s != "" || EmptyLines)
                    result.Add(s);
            }
            PageWidth = width;
            PageHeight = height;
            // Lines end in CRLF, the last one included.
            return String.Join("\r\n", result.ToArray()) + "\r\n";
        }

        /// <summary>
        /// Marks a horizontal run along y0 from x0 to x1, then a vertical run along x0 from y0 to
        /// y1. Callers make one of the two a single point, so only the other takes effect. Each
        /// cell gets the bit of every neighbour on the line, so end cells have one side only. Masks
        /// OR together where lines meet, turning a top edge and a left edge into a corner. Cells
        /// past the grid are skipped.
        /// </summary>
        private static void DrawLine(int[,] lines, int x0, int y0, int x1, int y1)
        {
            int w = lines.GetLength(0);
            int h = lines.GetLength(1);
            for (int x = x0; x <= x1 && y0 < h; x++)
            {
                if (x >= w)
                    break;
                if (x > x0)
                    lines[x, y0] |= 1;
                if (x < x1)
                    lines[x, y0] |= 2;
            }
            for (int y = y0; y <= y1 && x0 < w; y++)
            {
                if (y >= h)
                    break;
                if (y > y0)
                    lines[x0, y] |= 4;
                if (y < y1)
                    lines[x0, y] |= 8;
            }
        }

        /// <summary>
        /// Text wraps unless it belongs to a TextObject with WordWrap off. Lines beyond the height
        /// and characters beyond the width are dropped, and either case clears DataSaved.
        /// </summary>
        private void DrawText(char[,] chars, ReportComponentBase c, int x0, int y0, int width, int height)
        {
            string[] source = GetLines(c);
            if (source.Length == 0)
                return;
            TextObject textObject = c as TextObject;
            List<string> lines = new List<string>();
            foreach (string s in source)
            {
                string rest = s;
                while (rest.Length > width && width > 0 && (textObject == null || textObject.WordWrap))
                {
                    // Searches back from index width, so a space right at the limit still counts:
                    // "hello world" at width 8 splits at 5 into "hello" and "world". A line with
                    // no space to break at is cut hard at width.
                    int cut = rest.LastIndexOf(' ', width);
                    if (cut <= 0)
                        cut = width;
                    lines.Add(rest.Substring(0, cut).TrimEnd());
                    rest = rest.Substring(cut).TrimStart();
                }
                lines.Add(rest);
            }
            if (lines.Count > height)
                DataSaved = false;
            int top = y0;
            // Uses integer halves: 2 lines of text in 5 lines of room start 1 line down. Text
            // taller than its place starts at the top.
            if (textObject != null && textObject.VertAlign == VertAlign.Center)
                top += Math.Max(0, (height - lines.Count) / 2);
            else if (textObject != null && textObject.VertAlign == VertAlign.Bottom)
                top += Math.Max(0, height - lines.Count);
            for (int i = 0; i < lines.Count && i < height; i++)
            {
                string line = lines[i];
                if (line.Length > width)
                {
                    DataSaved = false;
                    line = line.Substring(0, Math.Max(0, width));
                }
                int left = x0;
                // Also integer halves: 3 characters in 8 columns start 2 columns in.
                if (textObject != null && textObject.HorzAlign == HorzAlign.Center)
                    left += (width - line.Length) / 2;
                else if (textObject != null && textObject.HorzAlign == HorzAlign.Right)
                    left += width - line.Length;
                for (int j = 0; j < line.Length; j++)
                {
                    // Characters falling outside the grid are skipped.
                    if (left + j < chars.GetLength(0) && top + i < chars.GetLength(1))
                        chars[left + j, top + i] = line[j];
                }
            }
        }

        /// <summary>
        /// Lays out the prepared page with the given index and returns its text.
        /// </summary>
        public string ExportPage(int pageNo)
        {
            using (ReportPage page = Report.PreparedPages.GetPage(pageNo))
                return LayoutPage(page);
        }

        private string GetSequences(bool on)
        {
            StringBuilder result = new StringBuilder();
            // Gives no codes in preview mode or while PrinterType is outside the list (-1 by
            // default). Otherwise it gives the active commands in list order.
            if (!PreviewMode && PrinterType >= 0 && PrinterType < PrinterTypes.Count)
            {
                foreach (TextExportPrinterCommand command in PrinterTypes[PrinterType].Commands)
                {
                    if (command.Active)
                        result.Append(on ? command.SequenceOn : command.SequenceOff);
                }
            }
            return result.ToString();
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            // The scale must be set before any page is laid out, since Col and Row read it.
            if (AvoidDataLoss)
                CalculateScale(null);
            // The "on" codes open the output once, before the first page.
            output = new StringBuilder(GetSequences(true));
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            output.Append(LayoutPage(page));
            // A form feed follows every page, the last one included.
            if (PageBreaks && !PreviewMode)
                output.Append('\f');
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            // Taken before the "off" codes are added, so the text sent to the printer carries
            // printer codes at neither end.
            string body = output.ToString().Substring(GetSequences(true).Length);
            output.Append(GetSequences(false));
            // The printer codes go through the same Encoding as the text.
            byte[] bytes = Encoding.GetBytes(output.ToString());
            Stream.Write(bytes, 0, bytes.Length);
            if (PrintAfterExport)
                Print(body);
        }

        private void Print(string text)
        {
            // The part after the last form feed is empty, which stops printing. Without form
            // feeds, everything goes on one sheet.
            string[] pages = text.Split('\f');
            int index = 0;
            using (PrintDocument doc = new PrintDocument())
            using (Font font = new Font("Courier New", 12, GraphicsUnit.Point))
            {
                if (PrinterName != "")
                    doc.PrinterSettings.PrinterName = PrinterName;
                doc.PrinterSettings.Copies = (short)Copies;
                doc.PrintPage += (s, e) =>
                {
                    StringBuilder page = new StringBuilder();
                    foreach (char ch in pages[index])
                    {
                        // Carriage returns, form feeds and other control characters are dropped.
                        // Only newlines survive to break lines.
                        if (ch >= ' ' || ch == '\n')
                            page.Append(ch);
                    }
                    e.Graphics.DrawString(page.ToString(), font, Brushes.Black, e.MarginBounds.Location);
                    index++;
                    // index is shared with the handler through the closure and advances one page
                    // per call.
                    e.HasMorePages = index < pages.Length && pages[index].Trim() != "";
                };
                doc.Print();
            }
        }

        /// <summary>
        /// Initializes the export with the Epson ESC/P and HP PCL printer types.
        /// </summary>
        public TextExport()
        {
            // PrinterType selects a type by its index in this list: 0 for Epson, 1 for PCL. Each
            // command holds an "on" and an "off" code.
            PrinterTypes = new List<TextExportPrinterType>();
            TextExportPrinterType epson = new TextExportPrinterType("Epson ESC/P2");
            epson.Commands.Add(new TextExportPrinterCommand("Reset", "\x1B@", ""));
            epson.Commands.Add(new TextExportPrinterCommand("Condensed", "\x0F", "\x12"));
            epson.Commands.Add(new TextExportPrinterCommand("Elite 12 cpi", "\x1BM", "\x1BP"));
            epson.Commands.Add(new TextExportPrinterCommand("Bold", "\x1B" + "E", "\x1B" + "F"));
            epson.Commands.Add(new TextExportPrinterCommand("Italic", "\x1B" + "4", "\x1B" + "5"));
            epson.Commands.Add(new TextExportPrinterCommand("Draft", "\x1Bx0", "\x1Bx1"));
            PrinterTypes.Add(epson);
            TextExportPrinterType pcl = new TextExportPrinterType("HP PCL");
            pcl.Commands.Add(new TextExportPrinterCommand("Reset", "\x1B" + "E", "\x1B" + "E"));
            pcl.Commands.Add(new TextExportPrinterCommand("Landscape", "\x1B&l1O", "\x1B&l0O"));
            pcl.Commands.Add(new TextExportPrinterCommand("Condensed", "\x1B(s16.67H", "\x1B(s10H"));
            pcl.Commands.Add(new TextExportPrinterCommand("Bold", "\x1B(s3B", "\x1B(s0B"));
            pcl.Commands.Add(new TextExportPrinterCommand("Italic", "\x1B(s1S", "\x1B(s0S"));
            PrinterTypes.Add(pcl);
        }
    }
}
