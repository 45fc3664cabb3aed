using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using ZipArchive = System.IO.Compression.ZipArchive;
using System.Security;
using System.Text;
using ExportComponents;
using ExportPages;
using ExportStyles;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Export.OoXML
{
    /// <summary>
    /// Exports the report to an Excel 2007 workbook (.xlsx): a zip package with the workbook, a sheet of the
    /// report's cells (or one a page), the shared strings, the styles and drawings of the pictures.
    /// </summary>
    public class Excel2007Export : ExportBase
    {
        /// <summary>
        /// How the sheet is fitted to printed pages.
        /// </summary>
        public enum PrintFitMode
        {
            /// <summary>Printed at the scale set.</summary>
            NoScaling,
            /// <summary>The whole sheet on one page.</summary>
            FitSheetOnOnePage,
            /// <summary>All columns on one page wide.</summary>
            FitAllColumsOnOnePage,
            /// <summary>All rows on one page high.</summary>
            FitAllRowsOnOnePage
        }

        /// <summary>
        /// How pictures follow the cells they sit on.
        /// </summary>
        public enum ePictureProperties
        {
            /// <summary>Moved and sized with the cells.</summary>
            MoveAndModify,
            /// <summary>Moved with the cells, not sized.</summary>
            OnlyMove,
            /// <summary>Neither moved nor sized.</summary>
            Unchangeable
        }

        private const string MainNs = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private const string RelNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        private List<ExportMatrix> matrices;

        /// <summary>Gets or sets whether pictures are exported.</summary>
        public bool Wysiwyg { get; set; } = true;

        /// <summary>Gets or sets whether the report's page breaks are kept as row breaks.</summary>
        public bool PageBreaks { get; set; } = true;

        /// <summary>Gets or sets whether only the objects of data bands are exported.</summary>
        public bool DataOnly { get; set; }

        /// <summary>Gets or sets whether pages follow each other without gaps (kept for the form).</summary>
        public bool Seamless { get; set; }

        /// <summary>Gets or sets whether the layout is optimized for printing (kept for the form).</summary>
        public bool PrintOptimized { get; set; }

        /// <summary>Gets or sets whether each group goes to its own sheet (kept for the form).</summary>
        public bool GroupOnSeparateSheet { get; set; }

        /// <summary>Gets or sets whether each page goes to its own sheet.</summary>
        public bool SplitPages { get; set; }

        /// <summary>Gets or sets the factor the font sizes are multiplied by.</summary>
        public float FontScale { get; set; } = 1;

        /// <summary>Gets or sets whether <see cref="PrintFit"/> is used instead of <see cref="PrintScale"/>.</summary>
        public bool UsePresetScale { get; set; } = true;

        /// <summary>Gets or sets the print scale in percent.</summary>
        public int PrintScale { get; set; } = 100;

        /// <summary>Gets or sets how the sheet is fitted to printed pages.</summary>
        public PrintFitMode PrintFit { get; set; }

        /// <summary>Gets or sets the number of rows frozen at the top.</summary>
        public int PinX { get; set; }

        /// <summary>Gets or sets the number of columns frozen at the left.</summary>
        public int PinY { get; set; }

        /// <summary>Gets or sets whether cells get the number formats of their objects (else General).</summary>
        public bool UseLocaleFormating { get; set; } = true;

        /// <summary>Gets or sets whether currencies are written in accounting format.</summary>
        public bool CurrencyToAccounting { get; set; } = true;

        /// <summary>Gets or sets whether the sheet shows gridlines.</summary>
        public bool ShowGridlines { get; set; } = true;

        /// <summary>Gets or sets how pictures follow the cells.</summary>
        public ePictureProperties PictureProperties { get; set; } = ePictureProperties.OnlyMove;

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return Res.Get("ImportExport,Export,Excel,Xlsx");
        }

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (Excel2007ExportForm form = new Excel2007ExportForm())
                return form.ShowDialog(this);
        }

        /// <inheritdoc/>
        protected override void Start()
        {
            matrices = new List<ExportMatrix>();
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            if (SplitPages || matrices.Count == 0)
                matrices.Add(new ExportMatrix() { DataOnly = DataOnly });
            matrices[matrices.Count - 1].AddPage(page);
        }

        private static string Esc(string text)
        {
            return SecurityElement.Escape(text ?? "");
        }

        private static string Num(double value)
        {
            return ExportUtils.FloatToString(value, 4);
        }

        private static string Argb(System.Drawing.Color color)
        {
            return "FF" + ExportUtils.GetHtmlColor(color).Substring(1);
        }

        private static string CellName(int column, int row)
        {
            string name = "";
            for (column++; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name + (row + 1);
        }

        private static void AddEntry(ZipArchive zip, string name, string text)
        {
            using (Stream stream = zip.CreateEntry(name).Open())
            {
                byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + text);
                stream.Write(data, 0, data.Length);
            }
        }

        private string Sheet(ExportPage page, List<FontSource> styles, List<string> strings, StringBuilder drawing, List<ExportComponent> pictures)
        {
            StringBuilder sb = new StringBuilder("<worksheet xmlns=\"" + MainNs + "\" xmlns:r=\"" + RelNs + "\">");
            if (UsePresetScale && PrintFit != PrintFitMode.NoScaling)
                sb.Append("<sheetPr><pageSetUpPr fitToPage=\"1\"/></sheetPr>");
            sb.Append("<sheetViews><sheetView workbookViewId=\"0\"" + (ShowGridlines ? "" : " showGridLines=\"0\"") + ">");
            if (PinX > 0 || PinY > 0)
                sb.Append("<pane" + (PinY > 0 ? " xSplit=\"" + PinY + "\"" : "") + (PinX > 0 ? " ySplit=\"" + PinX + "\"" : "") + " topLeftCell=\"" + CellName(PinY, PinX) +
                    "\" activePane=\"" + (PinX > 0 && PinY > 0 ? "bottomRight" : PinX > 0 ? "bottomLeft" : "topRight") + "\" state=\"frozen\"/>");
            sb.Append("</sheetView></sheetViews><cols>");
            for (int i = 0; i < page.Width - 1; i++)
                sb.Append("<col min=\"" + (i + 1) + "\" max=\"" + (i + 1) + "\" width=\"" + Num((page.GetColumnX(i + 1) - page.GetColumnX(i)) / 7) + "\" customWidth=\"1\"/>");
            sb.Append("</cols><sheetData>");
            StringBuilder merged = new StringBuilder();
            int mergeCount = 0;
            List<int> breaks = new List<int>();
            for (int j = 0; j < page.Height - 1; j++)
            {
                if (page.GetRowY(j) >= page.GetPageBreakPosition(breaks.Count))
                    breaks.Add(j);
                sb.Append("<row r=\"" + (j + 1) + "\" ht=\"" + Num((page.GetRowY(j + 1) - page.GetRowY(j)) * 0.75) + "\" customHeight=\"1\">");
                for (int i = 0; i < page.Width - 1; i++)
                {
                    int index = page.GetCellIndex(i, j);
                    if (index == -1)
                        continue;
                    int x, y, colSpan, rowSpan;
                    page.GetCellBounds(index, out x, out y, out colSpan, out rowSpan);
                    ExportComponent c = page.GetComponent(index);
                    FontSource style = page.GetStyle(c.GetStyleIndex());
                    int s = styles.IndexOf(style);
                    if (s < 0)
                    {
                        s = styles.Count;
                        styles.Add(style);
                    }
                    sb.Append("<c r=\"" + CellName(i, j) + "\" s=\"" + (s + 1) + "\"");
                    if (x == i && y == j)
                    {
                        if (colSpan > 1 || rowSpan > 1)
                        {
                            merged.Append("<mergeCell ref=\"" + CellName(x, y) + ":" + CellName(x + colSpan - 1, y + rowSpan - 1) + "\"/>");
                            mergeCount++;
                        }
                        if (!c.IsValueCell())
                        {
                            if (Wysiwyg)
                            {
                                pictures.Add(c);
                                drawing.Append(Anchor(pictures.Count, x, y, colSpan, rowSpan));
                            }
                        }
                        else if (c.IsNumeric())
                            sb.Append("><v>" + ((decimal)c.Value).ToString(CultureInfo.InvariantCulture) + "</v></c>");
                        else if (c.Text != "")
                        {
                            int n = strings.IndexOf(c.Text);
                            if (n < 0)
                            {
                                n = strings.Count;
                                strings.Add(c.Text);
                            }
                            sb.Append(" t=\"s\"><v>" + n + "</v></c>");
                        }
                    }
                    if (sb[sb.Length - 1] != '>')
                        sb.Append("/>");
                }
                sb.Append("</row>");
            }
            sb.Append("</sheetData>");
            if (mergeCount > 0)
                sb.Append("<mergeCells count=\"" + mergeCount + "\">" + merged + "</mergeCells>");
            ReportPage first = page.pages[0];
            sb.Append("<pageMargins left=\"" + Num(first.LeftMargin / 25.4) + "\" right=\"" + Num(first.RightMargin / 25.4) + "\" top=\"" + Num(first.TopMargin / 25.4) +
                "\" bottom=\"" + Num(first.BottomMargin / 25.4) + "\" header=\"0\" footer=\"0\"/>");
            sb.Append("<pageSetup orientation=\"" + (first.Landscape ? "landscape" : "portrait") + "\"");
            if (!UsePresetScale)
                sb.Append(" scale=\"" + PrintScale + "\"");
            else if (PrintFit != PrintFitMode.NoScaling)
                sb.Append(" fitToWidth=\"" + (PrintFit == PrintFitMode.FitAllRowsOnOnePage ? 0 : 1) + "\" fitToHeight=\"" + (PrintFit == PrintFitMode.FitAllColumsOnOnePage ? 0 : 1) + "\"");
            sb.Append("/>");
            breaks.Remove(0);
            if (PageBreaks && breaks.Count > 0)
            {
                sb.Append("<rowBreaks count=\"" + breaks.Count + "\" manualBreakCount=\"" + breaks.Count + "\">");
                foreach (int row in breaks)
                    sb.Append("<brk id=\"" + row + "\" max=\"16383\" man=\"1\"/>");
                sb.Append("</rowBreaks>");
            }
            if (drawing.Length > 0)
                sb.Append("<drawing r:id=\"rId1\"/>");
            return sb.Append("</worksheet>").ToString();
        }

        private string Anchor(int number, int x, int y, int colSpan, int rowSpan)
        {
            string edit = PictureProperties == ePictureProperties.MoveAndModify ? "twoCell" : PictureProperties == ePictureProperties.OnlyMove ? "oneCell" : "absolute";
            return "<xdr:twoCellAnchor editAs=\"" + edit + "\"><xdr:from><xdr:col>" + x + "</xdr:col><xdr:colOff>0</xdr:colOff><xdr:row>" + y + "</xdr:row><xdr:rowOff>0</xdr:rowOff></xdr:from>" +
                "<xdr:to><xdr:col>" + (x + colSpan) + "</xdr:col><xdr:colOff>0</xdr:colOff><xdr:row>" + (y + rowSpan) + "</xdr:row><xdr:rowOff>0</xdr:rowOff></xdr:to>" +
                "<xdr:pic><xdr:nvPicPr><xdr:cNvPr id=\"" + (number + 1) + "\" name=\"Picture " + number + "\"/><xdr:cNvPicPr/></xdr:nvPicPr><xdr:blipFill><a:blip r:embed=\"rId" + number +
                "\"/><a:stretch><a:fillRect/></a:stretch></xdr:blipFill><xdr:spPr><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></xdr:spPr></xdr:pic><xdr:clientData/></xdr:twoCellAnchor>";
        }

        private string Styles(List<FontSource> styles)
        {
            StringBuilder formats = new StringBuilder(), fonts = new StringBuilder(), fills = new StringBuilder(), borders = new StringBuilder(), xfs = new StringBuilder();
            int formatCount = 0;
            for (int i = 0; i < styles.Count; i++)
            {
                FontSource style = styles[i];
                string code = UseLocaleFormating ? ExportUtils.ConvertFormat(style.Format, CurrencyToAccounting, true) : "General";
                int formatId = 0;
                if (code != "General" && code != "")
                {
                    formatId = 164 + formatCount++;
                    formats.Append("<numFmt numFmtId=\"" + formatId + "\" formatCode=\"" + Esc(code) + "\"/>");
                }
                System.Drawing.Font font = style.Font;
                fonts.Append("<font>" + (font.Bold ? "<b/>" : "") + (font.Italic ? "<i/>" : "") + (font.Underline ? "<u/>" : "") + (font.Strikeout ? "<strike/>" : "") +
                    "<sz val=\"" + Num(font.SizeInPoints * FontScale) + "\"/><color rgb=\"" + Argb(style.TextColor) + "\"/><name val=\"" + Esc(font.Name) + "\"/></font>");
                fills.Append(style.FillColor.A == 0 ? "<fill><patternFill patternType=\"none\"/></fill>" :
                    "<fill><patternFill patternType=\"solid\"><fgColor rgb=\"" + Argb(style.FillColor) + "\"/></patternFill></fill>");
                borders.Append("<border>");
                foreach (BorderLines side in new BorderLines[] { BorderLines.Left, BorderLines.Right, BorderLines.Top, BorderLines.Bottom })
                {
                    string name = side.ToString().ToLower();
                    borders.Append((style.Border.Lines & side) == 0 ? "<" + name + "/>" :
                        "<" + name + " style=\"" + (style.Border.Width > 1.5f ? "medium" : "thin") + "\"><color rgb=\"" + Argb(style.Border.Color) + "\"/></" + name + ">");
                }
                borders.Append("<diagonal/></border>");
                string horz = style.HorzAlign == HorzAlign.Center ? "center" : style.HorzAlign == HorzAlign.Right ? "right" : style.HorzAlign == HorzAlign.Justify ? "justify" : "left";
                string vert = style.VertAlign == VertAlign.Center ? "center" : style.VertAlign == VertAlign.Bottom ? "bottom" : "top";
                xfs.Append("<xf numFmtId=\"" + formatId + "\" fontId=\"" + (i + 1) + "\" fillId=\"" + (i + 2) + "\" borderId=\"" + (i + 1) +
                    "\" xfId=\"0\" applyNumberFormat=\"1\" applyFont=\"1\" applyFill=\"1\" applyBorder=\"1\" applyAlignment=\"1\"><alignment horizontal=\"" + horz + "\" vertical=\"" + vert + "\"" +
                    (style.WordWrap ? " wrapText=\"1\"" : "") + (style.Angle != 0 ? " textRotation=\"" + (style.Angle <= 90 ? style.Angle : style.Angle >= 270 ? 360 - style.Angle + 90 : 0) + "\"" : "") + "/></xf>");
            }
            return "<styleSheet xmlns=\"" + MainNs + "\">" + (formatCount > 0 ? "<numFmts count=\"" + formatCount + "\">" + formats + "</numFmts>" : "") +
                "<fonts count=\"" + (styles.Count + 1) + "\"><font><sz val=\"11\"/><name val=\"Calibri\"/></font>" + fonts + "</fonts>" +
                "<fills count=\"" + (styles.Count + 2) + "\"><fill><patternFill patternType=\"none\"/></fill><fill><patternFill patternType=\"gray125\"/></fill>" + fills + "</fills>" +
                "<borders count=\"" + (styles.Count + 1) + "\"><border><left/><right/><top/><bottom/><diagonal/></border>" + borders + "</borders>" +
                "<cellStyleXfs count=\"1\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\"/></cellStyleXfs>" +
                "<cellXfs count=\"" + (styles.Count + 1) + "\"><xf numFmtId=\"0\" fontId=\"0\" fillId=\"0\" borderId=\"0\" xfId=\"0\"/>" + xfs + "</cellXfs>" +
                "<cellStyles count=\"1\"><cellStyle name=\"Normal\" xfId=\"0\" builtinId=\"0\"/></cellStyles></styleSheet>";
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            List<FontSource> styles = new List<FontSource>();
            List<string> strings = new List<string>();
            StringBuilder types = new StringBuilder("<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                "<Default Extension=\"png\" ContentType=\"image/png\"/>" +
                "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                "<Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>" +
                "<Override PartName=\"/xl/sharedStrings.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml\"/>");
            StringBuilder sheets = new StringBuilder();
            StringBuilder bookRels = new StringBuilder("<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
            const string rel = "<Relationship Id=\"rId{0}\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/{1}\" Target=\"{2}\"/>";
            using (ZipArchive zip = new ZipArchive(Stream, ZipArchiveMode.Create, true))
            {
                int imageCount = 0;
                for (int n = 1; n <= matrices.Count; n++)
                {
                    ExportPage page = matrices[n - 1].Prepare();
                    StringBuilder drawing = new StringBuilder();
                    List<ExportComponent> pictures = new List<ExportComponent>();
                    AddEntry(zip, "xl/worksheets/sheet" + n + ".xml", Sheet(page, styles, strings, drawing, pictures));
                    types.Append("<Override PartName=\"/xl/worksheets/sheet" + n + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                    string name = page.pages[0].Name + (matrices.Count > 1 ? " " + n : "");
                    sheets.Append("<sheet name=\"" + Esc(name.Length > 31 ? name.Substring(0, 31) : name) + "\" sheetId=\"" + n + "\" r:id=\"rId" + (n + 2) + "\"/>");
                    bookRels.Append(String.Format(rel, n + 2, "worksheet", "worksheets/sheet" + n + ".xml"));
                    if (drawing.Length == 0)
                        continue;
                    AddEntry(zip, "xl/worksheets/_rels/sheet" + n + ".xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                        String.Format(rel, 1, "drawing", "../drawings/drawing" + n + ".xml") + "</Relationships>");
                    AddEntry(zip, "xl/drawings/drawing" + n + ".xml", "<xdr:wsDr xmlns:xdr=\"http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing\" " +
                        "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"" + RelNs + "\">" + drawing + "</xdr:wsDr>");
                    types.Append("<Override PartName=\"/xl/drawings/drawing" + n + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.drawing+xml\"/>");
                    StringBuilder drawingRels = new StringBuilder("<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        imageCount++;
                        using (Stream stream = zip.CreateEntry("xl/media/image" + imageCount + ".png").Open())
                            pictures[i].PictureStream.WriteTo(stream);
                        drawingRels.Append(String.Format(rel, i + 1, "image", "../media/image" + imageCount + ".png"));
                    }
                    AddEntry(zip, "xl/drawings/_rels/drawing" + n + ".xml.rels", drawingRels + "</Relationships>");
                }
                AddEntry(zip, "[Content_Types].xml", types + "</Types>");
                AddEntry(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    String.Format(rel, 1, "officeDocument", "xl/workbook.xml") + "</Relationships>");
                AddEntry(zip, "xl/workbook.xml", "<workbook xmlns=\"" + MainNs + "\" xmlns:r=\"" + RelNs + "\"><sheets>" + sheets + "</sheets></workbook>");
                AddEntry(zip, "xl/_rels/workbook.xml.rels", bookRels + String.Format(rel, 1, "styles", "styles.xml") + String.Format(rel, 2, "sharedStrings", "sharedStrings.xml") + "</Relationships>");
                AddEntry(zip, "xl/styles.xml", Styles(styles));
                StringBuilder sst = new StringBuilder("<sst xmlns=\"" + MainNs + "\" count=\"" + strings.Count + "\" uniqueCount=\"" + strings.Count + "\">");
                foreach (string text in strings)
                    sst.Append("<si><t xml:space=\"preserve\">" + Esc(text.Replace("\r", "")) + "</t></si>");
                AddEntry(zip, "xl/sharedStrings.xml", sst + "</sst>");
            }
        }
    }
}
