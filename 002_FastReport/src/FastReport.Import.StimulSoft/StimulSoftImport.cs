/*
 * Converts an XML report definition from another designer into the report object model. LoadReport
 * parses the stream, and the pipeline then reads report settings and the unit, data connections,
 * styles and pages in that fixed order, because later steps use the unit, data sources and styles
 * set by earlier ones. Each page is processed in two passes over its components, sorted by top
 * edge. The first pass creates data, title, summary, page and column bands and places
 * free-standing objects; the second attaches header, footer, group and child bands to the nearest
 * bands found by vertical distance. The current page, root node, unit and a horizontal panel
 * offset live in fields that are reset on each load, and subreport links by page guid are resolved
 * after all pages exist.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Xml;
using FastReport.Utils;
using FastReport.Barcode;
using FastReport.SVG;
using FastReport.Dialog;
using FastReport.Data;
using FastReport.Data.JsonConnection;
using System.IO;
using FastReport.MSChart;
using FastReport.Map;
using FastReport.Matrix;
using FastReport.DataVisualization.Charting;
using FastReport.Table;
using System.Linq;
using System.Windows.Forms;
using FastReport.Gauge;

namespace FastReport.Import.StimulSoft
{
    /// <summary>
    /// Provides a functionality for importing StimulSoft format reports.
    /// </summary>
    public class StimulSoftImport : ImportBase
    {
        /// <summary>
        /// Page being built for the current non-dialog source page; it is replaced at the start of
        /// each page. FindBandInPage always searches this page, even while a subreport page is
        /// being filled.
        /// </summary>
        private ReportPage headerReportPage;
        /// <summary>
        /// Root element of the loaded document, set by LoadReport. Every step of the import
        /// pipeline reads it, so none of them may run before a load.
        /// </summary>
        private XmlNode root;
        /// <summary>
        /// Report unit read from the root before anything else. ConvertRectF, ConvertPadding and
        /// the page size conversions multiply by its pixels-per-unit factor to get pixel values.
        /// </summary>
        private PageUnits mainUnit;
        /// <summary>
        /// Horizontal shift added to each imported object's X while the children of a panel-like
        /// container are processed. It is set to the container's left edge and then back to 0, so
        /// objects outside containers get no shift.
        /// </summary>
        private float currentOffsetX;

        /// <inheritdoc/>
        public StimulSoftImport():base()
        {
        }

        /// <summary>
        /// Reduces a type attribute to the key the switches compare against. A name without a dot
        /// is returned unchanged; otherwise the last dot-separated segment is taken and every "Sti"
        /// in it is removed, e.g. "A.B.StiText" gives "Text".
        /// </summary>
        private string GetShortClassName(string name)
        {
            if(!name.Contains("."))
                return name;
            string[] names = name.Split(new char[] { '.' });
            return names[names.Length - 1].Replace("Sti", "");
        }
        private string RemoveHttp(string str)
        {
            return str.Replace("http://", "").Replace("https://", "");
        }

        #region ProcessComponent
        /// <summary>
        /// Creates a picture object inside c, or hands off to ProcessSVGObject when the URL's file
        /// extension is ".svg" or the SVG content text ends in ".svg"; the extension test is
        /// case-sensitive. The offset flag moves the object into band-relative coordinates, while
        /// inside a table cell the object is resized to fill the cell instead.
        /// </summary>
        private void ProcessImage(ReportComponentBase c, XmlNode node, bool offset)
        {
            if (node["ImageURL"] != null && new FileInfo(node["ImageURL"].InnerText).Extension == ".svg"
                || node["SvgContent"] != null && node["SvgContent"].InnerText.EndsWith(".svg"))
            {
                ProcessSVGObject(c, node, offset);
                return;
            }

            PictureObject img = ComponentsFactory.CreatePictureObject(node["Name"].InnerText, c);
            ProcessObject(img, node);

            // In a table cell the rectangle is moved to the origin, then to (1,1), and shrunk by 2
            // in each direction, leaving a one-pixel inset on every side: a 40x20 rectangle at
            // (100,50) becomes (1,1,38,18).
            if (c is FastReport.Table.TableCell)
            {
                RectangleF r = ConvertRectF(node["ClientRectangle"].InnerText);
                r.Offset(-r.Left, -r.Top);
                r.Offset(-r.Left + 1, -r.Top + 1);
                r.Width -= 2;
                r.Height -= 2;
                img.Bounds = r;
            }
            else if (offset)
                ApplyOffset(img, c);

            if (node["Margins"] != null)
                img.Padding = ConvertPixelPadding(node["Margins"].InnerText);

            // Only the first source present is used, in this order: image URL, SVG content text,
            // data column, then embedded image data.
            if (node["ImageURL"] != null)
                img.ImageLocation = node["ImageURL"].InnerText;
            else if (node["SvgContent"] != null)
                img.ImageLocation = node["SvgContent"].InnerText;
            else if (node["DataColumn"] != null)
                img.DataColumn = node["DataColumn"].InnerText;
            else if (node["Image"] != null)
            {
                MemoryStream stream = new MemoryStream();
                StreamWriter sw = new StreamWriter(stream);
                // Embedded image data is Base64 text that is decoded to bytes and converted to an
                // image. Invalid Base64 makes Convert.FromBase64String throw a FormatException.
                byte[] file = Convert.FromBase64String(node["Image"].InnerText);
                img.Image = FRConvert.ToImage(file);
                sw.Dispose();
                stream.Dispose();
            }

            // Stretch true maps to Zoom, which scales the image and keeps its aspect ratio; false
            // maps to Normal.
            if (node["Stretch"] != null)
                img.SizeMode = UnitsConverter.ConvertBool(node["Stretch"].InnerText) ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
        }

        /// <summary>
        /// Uses the same placement rules as ProcessImage but creates an SVG object. Only the image
        /// URL or the SVG content text is read as the source.
        /// </summary>
        private void ProcessSVGObject(ReportComponentBase c, XmlNode node, bool offset)
        {
            SVGObject svg = ComponentsFactory.CreateSVGObject(node["Name"].InnerText, c);
            ProcessObject(svg, node);

            // Inside a table cell the SVG gets the same one-pixel inset as a picture.
            if (c is FastReport.Table.TableCell)
            {
                RectangleF r = ConvertRectF(node["ClientRectangle"].InnerText);
                r.Offset(-r.Left, -r.Top);
                r.Offset(-r.Left + 1, -r.Top + 1);
                r.Width -= 2;
                r.Height -= 2;
                svg.Bounds = r;
            }
            else if (offset)
                ApplyOffset(svg, c);

            if (node["Margins"] != null)
                svg.Padding = ConvertPixelPadding(node["Margins"].InnerText);

            if (node["ImageURL"] != null)
                svg.ImageLocation = node["ImageURL"].InnerText;
            else if (node["SvgContent"] != null)
                svg.ImageLocation = node["SvgContent"].InnerText;
        }

        /// <summary>
        /// Creates a check box whose bounds come from the element's rectangle via ProcessObject.
        /// Those bounds are then replaced when the parent is a table cell, or shifted to
        /// band-relative coordinates when offset is set.
        /// </summary>
        private void ProcessCheckBox(ReportComponentBase c, XmlNode node, bool offset)
        {
            CheckBoxObject box = ComponentsFactory.CreateCheckBoxObject(node["Name"].InnerText, c);
            ProcessObject(box, node);

            if (c is FastReport.Table.TableCell)
            {
                // Inside a cell the box becomes a square at (1,1) whose side is one less than its
                // shorter imported edge, e.g. 20x12 gives (1,1,11,11).
                box.Bounds = new RectangleF(1, 1, Math.Min(box.Width, box.Height) - 1, Math.Min(box.Width, box.Height) - 1);
            }
            else if (offset)
                ApplyOffset(box, c);

            // The same CheckedValue text feeds both the static Checked state and the data column;
            // "CheckedValue=" and every "&" are stripped to form the column name.
            if (node["CheckedValue"] != null)
            {
                box.Checked = UnitsConverter.ConvertBool(node["CheckedValue"].InnerText.Replace("true", "").Replace("false", ""));
                box.DataColumn = node["CheckedValue"].InnerText.Replace("CheckedValue=", "").Replace("&", "");
            }

            if (node["Editable"] != null)
                box.Editable = UnitsConverter.ConvertBool(node["Editable"].InnerText);

            // The checked-state brush is reduced to a single color, because the check color is a
            // plain color.
            if (node["CheckedBrushValue"] != null)
                box.CheckColor = UnitsConverter.ConvertBrushToColor(UnitsConverter.ConvertBrush(node["CheckedBrushValue"].InnerText));
            if (node["CheckedStringValue"] != null)
                box.CheckedSymbol = UnitsConverter.ConvertCheckSymbol(node["CheckedStringValue"].InnerText);
        }

        /// <summary>
        /// Handles the line primitive by its LinesOfObject type; a type not listed falls through
        /// the switch and creates nothing. A diagonal line runs from the top-left to the
        /// bottom-right corner of its bounds, so the two diagonal directions differ only in how the
        /// bounds are set.
        /// </summary>
        private void ProcessLine(BandBase band, XmlNode node, bool offset)
        {
            switch (GetShortClassName(node["LinesOfObject"].Attributes["type"].Value))
            {
                case "LineBottomRight":
                    LineObject lineObjectbrtr = ComponentsFactory.CreateLineObject(node["Name"].InnerText, band);
                    ProcessObject(lineObjectbrtr, node);
                    lineObjectbrtr.Diagonal = true;
                    // Moving Y to the bottom edge and negating the height flips the diagonal:
                    // rectangle (10,20,30,40) becomes (10,60,30,-40), so the line runs from
                    // (10,60) up to (40,20).
                    RectangleF rectF = ConvertRectF(node["ClientRectangle"].InnerText);
                    lineObjectbrtr.Bounds = new RectangleF(rectF.X, rectF.Y + rectF.Height, rectF.Width, -rectF.Height);
                    if (offset)
                        ApplyOffset(lineObjectbrtr, band);

                    if (node["DefaultBorderColor"] != null)
                        lineObjectbrtr.Border.Color = UnitsConverter.ConvertColor(node["DefaultBorderColor"].InnerText);
                    if (node["DefaultBorderSize"] != null)
                        lineObjectbrtr.Border.Width = UnitsConverter.ConvertFloat(node["DefaultBorderSize"].InnerText);
                    if (node["DefaultBorderStyle"] != null)
                        lineObjectbrtr.Border.Style = UnitsConverter.ConvertLineStyle(node["DefaultBorderStyle"].InnerText);
                    break;
                // This case keeps the rectangle set by ProcessObject, so the diagonal runs from
                // the top-left to the bottom-right corner.
                case "LineTopRight":
                    LineObject lineObjecttr = ComponentsFactory.CreateLineObject(node["Name"].InnerText, band);
                    ProcessObject(lineObjecttr, node);
                    lineObjecttr.Diagonal = true;
                    if (offset)
                        ApplyOffset(lineObjecttr, band);

                    if (node["DefaultBorderColor"] != null)
                        lineObjecttr.Border.Color = UnitsConverter.ConvertColor(node["DefaultBorderColor"].InnerText);
                    if (node["DefaultBorderSize"] != null)
                        lineObjecttr.Border.Width = UnitsConverter.ConvertFloat(node["DefaultBorderSize"].InnerText);
                    if (node["DefaultBorderStyle"] != null)
                        lineObjecttr.Border.Style = UnitsConverter.ConvertLineStyle(node["DefaultBorderStyle"].InnerText);
                    break;
                // Horizontal and vertical lines keep their imported rectangle and only take the
                // border color, width and style.
                case "HorizontalLine":
                case "VerticalLine":
                    LineObject lineObject = ComponentsFactory.CreateLineObject(node["Name"].InnerText, band);
                    ProcessObject(lineObject, node);
                    if (offset)
                        ApplyOffset(lineObject, band);

                    if (node["DefaultBorderColor"] != null)
                        lineObject.Border.Color = UnitsConverter.ConvertColor(node["DefaultBorderColor"].InnerText);
                    if (node["DefaultBorderSize"] != null)
                        lineObject.Border.Width = UnitsConverter.ConvertFloat(node["DefaultBorderSize"].InnerText);
                    if (node["DefaultBorderStyle"] != null)
                        lineObject.Border.Style = UnitsConverter.ConvertLineStyle(node["DefaultBorderStyle"].InnerText);
                    break;
            }
        }

        /// <summary>
        /// Each character of the code becomes one segment: code "12345" gives a SegmentCount of 5.
        /// </summary>
        private void ProcessZipCode(BandBase band, XmlNode node, bool offset)
        {
            ZipCodeObject zipObject = ComponentsFactory.CreateZipCodeObject(node["Name"].InnerText, band);
            ProcessObject(zipObject, node);
            if (offset)
                ApplyOffset(zipObject, band);

            if (node["Code"] != null)
            {
                zipObject.Text = node["Code"].InnerText;
                zipObject.SegmentCount = node["Code"].InnerText.Length;
            }
            if (node["SpaceBetweenElements"] != null)
                zipObject.Spacing = UnitsConverter.ConvertFloat(node["SpaceBetweenElements"].InnerText);
        }

        /// <summary>
        /// Builds a matrix from the cross-tab's child components in two passes. The first pass
        /// collects total cells by Guid, so that the column and row headers in the second pass can
        /// look them up by TotalGuid. A TotalGuid with no collected cell throws
        /// KeyNotFoundException.
        /// </summary>
        private void ProcessCrossTab(BandBase band, XmlNode node, bool offset)
        {
            MatrixObject m = ComponentsFactory.CreateMatrixObject(node["Name"].InnerText, band);
            // AutoSize is off, so the matrix keeps the bounds that ProcessObject assigns.
            m.AutoSize = false;
            ProcessObject(m, node);
            if (node["DataSourceName"] != null)
                m.DataSource = Report.GetDataSource(node["DataSourceName"].InnerText);
            if (offset)
                ApplyOffset(m, band);

            Dictionary<string, TableCell> crosstabTextCells = new Dictionary<string, TableCell>();

            foreach (XmlNode crossTabItem in node["Components"])
            {
                string shortClassName = GetShortClassName(crossTabItem.Attributes["type"].Value);

                if (shortClassName == "CrossColumnTotal" ||
                    shortClassName == "CrossRowTotal")
                    crosstabTextCells.Add(crossTabItem["Guid"].InnerText, ProcessTableCell(crossTabItem));
            }

            foreach (XmlNode crossTabItem in node["Components"])
            {
                switch (GetShortClassName(crossTabItem.Attributes["type"].Value))
                {
                    case "CrossColumn":
                        // The header expression is the Value text with every '&' and '=' removed.
                        // BuildTemplate runs right after the descriptor is added, so its template
                        // column, row and cell exist before their size and content are set.
                        MatrixHeaderDescriptor cd = new MatrixHeaderDescriptor(crossTabItem["Value"].InnerText.Replace("&", "").Replace("=", ""));
                        m.Data.Columns.Add(cd);
                        m.BuildTemplate();
                        RectangleF columnTemplate = ConvertRectF(crossTabItem["ClientRectangle"].InnerText);
                        cd.TemplateColumn.Width = columnTemplate.Width;
                        cd.TemplateRow.Height = columnTemplate.Height;
                        // Content and formatting come from a temporary cell built by
                        // ProcessTableCell; Brackets "{,}" makes braces the expression delimiters
                        // in the cell text.
                        cd.TemplateCell.AssignAll(ProcessTableCell(crossTabItem));
                        cd.TemplateCell.Brackets = "{,}";
                        if (crossTabItem["ShowTotal"] != null)
                            cd.Totals = UnitsConverter.ConvertBool(crossTabItem["ShowTotal"].InnerText);
                        if (crossTabItem["TotalGuid"] != null)
                            cd.TemplateTotalCell = crosstabTextCells[crossTabItem["TotalGuid"].InnerText];
                        break;
                    case "CrossRow":
                        MatrixHeaderDescriptor rd = new MatrixHeaderDescriptor(crossTabItem["Value"].InnerText.Replace("&", "").Replace("=", ""));
                        m.Data.Rows.Add(rd);
                        m.BuildTemplate();
                        RectangleF rowTemplate = ConvertRectF(crossTabItem["ClientRectangle"].InnerText);
                        rd.TemplateColumn.Width = rowTemplate.Width;
                        rd.TemplateRow.Height = rowTemplate.Height;
                        rd.TemplateCell.AssignAll(ProcessTableCell(crossTabItem));
                        rd.TemplateCell.Brackets = "{,}";
                        if (crossTabItem["TotalGuid"] != null)
                            rd.TemplateTotalCell = crosstabTextCells[crossTabItem["TotalGuid"].InnerText];
                        if (crossTabItem["ShowTotal"] != null)
                            rd.Totals = UnitsConverter.ConvertBool(crossTabItem["ShowTotal"].InnerText);
                        break;
                    // Data cells take their aggregate function from the element through
                    // UnitsConverter. When TextInCells is "Text", the expression and template text
                    // are cleared and an image object is placed in the template cell instead,
                    // without offset.
                    case "CrossSummary":
                        MatrixCellDescriptor cell = new MatrixCellDescriptor(crossTabItem["Value"].InnerText.Replace("&", "").Replace("=", ""), UnitsConverter.GetMatrixAggregateFunction(crossTabItem));
                        m.Data.Cells.Add(cell);
                        m.BuildTemplate();
                        cell.TemplateCell.AssignAll(ProcessTableCell(crossTabItem));
                        cell.TemplateCell.Brackets = "{,}";
                        if (crossTabItem["TextInCells"] != null && crossTabItem["TextInCells"].InnerText == "Text")
                        {
                            cell.Expression = "";
                            cell.TemplateCell.Text = "";
                            ProcessImage(cell.TemplateCell, crossTabItem, false);
                        }
                        break;
                }
            }
            // A last BuildTemplate makes the template reflect every descriptor and assigned cell.
            m.BuildTemplate();

        }

        /// <summary>
        /// Converts a table element. Cells arrive in row-major order and are counted by j, and a
        /// new row starts whenever j is a multiple of the column count. Once HeaderRowsCount rows
        /// exist, the remaining rows go into a new table held by a growing data band on a subreport
        /// page, while the header rows stay in the original table on the band.
        /// </summary>
        private void ProcessTable(BandBase band, XmlNode node, bool offset)
        {
            TableObject table = ComponentsFactory.CreateTableObject(node["Name"].InnerText, band);
            ProcessObject(table, node);
            int fixedRows = 0;
            DataBand dataBand = null;
            var bounds = table.Bounds;

            // In offset mode only Y changes: the bounds move up by the band's top, as in
            // ApplyOffset.
            if (offset)
            {
                float x = 0;
                bounds.Offset(x, -band.Bounds.Top);
                table.Bounds = bounds;
            }

            if (node["HeaderRowsCount"] != null)
            {
                fixedRows = UnitsConverter.ConvertInt(node["HeaderRowsCount"].InnerText);
                table.FixedRows = fixedRows;
            }

            // Without ColumnCount the table is taken to have 5 columns.
            int columns = 5;

            if (node["ColumnCount"] != null)
            {
                columns = UnitsConverter.ConvertInt(node["ColumnCount"].InnerText);
            }

            table.ColumnCount = columns;

            int j = 0;
            TableRow row = new TableRow();
            foreach (XmlNode row_item in node["Components"])
            {
                if (j % columns == 0)
                {
                    // This switch happens once, when the header rows are complete. With
                    // HeaderRowsCount 0 or absent it happens before the first row, so the original
                    // table keeps no rows. The subreport takes the remaining bounds, and its page
                    // gets a millimeter paper size from those pixel bounds and zero margins.
                    if (dataBand == null && table.Rows.Count == fixedRows)
                    {
                        SubreportObject subreport = ComponentsFactory.CreateSubreportObject("SubReport" + node["Name"].InnerText, band);
                        ReportPage subc = ComponentsFactory.CreateReportPage(this.Report);
                        subreport.Bounds = bounds;
                        subc.PaperWidth = subreport.Bounds.Width / Units.Millimeters;
                        subc.PaperHeight = subreport.Bounds.Height / Units.Millimeters;
                        subc.LeftMargin = 0;
                        subc.TopMargin = 0;
                        subc.RightMargin = 0;
                        subc.BottomMargin = 0;
                        subreport.ReportPage = subc;
                        dataBand = ComponentsFactory.CreateDataBand(subc);
                        dataBand.CanGrow = true;
                        table = ComponentsFactory.CreateTableObject(node["Name"].InnerText, dataBand);
                        table.ColumnCount = columns;
                        j = 0;
                    }

                    row = new TableRow();
                    row.SetReport(Report);
                    row.CreateUniqueName();
                    row.Height = ConvertRectF(row_item["ClientRectangle"].InnerText).Height;
                    // Each added row is cut off the remaining area. Bounds with Y 0 and height 100
                    // and a 20-high header row become Y 20 and height 80, which is the area the
                    // subreport receives.
                    bounds.Height -= row.Height;
                    bounds.Y += row.Height;
                    table.Rows.Add(row);
                }

                // Column widths come from the first row of each table. Because j restarts at 0 for
                // the inner table, its widths are taken from its own first row.
                if (j < columns)
                    table.Columns[j].Width = ConvertRectF(row_item["ClientRectangle"].InnerText).Width;

                var cell = ProcessTableCell(row_item);
                cell.SetReport(Report);
                // The cell goes to column j modulo the column count, e.g. with 3 columns the
                // seventh cell (j 6) lands in column 0 of the third row.
                row[j % columns] = cell;
                cell.CreateUniqueName();

                List<int> Position = new List<int>();

                // JoinCells lists flat cell indices; GetRowSpan and GetColSpan turn them into a
                // row or column span using the column count.
                foreach (XmlNode pos in row_item["JoinCells"])
                {
                    Position.Add(UnitsConverter.ConvertInt(pos.InnerText));
                }

                TableCell mainCell = cell;
                int rowSpan = 1;
                int colSpan = 1;

                // Explicit JoinHeight and JoinWidth take precedence. Otherwise the spans are
                // derived from JoinCells and reset to 1 when they exceed the rows built so far or
                // the column count.
                if (row_item["JoinHeight"] != null)
                {
                    rowSpan = UnitsConverter.ConvertInt(row_item["JoinHeight"].InnerText);
                }
                else
                {
                    rowSpan = GetRowSpan(Position, columns);
                    if (rowSpan > table.Rows.Count)
                        rowSpan = 1;
                }

                if (row_item["JoinWidth"] != null)
                {
                    colSpan = UnitsConverter.ConvertInt(row_item["JoinWidth"].InnerText);
                }
                else
                {
                    colSpan = GetColSpan(Position, columns);
                    if (colSpan > columns)
                        colSpan = 1;
                }

                // Spans are applied to the top-left cell of the block, computed as if the current
                // cell were its bottom-right corner. In the second row (Rows.Count 2), at column 2
                // with rowSpan 2 and colSpan 2, the target is row 0, column 1. That target cell
                // takes over the current cell's content and formatting.
                if (rowSpan > 1 && colSpan > 1)
                {
                    mainCell = table.Rows[table.Rows.Count - rowSpan][j % columns - colSpan + 1];
                    mainCell.AssignAll(cell);
                    table.Rows[table.Rows.Count - rowSpan][j % columns - colSpan + 1].RowSpan = rowSpan;
                    table.Rows[table.Rows.Count - rowSpan][j % columns - colSpan + 1].ColSpan = colSpan;
                }
                else if (colSpan > 1)
                {
                    mainCell = row[j % columns - colSpan + 1];
                    mainCell.AssignAll(cell);
                    row[j % columns - colSpan + 1].ColSpan = colSpan;
                }
                else if (rowSpan > 1)
                {
                    mainCell = table.Rows[table.Rows.Count - rowSpan][j % columns];
                    mainCell.AssignAll(cell);
                    table.Rows[table.Rows.Count - rowSpan][j % columns].RowSpan = rowSpan;
                }

                // For rich text, image and check box cells, the content object is created inside
                // the target cell. For rich text, the current cell's plain text is then cleared.
                switch (GetShortClassName(row_item.Attributes["type"].Value))
                {
                    case "TableCellRichText":
                        ProcessRichText(mainCell, row_item, false);
                        cell.Text = "";
                        break;
                    case "TableCellImage":
                        ProcessImage(mainCell, row_item, false);
                        break;
                    case "TableCellCheckBox":
                        ProcessCheckBox(mainCell, row_item, false);
                        break;
                }

                j++;
            }

            // The data band's height is recalculated from the inner table it now holds.
            if (dataBand != null)
                dataBand.CalcHeight();
        }

        /// <summary>
        /// UnitsConverter applies the symbology named in the type attribute to the barcode.
        /// Brackets "{,}" makes braces the expression delimiters in the code text.
        /// </summary>
        private void ProcessBarcode(BandBase band, XmlNode node, bool offset)
        {
            BarcodeObject barcode = ComponentsFactory.CreateBarcodeObject(node["Name"].InnerText, band);
            ProcessObject(barcode, node);
            barcode.Brackets = "{,}";

            if (node["Code"] != null)
                barcode.Text = node["Code"].InnerText;

            UnitsConverter.ConvertBarcodeSymbology(node["BarcodeSymbology"].Attributes["type"].Value, barcode);

            if (offset)
                ApplyOffset(barcode, band);
            if (node["ShowLabelText"] != null)
            {
                barcode.ShowText = UnitsConverter.ConvertBool(node["ShowLabelText"].InnerText);
            }
        }

        /// <summary>
        /// Inside a table cell the rich text fills the cell with a one-pixel inset, e.g. a 40x20
        /// rectangle becomes (1,1,38,18); elsewhere it follows the offset flag. The Text element is
        /// passed through UnitsConverter.ConvertRTF before it is stored.
        /// </summary>
        private void ProcessRichText(ReportComponentBase c, XmlNode node, bool offset)
        {
            RichObject rtObject = ComponentsFactory.CreateRichObject(node["Name"].InnerText, c);
            ProcessObject(rtObject, node);

            if (c is FastReport.Table.TableCell)
            {
                RectangleF r = ConvertRectF(node["ClientRectangle"].InnerText);
                r.Offset(-r.Left + 1, -r.Top + 1);
                r.Width -= 2;
                r.Height -= 2;
                rtObject.Bounds = r;
            }
            else if (offset)
                ApplyOffset(rtObject, c);

            if (node["Margins"] != null)
                rtObject.Padding = ConvertPixelPadding(node["Margins"].InnerText);

            if (node["Text"] != null)
                rtObject.Text = UnitsConverter.ConvertRTF(node["Text"].InnerText);

            if (node["RichTextAsHtml"] != null)
                rtObject.ConvertRichText = UnitsConverter.ConvertBool(node["RichTextAsHtml"].InnerText);
        }

        /// <summary>
        /// Only geometry and the common properties from ProcessObject are set on the map.
        /// </summary>
        private void ProcessMap(ReportComponentBase c, XmlNode node, bool offset)
        {
            MapObject map = ComponentsFactory.CreateMapObject(node["Name"].InnerText, c);
            ProcessObject(map, node);
            if (offset)
                ApplyOffset(map, c);
        }

        /// <summary>
        /// Picks the gauge kind from GaugeMode: Bar and VerticalBar give a simple progress gauge,
        /// Full180 gives a simple gauge, and any other mode, or no GaugeMode, gives a radial gauge.
        /// </summary>
        private void ProcessArcGauge(BandBase band, XmlNode node, bool offset)
        {
            GaugeObject gauge;
            if (node["GaugeMode"] != null)
                switch (GetShortClassName(node["GaugeMode"].InnerText))
                {
                    case "Bar":
                    case "VerticalBar":
                        gauge = ComponentsFactory.CreateSimpleProgressGauge(node["GaugeMode"].InnerText, band);
                        break;
                    case "Full180":
                        gauge = ComponentsFactory.CreateSimpleGauge(node["Name"].InnerText, band);
                        break;
                    default:
                        gauge = ComponentsFactory.CreateRadialGauge(node["Name"].InnerText, band);
                        break;
                }
            else
                gauge = ComponentsFactory.CreateRadialGauge(node["Name"].InnerText, band);

            ProcessObject(gauge, node);

            if (offset)
                ApplyOffset(gauge, band);

            // The scale range ends map to Maximum and Minimum, and Value is then set to 0
            // regardless of the source.
            if (node["ScaleRangeEnd"] != null)
            {
                gauge.Maximum = UnitsConverter.ConvertFloat(node["ScaleRangeEnd"].InnerText);
            }
            if (node["ScaleRangeStart"] != null)
            {
                gauge.Minimum = UnitsConverter.ConvertFloat(node["ScaleRangeStart"].InnerText);
            }
            gauge.Value = 0;
        }

        /// <summary>
        /// OnBeforeInsert(0) runs before ProcessObject, so the imported bounds, border and fill are
        /// applied after whatever it initializes.
        /// </summary>
        private void ProcessSparkline(BandBase band, XmlNode node, bool offset)
        {
            SparklineObject spank = ComponentsFactory.CreateSparklineObject(node["Name"].InnerText, band);
            spank.OnBeforeInsert(0);
            ProcessObject(spank, node);
            if (offset)
                ApplyOffset(spank, band);

            if (node["DataSourceName"] != null)
                spank.DataSource = Report.GetDataSource(node["DataSourceName"].InnerText);
        }

        /// <summary>
        /// Shared text setup for text objects, cellular text and table cells, applied on top of the
        /// common properties from ProcessObject. Brackets "{,}" makes braces delimit expressions in
        /// the imported text, margins are read as pixels, and highlight conditions are read from
        /// comma-separated fields.
        /// </summary>
        private void ProcessTextVoid(TextObject textVoid, XmlNode node)
        {
            ProcessObject(textVoid, node);

            textVoid.Brackets = "{,}";
            if (node["Text"] != null)
                textVoid.Text = node["Text"].InnerText;
            if (node["Margins"] != null)
                textVoid.Padding = ConvertPixelPadding(node["Margins"].InnerText);
            if (node["Font"] != null)
                textVoid.Font = ConvertFont(node["Font"].InnerText);
            if (node["TextBrush"] != null)
                textVoid.TextColor = UnitsConverter.ConvertColor(node["TextBrush"].InnerText);
            if (node["HorAlignment"] != null)
                textVoid.HorzAlign = UnitsConverter.ConvertTextAlignmentToHorzAlign(node["HorAlignment"].InnerText);
            if (node["VertAlignment"] != null)
                textVoid.VertAlign = UnitsConverter.ConvertTextAlignmentToVertAlign(node["VertAlignment"].InnerText);
            if (node["TextFormat"] != null)
                textVoid.Format = UnitsConverter.ConvertFormat(node["TextFormat"]);
            if (node["TextOptions"] != null)
                SetFormat(textVoid, node["TextOptions"].InnerText);
            if (node["AllowHtmlTags"] != null)
                textVoid.TextRenderType = UnitsConverter.ConvertBool(node["AllowHtmlTags"].InnerText) ? TextRenderType.HtmlTags : TextRenderType.Default;
            if (node["Editable"] != null)
                textVoid.Editable = UnitsConverter.ConvertBool(node["Editable"].InnerText);
            // Each condition is comma-separated: field 0 is the expression, 1 the text color, 2
            // the fill color, 3 the font and 8 the border sides. A condition with too few fields,
            // or a value that fails to convert, is skipped by the empty catch before it is added;
            // the other conditions are still added.
            foreach (XmlNode cond in node["Conditions"])
            {
                try
                {
                    String[] condition = cond.InnerText.Split(new char[] { ',' });
                    HighlightCondition highlight = new HighlightCondition();
                    highlight.Expression = UnitsConverter.ConvertRTF(condition[0]).Replace("\"", "").Replace("&#44;", "").Replace("&", "");
                    highlight.TextFill = new SolidFill(UnitsConverter.ConvertColor(UnitsConverter.ConvertRTF(condition[1])));
                    highlight.Fill = new SolidFill(UnitsConverter.ConvertColor(UnitsConverter.ConvertRTF(condition[2])));
                    highlight.Font = ConvertFont(UnitsConverter.ConvertRTF(condition[3]));
                    highlight.Border.Lines = UnitsConverter.ConvertBorderSides(UnitsConverter.ConvertRTF(condition[8]));
                    highlight.ApplyFont = true;
                    highlight.ApplyFill = true;
                    highlight.ApplyTextFill = true;
                    highlight.ApplyBorder = true;
                    textVoid.Highlight.Add(highlight);
                }
                catch { }
            }
        }

        private void ProcessTextObject(BandBase band, XmlNode node, bool offset)
        {
            TextObject text = ComponentsFactory.CreateTextObject(node["Name"].InnerText, band);
            ProcessTextVoid(text, node);
            if (offset)
                ApplyOffset(text, band);
        }

        /// <summary>
        /// Cell width and height are taken as given, without unit scaling.
        /// </summary>
        private void ProcessCellularText(BandBase band, XmlNode node, bool offset)
        {
            CellularTextObject cellText = ComponentsFactory.CreateCellularTextObject(node["Name"].InnerText, band);
            ProcessTextVoid(cellText, node);
            if (offset)
                ApplyOffset(cellText, band);
            if (node["CellHeight"] != null)
                cellText.CellHeight = UnitsConverter.ConvertFloat(node["CellHeight"].InnerText);
            if (node["CellWidth"] != null)
                cellText.CellWidth = UnitsConverter.ConvertFloat(node["CellWidth"].InnerText);
        }
        /// <summary>
        /// Shared by plain and rounded rectangles; the caller chooses the ShapeKind.
        /// </summary>
        private void ProcessShape(BandBase band, XmlNode node, ShapeKind shape, bool offset)
        {
            ShapeObject shapeObject = ComponentsFactory.CreateShapeObject(node["Name"].InnerText, band);
            shapeObject.Shape = shape;
            ProcessObject(shapeObject, node);
            if (offset)
                ApplyOffset(shapeObject, band);
            if (node["DefaultBorderColor"] != null)
                shapeObject.Border.Color = UnitsConverter.ConvertColor(node["DefaultBorderColor"].InnerText);

            if (node["DefaultBorderStyle"] != null)
                shapeObject.Border.Style = UnitsConverter.ConvertLineStyle(node["DefaultBorderStyle"].InnerText);

            if (node["DefaultBorderSize"] != null)
                shapeObject.Border.Width = UnitsConverter.ConvertInt(node["DefaultBorderSize"].InnerText);
        }

        /// <summary>
        /// Creates a subreport with its own page sized to the subreport's bounds: pixel width and
        /// height divided by Units.Millimeters give the paper size in millimeters, with zero
        /// margins. The nested components are imported onto that page in the same two passes as a
        /// top-level page: bands first, then headers, footers and groups.
        /// </summary>
        private void ProcessSubReport(BandBase band, XmlNode node, bool offset)
        {
            SubreportObject subreport = ComponentsFactory.CreateSubreportObject(node["Name"].InnerText, band);
            ReportPage reportPage = ComponentsFactory.CreateReportPage(this.Report);
            ProcessObject(subreport, node);
            if (offset)
                ApplyOffset(subreport, band);
            reportPage.PaperWidth = subreport.Bounds.Width / Units.Millimeters;
            reportPage.PaperHeight = subreport.Bounds.Height / Units.Millimeters;
            reportPage.LeftMargin = 0;
            reportPage.TopMargin = 0;
            reportPage.RightMargin = 0;
            reportPage.BottomMargin = 0;
            ProcessPageComponent(node, reportPage);
            ProcessBand(node, reportPage);
            subreport.ReportPage = reportPage;
        }

        /// <summary>
        /// Line and ArrowLine share this path; each cap style is read only when both the cap
        /// element and its Style child exist.
        /// </summary>
        private void ProcessLineObject(BandBase band, XmlNode node, bool offset)
        {
            LineObject lineObject = ComponentsFactory.CreateLineObject(node["Name"].InnerText, band);
            ProcessObject(lineObject, node);
            if (offset)
                ApplyOffset(lineObject, band);
            if (node["EndCap"] != null && node["EndCap"]["Style"] != null)
                lineObject.EndCap.Style = UnitsConverter.ConvertCapStyle(node["EndCap"]["Style"].InnerText);

            if (node["StartCap"] != null && node["StartCap"]["Style"] != null)
                lineObject.StartCap.Style = UnitsConverter.ConvertCapStyle(node["StartCap"]["Style"].InnerText);

            if (node["DefaultBorderColor"] != null)
                lineObject.Border.Color = UnitsConverter.ConvertColor(node["DefaultBorderColor"].InnerText);

            if (node["DefaultBorderSize"] != null)
                lineObject.Border.Width = UnitsConverter.ConvertFloat(node["DefaultBorderSize"].InnerText);
        }

        /// <summary>
        /// Builds a chart with one title, one chart area named "Area" with four new axes, and one
        /// legend docked inside the area, then adds one series per Series child. Appearance and
        /// legend settings are applied only when their elements exist.
        /// </summary>
        private void ProcessChart(BandBase band, XmlNode node, bool offset)
        {
            MSChartObject chart = ComponentsFactory.CreateMSChartObject(node["Name"].InnerText, band);
            ProcessObject(chart, node);
            if (offset)
                ApplyOffset(chart, band);
            if (node["DataSourceName"] != null)
                chart.DataSource = Report.GetDataSource(node["DataSourceName"].InnerText);
            Title title = new Title();
            chart.Chart.Titles.Add(title);

            if (node["Text"] != null)
                title.Text = node["Text"].InnerText;
            if (node["Font"] != null)
                title.Font = ConvertFont(node["Font"].InnerText);
            ChartArea sArea = new ChartArea("Area");
            chart.Chart.ChartAreas.Add(sArea);
            // IsMarginVisible false removes the gap between the plotted data and the ends of the
            // primary axes.
            sArea.AxisX = new FastReport.DataVisualization.Charting.Axis();
            sArea.AxisX.IsMarginVisible = false;
            sArea.AxisY = new FastReport.DataVisualization.Charting.Axis();
            sArea.AxisY.IsMarginVisible = false;
            sArea.AxisX2 = new FastReport.DataVisualization.Charting.Axis();
            sArea.AxisY2 = new FastReport.DataVisualization.Charting.Axis();
            sArea.Area3DStyle.LightStyle = FastReport.DataVisualization.Charting.LightStyle.None;

            if (node["Appearance"] != null)
            {
                if (node["Appearance"]["BackgroundBrush"] != null)
                    sArea.BackColor = UnitsConverter.ConvertColor(node["Appearance"]["BackgroundBrush"].InnerText);
                if (node["Appearance"]["XAxis"] != null)
                    ProcessAxis(sArea.AxisX, node["Appearance"]["XAxis"]);
                if (node["Appearance"]["YAxis"] != null)
                    ProcessAxis(sArea.AxisY, node["Appearance"]["YAxis"]);
                if (node["Appearance"]["YAxis2"] != null)
                    ProcessAxis(sArea.AxisY2, node["Appearance"]["YAxis2"]);
                if (node["Appearance"]["XAxis2"] != null)
                    ProcessAxis(sArea.AxisX2, node["Appearance"]["XAxis2"]);
            }
            Legend legend = new Legend();
            chart.Chart.Legends.Add(legend);
            legend.IsDockedInsideChartArea = true;
            legend.LegendStyle = LegendStyle.Column;
            if (node["LegendAppearence"] != null)
            {
                if (node["LegendAppearence"]["Visible"] != null)
                    legend.Enabled = UnitsConverter.ConvertBool(node["LegendAppearence"]["Visible"].InnerText);
                if (node["LegendAppearence"]["BackgroundBrush"] != null)
                    legend.BackColor = UnitsConverter.ConvertColor(node["LegendAppearence"]["BackgroundBrush"].InnerText);
                if (node["LegendAppearence"]["TextFont"] != null)
                    legend.Font = ConvertFont(node["LegendAppearence"]["TextFont"].InnerText);
                if (node["LegendAppearence"]["Text"] != null)
                    legend.Title = node["LegendAppearence"]["Text"].InnerText;
                if (node["LegendAppearence"]["Font"] != null)
                    legend.TitleFont = ConvertFont(node["LegendAppearence"]["Font"].InnerText);
                if (node["LegendAppearence"]["BorderColor"] != null)
                    legend.BorderColor = UnitsConverter.ConvertColor(node["LegendAppearence"]["BorderColor"].InnerText);
            }

            foreach (XmlNode serie in node["Series"])
            {
                MSChartSeries c = chart.AddSeries(UnitsConverter.ConvertChartType(serie.Attributes["type"].Value));
                if (serie["Click"] != null)
                    c.SeriesSettings.ToolTip = serie["Click"].InnerText;
                if (serie["Text"] != null)
                    c.Name = serie["Text"].InnerText;
                if (serie["Brush"] != null)
                    c.SeriesSettings.Color = UnitsConverter.ConvertBrushToColor(UnitsConverter.ConvertBrush(serie["Brush"].InnerText));

                // Arguments and values are parallel ';'-separated lists. When there are fewer
                // values, the missing ones become 0: arguments "a;b;c" with values "1;2" give a=1,
                // b=2, c=0. Values beyond the argument count are ignored.
                if (serie["ArgumentValue"] != null && serie["ValueValue"] != null)
                {
                    string[] value = serie["ValueValue"].InnerText.Split(new char[] { ';' });
                    string[] argument = serie["ArgumentValue"].InnerText.Split(new char[] { ';' });
                    for (int i = 0; i < argument.Length; i++)
                    {
                        if (value.Length != argument.Length && value.Length <= i)
                            c.AddValue(argument[i], new object[] { 0 });
                        else
                            c.AddValue(argument[i], new object[] { value[i] });
                    }
                }

                if (serie["DataSourceName"] != null)
                    c.XValue = RemoveHttp(serie["DataSourceName"].InnerText);
                if (serie["AgrumentDataColumn"] != null)
                    c.YValue1 = RemoveHttp(serie["AgrumentDataColumn"].InnerText);

            }
            // A chart with no Series children still gets one Column series.
            if (chart.Series.Count == 0)
                chart.AddSeries(SeriesChartType.Column);

        }
        #endregion

        #region ProcessPage

        /// <summary>
        /// Creates the report page for one non-dialog source page and makes it the current page.
        /// Its size comes from PageWidth/PageHeight in report units, converted to pixels and then
        /// to millimeters, or else from the named PaperSize. The Guid is stored in Tag so
        /// SubReportPage links can find this page later. Components are processed before the
        /// header/footer/group pass, because that pass locates bands already on the page.
        /// </summary>
        private void ProcessHeaderFooter(XmlNode node)
        {
            headerReportPage = ComponentsFactory.CreateReportPage(node["Name"].InnerText, this.Report);
            if (node["PageWidth"] != null && node["PageHeight"] != null)
            {
                headerReportPage.PaperWidth = UnitsConverter.ConvertFloat(node["PageWidth"].InnerText) * UnitsConverter.GetPixelsInUnit(mainUnit) / Units.Millimeters;
                headerReportPage.PaperHeight = UnitsConverter.ConvertFloat(node["PageHeight"].InnerText) * UnitsConverter.GetPixelsInUnit(mainUnit) / Units.Millimeters;
            }
            else if (node["PaperSize"] != null)
                UnitsConverter.ConvertPaperSize(node["PaperSize"].InnerText, headerReportPage);

            if (node["Margins"] != null)
            {
                // ConvertPadding returns whole pixels, which are divided by Units.Millimeters to
                // give the margins in millimeters.
                Padding newMargin = ConvertPadding(node["Margins"].InnerText);
                headerReportPage.LeftMargin = newMargin.Left / Units.Millimeters;
                headerReportPage.TopMargin = newMargin.Top / Units.Millimeters;
                headerReportPage.RightMargin = newMargin.Right / Units.Millimeters;
                headerReportPage.BottomMargin = newMargin.Bottom / Units.Millimeters;
            }

            if (node["Columns"] != null)
                headerReportPage.Columns.Count = UnitsConverter.ConvertInt(node["Columns"].InnerText);
            if (node["ColumnWidth"] != null)
                headerReportPage.Columns.Width = UnitsConverter.ConvertFloat(node["ColumnWidth"].InnerText) * UnitsConverter.GetPixelsInUnit(mainUnit) / Units.Millimeters;

            // Column gaps are added to the column width, so the page column width includes one
            // gap.
            if (node["ColumnGaps"] != null)
                headerReportPage.Columns.Width += UnitsConverter.ConvertFloat(node["ColumnGaps"].InnerText) * UnitsConverter.GetPixelsInUnit(mainUnit) / Units.Millimeters;
            headerReportPage.Tag = node["Guid"].InnerText;
            ProcessPageComponent(node, headerReportPage);
            ProcessBand(node, headerReportPage);
        }

        /// <summary>
        /// Imports every child component into the band from top to bottom, without offset, so each
        /// child's rectangle is taken as already relative to the band.
        /// </summary>
        private void ProcessDataComponent(XmlNode node, BandBase band)
        {
            foreach (XmlNode child in SortComponentList(node))
                ProcessObject(band, child, false);
        }

        /// <summary>
        /// First pass over a page's components, from top to bottom. Data and hierarchical bands are
        /// always new. Title, summary, column and page header/footer bands reuse an existing band
        /// of that type on the current page by attaching a child band under its deepest child. Any
        /// other element with a rectangle is treated as a free object and placed into a data band;
        /// the chosen band then gets its rectangle, appearance and children from ProcessBand.
        /// </summary>
        private void ProcessPageComponent(XmlNode parent, ReportPage report_page)
        {
            foreach (XmlNode child in SortComponentList(parent))
            {
                BandBase band = null;
                switch (GetShortClassName(child.Attributes["type"].Value))
                {
                    case "DataBand":
                        band = ComponentsFactory.CreateDataBand(report_page);
                        if (child["DataSourceName"] != null)
                            (band as DataBand).DataSource = Report.GetDataSource(child["DataSourceName"].InnerText);

                        if (child["Columns"] != null)
                            (band as DataBand).Columns.Count = UnitsConverter.ConvertInt(child["Columns"].InnerText);
                        // The band column width is ColumnWidth plus ColumnGaps, converted from
                        // report units to pixels.
                        if (child["ColumnWidth"] != null)
                            (band as DataBand).Columns.Width = UnitsConverter.ConvertFloat(child["ColumnWidth"].InnerText) * UnitsConverter.GetPixelsInUnit(mainUnit);
                        if (child["ColumnGaps"] != null)
                            (band as DataBand).Columns.Width += UnitsConverter.ConvertFloat(child["ColumnGaps"].InnerText) * UnitsConverter.GetPixelsInUnit(mainUnit);
                        break;
                    case "ReportTitleBand":
                        band = FindBandInPage(typeof(ReportTitleBand));
                        // FindBandInPage has already created and attached a child band, and that
                        // band is used instead of a second title band.
                        if (band != null)
                            break;
                        band = ComponentsFactory.CreateReportTitleBand(report_page);
                        break;
                    case "ReportSummaryBand":
                        band = FindBandInPage(typeof(FastReport.ReportSummaryBand));
                        if (band != null)
                            break;
                        band = ComponentsFactory.CreateReportSummaryBand(report_page);
                        break;
                    case "OverlayBand":
                        band = ComponentsFactory.CreateOverlayBand(report_page);
                        break;
                    case "ColumnHeaderBand":
                        band = FindBandInPage(typeof(ColumnHeaderBand));
                        if (band != null)
                            break;
                        band = ComponentsFactory.CreateColumnHeaderBand(report_page);
                        break;
                    case "ColumnFooterBand":
                        band = FindBandInPage(typeof(ColumnFooterBand));
                        if (band != null)
                            break;
                        band = ComponentsFactory.CreateColumnFooterBand(report_page);
                        break;
                    case "PageHeaderBand":
                        band = FindBandInPage(typeof(PageHeaderBand));
                        if (band != null)
                            break;
                        band = ComponentsFactory.CreatePageHeaderBand(report_page);
                        break;
                    case "PageFooterBand":
                        band = FindBandInPage(typeof(PageFooterBand));
                        if (band != null)
                            break;
                        band = ComponentsFactory.CreatePageFooterBand(report_page);
                        break;
                    case "HierarchicalBand":
                        band = ComponentsFactory.CreateDataBand(report_page);
                        if (child["Indent"] != null)
                            (band as DataBand).Indent = UnitsConverter.ConvertFloat(child["Indent"].InnerText);
                        if (child["DataSourceName"] != null)
                        {
                            (band as DataBand).DataSource = Report.GetDataSource(child["DataSourceName"].InnerText);
                            if (child["KeyDataColumn"] != null)
                                (band as DataBand).IdColumn = child["DataSourceName"].InnerText + "." + child["KeyDataColumn"].InnerText;
                            if (child["MasterKeyDataColumn"] != null)
                                (band as DataBand).ParentIdColumn = child["DataSourceName"].InnerText + "." + child["MasterKeyDataColumn"].InnerText;
                        }
                        break;
                    default:
                        // A free-standing object gets a new data band at its rectangle. However,
                        // the first other data band on the page whose bottom reaches at or below
                        // the object's top is used instead, and the new band is removed. The
                        // object is placed with offset, so its Y becomes relative to the chosen
                        // band's top. A band left without children is removed; otherwise it is set
                        // to grow and its height is recalculated.
                        if (child["ClientRectangle"] != null)
                        {
                            DataBand dataBand = ComponentsFactory.CreateDataBand(report_page);
                            RectangleF rect = ConvertRectF(child["ClientRectangle"].InnerText);
                            dataBand.Bounds = rect;
                            foreach (Base item in report_page.AllObjects)
                            {
                                if (item is DataBand && item != dataBand && (item as DataBand).Bounds.Top + (item as DataBand).Bounds.Height >= rect.Top)
                                {
                                    report_page.RemoveChild(dataBand);
                                    dataBand = (DataBand)item;
                                    break;
                                }
                            }
                            ProcessObject(dataBand, child, true);
                            if (dataBand.ChildObjects.Count == 0)
                                report_page.RemoveChild(dataBand);
                            else
                            {
                                dataBand.CanGrow = true;
                                dataBand.CalcHeight();
                            }
                        }
                        break;
                }
                // In the default case band stays null, so ProcessBand returns at once and the
                // element's own band properties are not applied.
                ProcessBand(child, band);
            }
        }

        /// <summary>
        /// Dispatches one component element by its short type name to the matching importer and
        /// passes the offset flag through; types not listed are ignored. Panel-like containers are
        /// flattened: their children are imported directly into band r, with the container's left
        /// edge added to each child's X.
        /// </summary>
        private void ProcessObject(BandBase r, XmlNode node, bool offset)
        {
            switch (GetShortClassName(node.Attributes["type"].Value))
            {
                case "Text":
                    ProcessTextObject(r, node, offset);
                    break;
                case "RichText":
                    ProcessRichText(r, node, offset);
                    break;
                case "Image":

                    ProcessImage(r, node, offset);
                    break;
                case "Shape":
                    ProcessShape(r, node, ShapeKind.Rectangle, offset);
                    break;
                case "RoundedRectangle":
                    ProcessShape(r, node, ShapeKind.RoundRectangle, offset);
                    break;
                case "Barcode":
                    ProcessBarcode(r, node, offset);
                    break;
                case "SubReport":
                    ProcessSubReport(r, node, offset);
                    break;
                case "SubReportPage":
                    // Only a link is created here. The Tag holds the target page guid, and
                    // ProcessAllowPageLinks later points the subreport at the page whose Tag
                    // matches.
                    SubreportObject subreportLink = ComponentsFactory.CreateSubreportObject(node["Name"].InnerText, r);
                    ProcessObject(subreportLink, node);
                    if (offset)
                        ApplyOffset(subreportLink, r);
                    subreportLink.Tag = node["SubReportPageGuid"].InnerText;
                    break;
                case "Sparkline":
                    ProcessSparkline(r, node, offset);
                    break;
                case "Chart":
                    ProcessChart(r, node, offset);
                    break;
                case "Line":
                case "ArrowLine":
                    ProcessLineObject(r, node, offset);
                    break;
                case "CrossTab":
                    ProcessCrossTab(r, node, offset);
                    break;
                case "Table":
                    ProcessTable(r, node, offset);
                    break;
                case "Map":
                    ProcessMap(r, node, offset);
                    break;
                case "ArcGauge":
                    ProcessArcGauge(r, node, offset);
                    break;
                case "ZipCode":
                    ProcessZipCode(r, node, offset);
                    break;
                case "LineObject":
                    ProcessLine(r, node, offset);
                    break;
                case "CheckBox":
                    ProcessCheckBox(r, node, offset);
                    break;
                case "CellularText":
                    ProcessCellularText(r, node, offset);
                    break;
                case "Panel":
                case "Container":
                case "Clone":
                case "DataPanel":
                case "PanelBand":
                    // Only the container's X is kept; each child's Y comes from its own rectangle.
                    // After the children are done, the shift goes back to 0.
                    RectangleF rectF = ConvertRectF(node["ClientRectangle"].InnerText);
                    currentOffsetX = rectF.X;
                    ProcessDataComponent(node, r);
                    currentOffsetX = 0;
                    break;
            }
        }

        /// <summary>
        /// Converts a page-absolute Y into a band-relative Y by subtracting the container's top: an
        /// object at Y 120 in a band starting at Y 100 ends up at Y 20. X is not changed.
        /// </summary>
        private void ApplyOffset(ReportComponentBase r, ReportComponentBase c)
        {
            RectangleF rect = r.Bounds;
            rect.Offset(0, -c.Bounds.Top);
            r.Bounds = rect;
        }

        /// <summary>
        /// Builds a detached cell with text settings. Alignment defaults to centered on both axes
        /// when the element names none; otherwise the alignment set by ProcessTextVoid stays.
        /// </summary>
        private TableCell ProcessTableCell(XmlNode node)
        {
            TableCell cell = new TableCell();
            cell.SetReport(Report);
            ProcessTextVoid(cell, node);
            if (node["HorAlignment"] == null)
                cell.HorzAlign = HorzAlign.Center;
            if (node["VertAlignment"] == null)
                cell.VertAlign = VertAlign.Center;
            return cell;
        }

        /// <summary>
        /// Counts the positions that lie in the same table row as the first one (index divided by
        /// the column count). With 3 columns, [0,1,3,4] has rows 0,0,1,1, so the result is 2. An
        /// empty list returns 0 without reading positions[0].
        /// </summary>
        private int GetColSpan(List<int> positions, int columns)
        {
            int result = 0;
            foreach (int position in positions)
            {
                if (position / columns == positions[0] / columns)
                    result++;
            }
            return result;
        }
        /// <summary>
        /// Counts the positions in the same table column as the first one (index modulo the column
        /// count). With 3 columns, [0,1,3,4] has columns 0,1,0,1, so the result is 2; an empty list
        /// returns 0.
        /// </summary>
        private int GetRowSpan(List<int> positions, int columns)
        {
            int result = 0;
            foreach (int position in positions)
            {
                if (position % columns == positions[0] % columns)
                    result++;
            }
            return result;
        }

        #endregion

        #region ProcessBand
        /// <summary>
        /// Second pass over a page's components. Header and footer bands attach to the nearest data
        /// band below or above them, group headers to the nearest data band below, group footers to
        /// the nearest group header above, and child bands to the nearest band overlapping their
        /// top. Because components are sorted by top, a group header is created before any group
        /// footer below it.
        /// </summary>
        private void ProcessBand(XmlNode parent, ReportPage page)
        {
            foreach (XmlNode child in SortComponentList(parent))
            {
                switch (GetShortClassName(child.Attributes["type"].Value))
                {
                    case "HeaderBand":
                        BandBase dataHeaderBand = FindBand(ConvertRectF(child["ClientRectangle"].InnerText), page, true);
                        BandBase dataHeadeItem;
                        // If the nearest data band already has a header, FindBand returns that
                        // header and the new band becomes its child band; otherwise a data header
                        // band is created for the data band.
                        if (dataHeaderBand is DataBand)
                            dataHeadeItem = ComponentsFactory.CreateDataHeaderBand((DataBand)dataHeaderBand);
                        else
                            dataHeadeItem = ComponentsFactory.CreateChildBand(dataHeaderBand);
                        ProcessBand(child, dataHeadeItem);
                        break;
                    case "FooterBand":
                        BandBase dataFooterBand = FindBand(ConvertRectF(child["ClientRectangle"].InnerText), page, false);
                        BandBase dataFooterItem;
                        // Mirrors the header case: an existing data footer gets a chained child
                        // band, and otherwise a data footer band is created.
                        if (dataFooterBand is DataBand)
                            dataFooterItem = ComponentsFactory.CreateDataFooterBand((DataBand)dataFooterBand);
                        else
                            dataFooterItem = ComponentsFactory.CreateChildBand(dataFooterBand);
                        ProcessBand(child, dataFooterItem);
                        break;
                    case "GroupHeaderBand":
                        GroupHeaderBand grouphBand = ComponentsFactory.CreateGroupHeaderBand(page);
                        grouphBand.Data = FindData(ConvertRectF(child["ClientRectangle"].InnerText), page);
                        // The group condition is copied unchanged; a group header element without
                        // a Condition throws a NullReferenceException here.
                        grouphBand.Condition = child["Condition"].InnerText;
                        ProcessBand(child, grouphBand);
                        break;
                    case "GroupFooterBand":
                        BandBase groupFooterBand = ComponentsFactory.CreateGroupFooterBand(
                            FindGroup(ConvertRectF(child["ClientRectangle"].InnerText), page));
                        ProcessBand(child, groupFooterBand);
                        break;
                    case "ChildBand":
                        BandBase masterDetailBand = ComponentsFactory.CreateChildBand(
                            FindSecondaryData(ConvertRectF(child["ClientRectangle"].InnerText), page));
                        ProcessBand(child, masterDetailBand);
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the element's rectangle, border, fill and break/grow/shrink flags to the band
        /// and imports its child components. A null band is skipped, and CanGrow is true unless the
        /// element sets it.
        /// </summary>
        private void ProcessBand(XmlNode node, BandBase band)
        {
            if (band == null)
                return;

            band.Bounds = ConvertRectF(node["ClientRectangle"].InnerText);
            if (node["Border"] != null)
                band.Border = UnitsConverter.ConvertBorder(node["Border"].InnerText);
            if (node["Brush"] != null)
                band.Fill = UnitsConverter.ConvertBrush(node["Brush"].InnerText);
            if (node["CanBreak"] != null)
                band.CanBreak = UnitsConverter.ConvertBool(node["CanBreak"].InnerText);
            if (node["CanGrow"] != null)
                band.CanGrow = UnitsConverter.ConvertBool(node["CanGrow"].InnerText);
            else band.CanGrow = true;
            if (node["CanShrink"] != null)
                band.CanShrink = UnitsConverter.ConvertBool(node["CanShrink"].InnerText);
            ProcessDataComponent(node, band);
        }

        /// <summary>
        /// Common properties for every imported component. The rectangle is scaled to pixels and
        /// shifted by currentOffsetX. The named style is applied before the border, fill and flags,
        /// so explicit values in the element override the style's values.
        /// </summary>
        private void ProcessObject(ReportComponentBase c, XmlNode node)
        {
            if (node["ClientRectangle"] != null)
            {
                RectangleF r = ConvertRectF(node["ClientRectangle"].InnerText);
                r.X += currentOffsetX;
                c.Bounds = r;
            }
            if (node["ComponentStyle"] != null)
                ApplyStyle(c, node["ComponentStyle"].InnerText);
            if (node["Border"] != null)
                c.Border = UnitsConverter.ConvertBorder(node["Border"].InnerText);
            if (node["Brush"] != null)
                c.Fill = UnitsConverter.ConvertBrush(node["Brush"].InnerText);
            if (node["CanGrow"] != null)
                c.CanGrow = UnitsConverter.ConvertBool(node["CanGrow"].InnerText);
            if (node["CanShrink"] != null)
                c.CanShrink = UnitsConverter.ConvertBool(node["CanShrink"].InnerText);

            // A HyperLinkExp data set supplies a hyperlink expression; a later Bookmark hyperlink
            // overwrites it.
            if (node["DataSets"] != null)
            {
                foreach (XmlNode childDataRelation in node["DataSets"])
                {
                    if (childDataRelation.Attributes["type"] != null && GetShortClassName(childDataRelation.Attributes["type"].Value) == "HyperLinkExp")
                    {
                        c.Hyperlink.Expression = childDataRelation["KeyExp"].InnerText;
                    }
                }
            }

            if (node["Hyperlink"] != null && !node["Hyperlink"]
                .InnerText.StartsWith("StiFunctions.CreateDataSet"))
            {
                if (node["Hyperlink"].InnerText.StartsWith("Bookmark://"))
                {
                    c.Hyperlink.Expression = RemoveHttp(node["Hyperlink"].InnerText.Replace("Bookmark://", ""));
                    c.Hyperlink.Kind = HyperlinkKind.Bookmark;
                }
                if (node["Hyperlink"].InnerText.StartsWith("/?nID="))
                {
                    c.Hyperlink.Value = RemoveHttp(node["Hyperlink"].InnerText);
                    c.Hyperlink.Kind = HyperlinkKind.URL;
                }
            }

            if (c is BreakableComponent && node["CanBreak"] != null)
                (c as BreakableComponent).CanBreak = UnitsConverter.ConvertBool(node["CanBreak"].InnerText);
        }

        /// <summary>
        /// Searches the current page, not the caller's page, for the first band whose type is
        /// exactly the given type, excluding subtypes. When one is found, a new child band is
        /// created at the end of its child chain and returned. Otherwise null is returned and
        /// nothing is created.
        /// </summary>
        private BandBase FindBandInPage(Type type)
        {
            BandBase result = null;
            foreach (Base c in this.headerReportPage.AllObjects)
            {
                if (c.GetType() == type)
                {
                    result = ComponentsFactory.CreateChildBand(GetDeepestChild((BandBase)c));
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the Child chain to its last band, e.g. header → child A → child B returns B.
        /// </summary>
        private BandBase GetDeepestChild(BandBase c)
        {
            if (c.Child != null)
                return GetDeepestChild(c.Child);
            else
                return c;
        }

        /// <summary>
        /// Returns the band whose bottom lies below the given top by the smallest positive amount,
        /// that is, the closest band overlapping that top. Bands ending exactly at the top, above
        /// it, or 10000 or more pixels below it are not chosen.
        /// </summary>
        private BandBase FindSecondaryData(RectangleF r, ReportPage report_page)
        {
            BandBase data = null;
            float distanceFrom = 10000f;

            foreach (ReportComponentBase b in report_page.AllObjects)
            {
                if (b is BandBase)
                {
                    if (b.Bottom - r.Top > 0 && b.Bottom - r.Top < distanceFrom)
                    {
                        data = (BandBase)b;
                        distanceFrom = b.Bottom - r.Top;
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Returns the group header whose bottom is above the given top by the smallest positive
        /// distance under 10000. Headers ending at 50 and 80 for a footer at 100 give distances 50
        /// and 20, so the second one is chosen.
        /// </summary>
        private GroupHeaderBand FindGroup(RectangleF r, ReportPage report_page)
        {
            GroupHeaderBand groupHeader = null;
            float distanceFrom = 10000f;
            foreach (ReportComponentBase b in report_page.AllObjects)
            {
                if (b is GroupHeaderBand)
                {
                    if (r.Top - b.Bottom > 0 && r.Top - b.Bottom < distanceFrom)
                    {
                        groupHeader = (GroupHeaderBand)b;
                        distanceFrom = r.Top - b.Bottom;
                    }
                }
            }
            return groupHeader;
        }

        /// <summary>
        /// In header mode this finds the nearest data band starting at or below the rectangle's
        /// bottom; in footer mode, the nearest one ending at or above its top. A distance of 0
        /// counts, and ties keep the band found first. When that data band already has a header or
        /// footer, that band is returned so the caller chains a child band to it.
        /// </summary>
        private BandBase FindBand(RectangleF r, ReportPage report_page, bool header)
        {
            BandBase data = null;
            float distanceFrom = 10000f;
            foreach (ReportComponentBase b in report_page.AllObjects)
            {
                if (header)
                {
                    if (b is DataBand && b.Top - r.Bottom >= 0 && b.Top - r.Bottom < distanceFrom)
                    {
                        if (((DataBand)b).Header != null)
                            data = ((DataBand)b).Header;
                        else
                            data = (DataBand)b;
                        distanceFrom = b.Top - r.Bottom;
                    }
                }
                else
                {
                    if (b is DataBand && r.Top - b.Bottom >= 0 && r.Top - b.Bottom < distanceFrom)
                    {
                        if (((DataBand)b).Footer != null)
                            data = ((DataBand)b).Footer;
                        else
                            data = (DataBand)b;
                        distanceFrom = r.Top - b.Bottom;
                    }
                }
            }
            return data;
        }
        /// <summary>
        /// Returns the nearest data band starting at or below the rectangle's bottom, with the same
        /// 10000 limit, or null when none qualifies.
        /// </summary>
        private DataBand FindData(RectangleF r, ReportPage report_page)
        {
            DataBand data = null;
            float distanceFrom = 10000f;
            foreach (ReportComponentBase b in report_page.AllObjects)
            {
                if (b is DataBand && b.Top - r.Bottom >= 0 && b.Top - r.Bottom < distanceFrom)
                {
                    data = (DataBand)b;
                    distanceFrom = b.Top - r.Bottom;
                }
            }
            return data;
        }
        #endregion

        #region Converters

        /// <summary>
        /// Returns the Components children ordered by their top edge. OrderBy is stable, so
        /// elements with equal tops keep document order. Each child needs a ClientRectangle, which
        /// getY reads; no Components element gives an empty list.
        /// </summary>
        private List<XmlNode> SortComponentList(XmlNode node)
        {
            List<XmlNode> resultList = new List<XmlNode>();
            if (node["Components"] != null)
                foreach (XmlNode child in node["Components"].ChildNodes)
                    resultList.Add(child);
            resultList = resultList.OrderBy(a => getY(a)).ToList();
            return resultList;
        }

        /// <summary>
        /// Parses "family,size,...": the first field is the family and the second the size. Style
        /// flags are set when Bold, Italic, Underline or Strikeout appear anywhere in the string,
        /// e.g. "Arial,10,Bold, Italic" gives 10-point bold italic Arial.
        /// </summary>
        private Font ConvertFont(string font)
        {
            FontStyle fStyle = FontStyle.Regular;
            String[] fontParts = font.Split(new char[] { ',' });

            if (font.Contains("Bold"))
                fStyle |= FontStyle.Bold;
            if (font.Contains("Italic"))
                fStyle |= FontStyle.Italic;
            if (font.Contains("Underline"))
                fStyle |= FontStyle.Underline;
            if (font.Contains("Strikeout"))
                fStyle |= FontStyle.Strikeout;

            return new Font(fontParts[0], UnitsConverter.ConvertFloat(fontParts[1]), fStyle);
        }

        /// <summary>
        /// Reads fixed positions of the comma-separated option text: field 2 is RightToLeft, field
        /// 4 IsWordWrap and field 5 Angle. The angle is negated, so Angle=90 becomes -90, and a
        /// missing or unparsable angle gives 0. Fewer than six fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void SetFormat(TextObject c, string format)
        {
            if (format == null)
                return;
            String[] formatSplit = format.Split(new char[] { ',' });
            if (formatSplit[2].Contains("RightToLeft="))
                c.RightToLeft = UnitsConverter.ConvertBool(formatSplit[2].Split(new char[] { '=' })[1]);
            if (formatSplit[4].Contains("IsWordWrap="))
                c.WordWrap = UnitsConverter.ConvertBool(formatSplit[4].Split(new char[] { '=' })[1]);
            int result = 0;
            if (formatSplit[5].Contains("Angle="))
                int.TryParse(formatSplit[5].Split(new char[] { '=' })[1], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);
            c.Angle = -result;
        }

        /// <summary>
        /// Reads four comma-separated values in report units, scales each to pixels and truncates
        /// it to an int, in left, top, right, bottom order; missing values stay 0.
        /// </summary>
        private Padding ConvertPadding(string s)
        {
            int[] values = new int[4];

            int i = 0;
            foreach (string part in s.Split(new char[] { ',' }))
            {
                values[i] = (int)(UnitsConverter.ConvertFloat(part) * UnitsConverter.GetPixelsInUnit(mainUnit));
                i++;
            }
            return new Padding(values[0], values[1], values[2], values[3]);
        }

        /// <summary>
        /// Same layout as ConvertPadding, but the values are already pixels and are parsed as
        /// integers without scaling.
        /// </summary>
        private Padding ConvertPixelPadding(string s)
        {
            int[] values = new int[4];

            int i = 0;
            foreach (string part in s.Split(new char[] { ',' }))
            {
                values[i] = UnitsConverter.ConvertInt(part);
                i++;
            }
            return new Padding(values[0], values[1], values[2], values[3]);
        }

        /// <summary>
        /// Parses "x,y,width,height" in report units and scales each value to pixels: with a factor
        /// k, "1,2,3,4" gives (k,2k,3k,4k). An unparsable field becomes 0, missing fields stay 0,
        /// and more than four fields throw IndexOutOfRangeException.
        /// </summary>
        private RectangleF ConvertRectF(string s)
        {
            float[] values = new float[4];

            int i = 0;
            foreach (string part in s.Split(new char[] { ',' }))
            {
                float.TryParse(part, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out values[i]);
                values[i] *= UnitsConverter.GetPixelsInUnit(mainUnit);
                i++;
            }
            return new RectangleF(values[0], values[1], values[2], values[3]);
        }

        #endregion

        #region Initializations

        /// <summary>
        /// Registers each referenced assembly that is loaded in the app domain, referenced by the
        /// executing assembly, or present as a file in the application folder or at the given path.
        /// Names ending in .dll or .exe, in any case, are compared case-insensitively without the
        /// extension, but the original text is what gets added.
        /// </summary>
        private void CheckAssemblyRef(XmlNode root)
        {

            foreach (XmlNode assembly_ref in root.ChildNodes)
            {
                bool isAssembly = false;
                if (!string.IsNullOrEmpty(assembly_ref.InnerText))
                {
                    string name = assembly_ref.InnerText;
                    if (string.Compare(assembly_ref.InnerText.Substring(assembly_ref.InnerText.Length - 4), ".dll", true) == 0
                        || string.Compare(assembly_ref.InnerText.Substring(assembly_ref.InnerText.Length - 4), ".exe", true) == 0)
                        name = assembly_ref.InnerText.Substring(0, assembly_ref.InnerText.Length - 4);
                    foreach (System.Reflection.Assembly assemblyName in AppDomain.CurrentDomain.GetAssemblies())
                        if (string.Compare(assemblyName.GetName().Name, name, true) == 0)
                            isAssembly = true;
                    foreach (System.Reflection.AssemblyName assemblyName in
                        System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies())
                        if (string.Compare(assemblyName.Name, name, true) == 0)
                            try
                            {
                                isAssembly = true;
                            }
                            catch { }
                    if (File.Exists(Path.Combine(FastReport.Utils.Config.ApplicationFolder, assembly_ref.InnerText)) || File.Exists(assembly_ref.InnerText))
                        isAssembly = true;
                    if (isAssembly)
                        Report.AddReferencedAssembly(assembly_ref.InnerText);
                }
            }
        }
        private void ProcessMainNode()
        {
            mainUnit = UnitsConverter.ConverPageUnits(root["ReportUnit"].InnerText);
            Report.SetName((root["ReportName"].InnerText));
            Report.ScriptLanguage = root["ScriptLanguage"].InnerText == "CSharp" ? Language.CSharp : Language.Vb;
            Report.ScriptText = "/* StimulSoft script:\r\n" + root["Script"].InnerText.Replace("*/", "* /") + "\r\n*/\r\n" + Report.ScriptText;
            Report.Alias = root["ReportAlias"].InnerText;
            if (root["ReportDescription"] != null)
                Report.ReportInfo.Description = root["ReportDescription"].InnerText;
            CheckAssemblyRef(root["ReferencedAssemblies"]);
        }

        /// <summary>
        /// Creates one named report style per Styles child. Each part read from the element also
        /// switches on its Apply flag, so only the imported parts take effect.
        /// </summary>
        private void ProcessArrayStyle()
        {
            foreach (XmlNode nsStyle in root["Styles"])
            {
                Style style = ComponentsFactory.CreateStyle(nsStyle["Name"].InnerText, this.Report);
                if (nsStyle["Border"] != null)
                {
                    style.Border = UnitsConverter.ConvertBorder(nsStyle["Border"].InnerText);
                    style.ApplyBorder = true;
                }
                if (nsStyle["TextBrush"] != null)
                {
                    style.TextFill = UnitsConverter.ConvertBrush(nsStyle["TextBrush"].InnerText);
                    style.ApplyTextFill = true;
                }
                if (nsStyle["Brush"] != null)
                {
                    style.Fill = UnitsConverter.ConvertBrush(nsStyle["Brush"].InnerText);
                    style.ApplyFill = true;
                }
                if (nsStyle["Font"] != null)
                {
                    style.Font = ConvertFont(nsStyle["Font"].InnerText);
                    style.ApplyFont = true;
                }
            }
        }

        /// <summary>
        /// Applies the first report style with the given name and records that name on the
        /// component; an unknown name leaves the component unchanged.
        /// </summary>
        private void ApplyStyle(ReportComponentBase c, string s)
        {
            foreach (Style style in this.Report.Styles)
            {
                if (style.Name == s)
                {
                    c.Style = s;
                    c.ApplyStyle(style);
                    return;
                }
            }
        }

        /// <summary>
        /// The order matters. All geometry needs the unit, data sources must exist before bands and
        /// charts look them up by name, and styles must exist before components apply them; pages
        /// come last.
        /// </summary>
        private void ProcessStimulSoft()
        {
            ProcessMainNode();
            ProcessData();
            ProcessArrayStyle();
            ProcessReport();
        }

        /// <summary>
        /// Adds one connection per supported database kind: CSV only when its file exists, XML with
        /// an optional schema, and JSON from inline text or a file. Each connection creates and
        /// enables its tables so bands can bind to them by name, and other kinds are skipped.
        /// </summary>
        private void ProcessData()
        {
            foreach (XmlNode item in root["Dictionary"]["Databases"])
            {
                string fullAssemblyName = item.Attributes["type"].Value;
                if (GetShortClassName(fullAssemblyName) == "CsvDatabase")
                {
                    if (File.Exists(item["PathData"].InnerText))
                    {
                        FastReport.Data.CsvDataConnection csv = new FastReport.Data.CsvDataConnection();
                        FastReport.Data.CsvConnectionStringBuilder conString = new FastReport.Data.CsvConnectionStringBuilder();
                        conString.CsvFile = item["PathData"].InnerText;
                        conString.Codepage = UnitsConverter.ConvertInt(item["CodePage"].InnerText);
                        conString.Separator = item["Separator"].InnerText;
                        conString.FieldNamesInFirstString = true;
                        csv.Alias = item["Alias"].InnerText;
                        csv.ConnectionString =conString.ToString();
                        csv.CreateAllTables();
                        csv.Enabled = true;
                        Report.Dictionary.Connections.Add(csv);
                        csv.CreateUniqueName();
                        foreach (TableDataSource txt_source in csv.Tables)
                        {
                            txt_source.Enabled = true;
                        }
                    }
                }
                else if (GetShortClassName(fullAssemblyName) == "XmlDatabase")
                {
                    XmlDataConnection xml = new XmlDataConnection();
                    XmlConnectionStringBuilder conString = new XmlConnectionStringBuilder();
                    if (item["PathSchema"].InnerText != "")
                        conString.XsdFile = item["PathSchema"].InnerText;
                    conString.XmlFile = item["PathData"].InnerText;
                    xml.Name = item["Name"].InnerText;
                    xml.Alias = item["Alias"].InnerText;
                    xml.ConnectionString = conString.ToString();
                    xml.CreateAllTables();
                    xml.Enabled = true;
                    Report.Dictionary.Connections.Add(xml);
                    foreach (TableDataSource xml_source in xml.Tables)
                    {
                        xml_source.Enabled = true;
                    }
                }
                else if (GetShortClassName(fullAssemblyName) == "JsonDatabase")
                {
                    JsonDataSourceConnection json = new JsonDataSourceConnection();
                    JsonDataSourceConnectionStringBuilder conString = new JsonDataSourceConnectionStringBuilder();
                    // PathData starting with '{' is treated as the JSON text itself; anything else
                    // is read as a file path.
                    if (item["PathData"].InnerText.StartsWith("{"))
                    {
                        conString.Json = item["PathData"].InnerText;
                    }
                    else
                    {
                        conString.Json = (new StreamReader(item["PathData"].InnerText)).ReadToEnd();
                    }
                    json.Name = item["Name"].InnerText;
                    json.Alias = item["Alias"].InnerText;
                    json.ConnectionString = conString.ToString();
                    json.CreateAllTables();
                    json.Enabled = true;
                    Report.Dictionary.Connections.Add(json);
                    foreach (TableDataSource txt_source in json.Tables)
                    {
                        txt_source.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Dialog pages become dialog forms, and every other page type becomes a report page.
        /// Subreport links are resolved only after all pages exist, because a link may point to a
        /// later page.
        /// </summary>
        private void ProcessReport()
        {
            foreach (XmlNode item in root["Pages"].ChildNodes)
            {
                switch (GetShortClassName(item.Attributes["type"].Value))
                {
                    case "Dialog":
                        ProcessDialogPage(item);
                        break;
                    default:
                        ProcessHeaderFooter(item);
                        break;
                }
            }
            ProcessAllowPageLinks();
        }

        /// <summary>
        /// The form size is read from the Margins element, with 10 added to the height. The
        /// controls are created first and the form is then scaled by the screen DPI over 96, e.g. a
        /// factor of 1.5 at 144 DPI.
        /// </summary>
        private void ProcessDialogPage(XmlNode node)
        {
            DialogPage dp = ComponentsFactory.CreateDialogPage(this.Report);
            dp.Form.Width = UnitsConverter.ConvertSize(node["Margins"].InnerText).Width;
            dp.Form.Height = UnitsConverter.ConvertSize(node["Margins"].InnerText).Height + 10;
            dp.Text = node["Text"].InnerText;
            ProcessConrols(dp, node);
            dp.Form.Scale(new SizeF(DrawUtils.ScreenDpi / 96f, DrawUtils.ScreenDpi / 96f));
        }

        /// <summary>
        /// Links every subreport object to the report page whose Tag equals its own Tag, compared
        /// with object.Equals; when several pages match, the last one in Pages wins.
        /// </summary>
        private void ProcessAllowPageLinks()
        {
            foreach (Base obj in this.Report.AllObjects)
            {
                if (obj is SubreportObject)
                {
                    foreach (ReportPage page in this.Report.Pages)
                    {
                        if (Equals(page.Tag, ((SubreportObject)obj).Tag))
                        {
                            ((SubreportObject)obj).ReportPage = page;
                        }
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override void LoadReport(Report report, string filename)
        {
            // The using block closes the file stream after loading, even when parsing throws.
            using (FileStream fs = new FileStream(filename, FileMode.Open))
            {
                LoadReport(report, fs);
            }
        }
        /// <inheritdoc/>
        public override void LoadReport(Report report, Stream stream)
        {
            // Clears the target report and resets the per-load state, so the same importer can
            // load again. The last top-level node of the document is taken as the root, which
            // skips a leading XML declaration.
            this.Report = report;
            this.Report.Clear();
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.Load(stream);
            this.root = xml.LastChild;
            this.headerReportPage = null;
            currentOffsetX = 0;
            ProcessStimulSoft();
        }

        #endregion

        #region ANOTHER
        /// <summary>
        /// Copies the axis line color, width and dash style, and the title font and color, when
        /// each is present.
        /// </summary>
        private void ProcessAxis(FastReport.DataVisualization.Charting.Axis a, XmlNode node)
        {
            if (node["Color"] != null)
                a.LineColor = UnitsConverter.ConvertColor(node["Color"].InnerText);
            if (node["Size"] != null)
                a.LineWidth = UnitsConverter.ConvertInt(node["Size"].InnerText);
            if (node["Style"] != null)
                a.LineDashStyle = UnitsConverter.ConvertBorderChartDashStyle(node["Style"].InnerText);
            if (node["Title"] != null)
            {
                if (node["Title"]["Font"] != null)
                    a.TitleFont = ConvertFont(node["Title"]["Font"].InnerText);
                if (node["Title"]["TextBrush"] != null)
                    a.TitleForeColor = UnitsConverter.ConvertColor(node["Title"]["TextBrush"].InnerText);
            }
        }

        /// <summary>
        /// Creates one dialog control per Components child, chosen by short type name; types not
        /// listed are skipped. Group boxes and panels call this method again to create their own
        /// children.
        /// </summary>
        private void ProcessConrols(Base c, XmlNode node)
        {
            foreach (XmlNode item in node["Components"])
            {
                switch (GetShortClassName(item.Attributes["type"].Value))
                {
                    case "MultiLine":
                        TextBoxControl textBox = ComponentsFactory.CreateTextBoxControl(item["Name"].InnerText, c);
                        textBox.Multiline = true;
                        ProcessControl(textBox, item);
                        break;
                    case "Label":
                        LabelControl label = ComponentsFactory.CreateLabelControl(item["Name"].InnerText, c);
                        label.AutoSize = false;
                        ProcessControl(label, item);
                        label.Text = item["Text"].InnerText;
                        if (item["HorAlignment"] != null)
                            label.TextAlign = UnitsConverter.ConvertContentAlignment(item["HorAlignment"].InnerText);
                        break;
                    case "Radio":
                        RadioButtonControl radio = ComponentsFactory.CreateRadioButtonControl(item["Name"].InnerText, c);
                        ProcessControl(radio, item);
                        radio.Text = item["Text"].InnerText;
                        if (item["CheckedValue"] != null)
                            radio.Checked = UnitsConverter.ConvertBool(item["CheckedValue"].InnerText);
                        break;
                    case "DateTimePicker":
                        DateTimePickerControl dateTimePicker = ComponentsFactory.CreateDateTimePickerControl(item["Name"].InnerText, c);
                        ProcessControl(dateTimePicker, item);
                        break;
                    case "DataGrid":
                        GridControl gc = ComponentsFactory.CreateGridControl(item["Name"].InnerText, c);
                        ProcessControl(gc, item);
                        // Each column is comma-separated: field 0 is the data column, 1 the
                        // visibility, 2 the width and 4 the header text. A width of 0 makes the
                        // column size itself to all cells.
                        foreach (XmlNode col in item["Columns"])
                        {
                            GridControlColumn dataGridC = new GridControlColumn();
                            String[] colParts = col.InnerText.Split(new char[] { ',' });
                            dataGridC.DataColumn = colParts[0];
                            dataGridC.Visible = UnitsConverter.ConvertBool(colParts[1]);
                            dataGridC.Width = UnitsConverter.ConvertInt(colParts[2]);
                            if (UnitsConverter.ConvertInt(colParts[2]) == 0)
                                dataGridC.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
                            dataGridC.HeaderText = colParts[4];
                            gc.AddChild(dataGridC);
                        }
                        break;
                    case "GroupBox":
                        GroupBoxControl groupBox = ComponentsFactory.CreateGroupBoxControl(item["Name"].InnerText, c);
                        ProcessControl(groupBox, item);
                        ProcessConrols(groupBox, item);
                        groupBox.Text = item["Text"].InnerText;
                        break;
                    case "ButtonImage":
                        ButtonControl bc = ComponentsFactory.CreateButtonControl(item["Name"].InnerText, c);
                        ProcessControl(bc, item);
                        bc.Text = item["Text"].InnerText;
                        if (item["DialogResult"] != null)
                            bc.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), item["DialogResult"].InnerText);
                        if (item["Image"] != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter sw = new StreamWriter(stream);
                            byte[] file = Convert.FromBase64String(item["Image"].InnerText);
                            bc.Image = FRConvert.ToImage(file);
                            sw.Dispose();
                            stream.Dispose();
                        }
                        break;
                    case "Check":
                        CheckBoxControl checkBox = ComponentsFactory.CreateCheckBoxControl(item["Name"].InnerText, c);
                        if (item["CheckedValue"] != null)
                            checkBox.Checked = UnitsConverter.ConvertBool(item["CheckedValue"].InnerText);
                        ProcessControl(checkBox, item);
                        checkBox.Text = item["Text"].InnerText;
                        break;
                    case "ListBox":
                        ListBoxControl listBox = ComponentsFactory.CreateListBoxControl(item["Name"].InnerText, c);
                        ProcessControl(listBox, item);
                        break;
                    case "MultiColumn":
                        CheckedListBoxControl checkedListBox = ComponentsFactory.CreateCheckedListBoxControl(item["Name"].InnerText, c);
                        ProcessControl(checkedListBox, item);
                        break;
                    case "Panel":
                        PanelControl panel = ComponentsFactory.CreatePanelControl(item["Name"].InnerText, c);
                        ProcessControl(panel, item);
                        ProcessConrols(panel, item);
                        break;
                    case "ComboBox":
                        ComboBoxControl comboBox = ComponentsFactory.CreateComboBoxControl(item["Name"].InnerText, c);
                        // The DropDownList style limits the selection to the listed items.
                        comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                        ProcessControl(comboBox, item);
                        comboBox.Text = item["Text"].InnerText;
                        break;
                    case "Every":
                        NumericUpDownControl numericUpDown = ComponentsFactory.CreateNumericUpDownControl(item["Name"].InnerText, c);
                        ProcessControl(numericUpDown, item);
                        // Minimum, Maximum and then Value are set in that order, so the value is
                        // checked against the imported range. A value outside that range makes
                        // NumericUpDown throw ArgumentOutOfRangeException.
                        if (item["ScaleRangeStart"] != null)
                            numericUpDown.Minimum = (decimal)UnitsConverter.ConvertFloat(item["ScaleRangeStart"].InnerText);
                        if (item["ScaleRangeEnd"] != null)
                            numericUpDown.Maximum = (decimal)UnitsConverter.ConvertFloat(item["ScaleRangeEnd"].InnerText);
                        if (item["ValueCurrent"] != null)
                            numericUpDown.Value = (decimal)UnitsConverter.ConvertFloat(item["ValueCurrent"].InnerText);
                        break;
                    case "Picture":
                        PictureBoxControl picture = ComponentsFactory.CreatePictureBoxControl(item["Name"].InnerText, c);
                        ProcessControl(picture, item);
                        picture.PictureBox.SizeMode = PictureBoxSizeMode.Zoom;
                        if (item["Image"] != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            StreamWriter sw = new StreamWriter(stream);
                            byte[] file = Convert.FromBase64String(item["Image"].InnerText);
                            picture.Image = FRConvert.ToImage(file);
                            sw.Dispose();
                            stream.Dispose();
                        }
                        break;
                    case "ListView":
                        ListViewControl listView = ComponentsFactory.CreateListViewControl(item["Name"].InnerText, c);
                        ProcessControl(listView, item);
                        break;
                    case "RichTextBox":
                        RichTextBoxControl richTB = ComponentsFactory.CreateRichTextBoxControl(item["Name"].InnerText, c);
                        ProcessControl(richTB, item);
                        // The Text element is passed through UnitsConverter.ConvertRTF and loaded
                        // into the rich text box as RTF.
                        richTB.RichTextBox.Rtf = UnitsConverter.ConvertRTF(item["Text"].InnerText);
                        break;
                    case "TreeView":
                        TreeViewControl treeView = ComponentsFactory.CreateTreeViewControl(item["Name"].InnerText, c);
                        ProcessControl(treeView, item);
                        break;
                }
            }
        }

        /// <summary>
        /// Size and location both come from the ClientRectangle text via UnitsConverter rather than
        /// ConvertRectF.
        /// </summary>
        private void ProcessControl(DialogControl c, XmlNode node)
        {
            c.Size = UnitsConverter.ConvertSize(node["ClientRectangle"].InnerText);
            c.Location = UnitsConverter.ConvertPoint(node["ClientRectangle"].InnerText);
        }

        /// <summary>
        /// Sort key for SortComponentList: the element's top edge in pixels.
        /// </summary>
        private float getY(XmlNode node)
        {
            return ConvertRectF(node["ClientRectangle"].InnerText).Top;
        }
        #endregion
    }
}
