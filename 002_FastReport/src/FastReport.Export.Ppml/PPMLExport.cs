/*
 * Writes a report to the PPML page format through a PageXmlExporter, and stores the pictures it
 * renders as JPEG files beside the output. Start builds the writer from the first page's size.
 * Each page then runs ExportPageBegin (margins, underlying watermarks, page border), ExportBand
 * for every band (the band and then its child objects), and ExportPageEnd (watermarks on top,
 * FlushText). Every drawing helper adds the page margins held in x and y and scales positions by
 * 0.75 before calling the writer. Pictures are rendered to JPEG in memory and deduplicated by
 * content hash, and Finish saves the document and writes the collected images.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using FastReport.Export;
using FastReport.Utils;
using FastReport;
using FastReport.Table;
using FastReport.Forms;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using App.Reporting.XmlExport;

namespace FastReport.Export.Ppml
{
    /// <summary>
    /// Contains export filter settings.
    /// </summary>
    public class PPMLExport : ExportBase
    {
        #region Public Methods

        /// <summary>
        /// Shows the export dialog box.
        /// </summary>
        public override bool ShowDialog()
        {
            // The dialog edits this instance's settings; its return value is the caller's signal
            // to go on with the export.
            using (PPMLExportForm form = new PPMLExportForm())
                return form.ShowDialog(this);
        }


        #endregion

        #region Private delegate and public initialization logic

        /// <summary>
        /// Folder of the output file, or null when no file name is set. Image files are written
        /// here, and when it is null or empty no image names are added to GeneratedFiles.
        /// </summary>
        string directory;
        /// <summary>
        /// Output file name without its extension, or "*" when there is no file name. It is used as
        /// the writer's name and, with the '*' removed, as the prefix of image names.
        /// </summary>
        string basefilename;
        string basefilename_ex;
        string fileFormat;
        /// <summary>
        /// Set to zero in Start and used in ExportPageBegin and Finish to build the output name and
        /// to pick between saving to Stream or to a file.
        /// </summary>
        int curFileNumber;
        bool pictures;
        bool textInCurves;
        /// <summary>
        /// Left page margin in pixels, set per page in ExportPageBegin and added to every object's
        /// AbsLeft before it is written.
        /// </summary>
        float x;
        /// <summary>
        /// Top page margin in pixels, set together with x and added to every object's AbsTop.
        /// </summary>
        float y;
        /// <summary>
        /// Maps the content hash of each rendered JPEG to the file key name it was first written
        /// under, so identical pictures share one image file.
        /// </summary>
        Hashtable copyImgHashTable;
        ImageFormat imagesFormat;
        int quality;
        int groupCountPpml;
        /// <summary>
        /// Maps the same content hashes to the JPEG bytes; GenerateJPEG pairs it with
        /// copyImgHashTable to write the files.
        /// </summary>
        Dictionary<string, MemoryStream> list;
        /// <summary>
        /// Writer for the whole document, created in Start; every page and object is appended to
        /// it.
        /// </summary>
        PageXmlExporter PpmlFile;


        /// <summary>
        /// Gets or sets a value that enables export of images.
        /// </summary>
        /// <remarks>
        /// Set the <b>Pictures</b> parameter to <b>false</b> to disable export of images.
        /// </remarks>
        public bool Pictures
        {
            // When false, ExportPictureObject returns at once, which also drops watermark images
            // and the fallback export of unknown objects.
            get { return pictures; }
            set { pictures = value; }
        }

        /// <summary>
        /// Gets or sets a value that enables export of text in "CustomShape".
        /// </summary>
        /// <remarks>
        /// Set the <b>TextInCurves</b> parameter to <b>true</b> to enable export of text in "CustomShape".
        /// </remarks>
        public bool TextInCurves
        {
            // Copied to the writer only in Start, so changing it during an export has no effect on
            // that export.
            get { return textInCurves; }
            set { textInCurves = value; }
        }

        /// <summary>
        /// Gets or sets the quality of images.
        /// </summary>
        /// <remarks>
        /// Use this parameter to optimize the results of export process.
        /// Set bigger values to get bigger file sizes and better image quality.
        /// </remarks>
        public int Quality
        {
            // Passed to ExportUtils.SaveJpeg for every rendered picture; the constructor sets it
            // to 90.
            get { return quality; }
            set { quality = value; }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Sends one report object to the matching writer routine. Objects that are not exportable
        /// ReportComponentBase instances are skipped. A cellular text object is replaced by its
        /// generated table first. Any other type is rendered as a picture, but only when Pictures
        /// is on.
        /// </summary>
        void ExportRow(PageXmlExporter ppml, Base obj)
        {
            if (obj is ReportComponentBase && (obj as ReportComponentBase).Exportable)
            {
                ReportComponentBase b = obj as ReportComponentBase;

                if (b is CellularTextObject)
                {
                    b = (b as CellularTextObject).GetTable();
                }
                // A table is written in four layers, in this order: a background box with the
                // table's fill, the cell contents without borders, the cell borders, and the outer
                // border. Drawing borders after all contents keeps later cells from painting over
                // earlier borders.
                if (b is TableBase)
                {
                    TableBase t = b as TableBase;
                    if (t.ColumnCount > 0 && t.RowCount > 0)
                    {
                        using (TextObject tbl = new TextObject())
                        {
                            tbl.Border = t.Border;
                            tbl.Fill = t.Fill;
                            tbl.FillColor = t.FillColor;
                            tbl.Left = t.AbsLeft;
                            tbl.Top = t.AbsTop;
                            // The table's size is summed from its parts: width from the cells of
                            // the first row, height from all rows. For example, columns of 50 and
                            // 70 give 120, and the box width is the smaller of that sum and
                            // t.Width.
                            float widthTable = 0;
                            float HeightTable = 0;
                            for (int j = 0; j < t.ColumnCount; j++)
                            {
                                widthTable += t[j, 0].Width;
                            }
                            for (int j = 0; j < t.RowCount; j++)
                            {
                                HeightTable += t.Rows[j].Height;
                            }
                            tbl.Width = (widthTable < t.Width) ? widthTable : t.Width;
                            tbl.Height = HeightTable;
                            // Passing false draws the table's fill and border as a text box with
                            // empty text.
                            ExportTextBoxOrCellular(ppml, tbl, false);
                            ExportCellularText(ppml, t, true);
                            ExportCellularText(ppml, t, false);
                            DrawBorder(ppml, tbl.Border, tbl.AbsLeft, tbl.AbsTop, tbl.Width, tbl.Height);
                        }
                    }
                }
                else if (b is TextObject)
                {

                    ExportTextBoxOrCellular(ppml, b as TextObject, false);
                }
                else if (b is BandBase)
                {
                    ExportBand(ppml, b as BandBase);

                }
                else if (b is LineObject)
                {
                    ExportLineObject(ppml, b as LineObject);
                }
                else if (b is ShapeObject)
                {
                    ExportShape(ppml, b as ShapeObject);
                }
                else if (Pictures)
                {
                    ExportPictureObject(ppml, b);
                }
            }

        }

        /// <summary>
        /// Draws the page watermark image as a full-page picture. It goes through
        /// ExportPictureObject, so nothing is written when Pictures is off.
        /// </summary>
        void DrawWatermarkImage(ReportPage page)
        {

            if (page.Watermark.Image != null)
            {

                using (PictureObject picture = new PictureObject())
                {
                    // Negative margins cancel the x and y that every export routine adds, so the
                    // picture starts at the page's top-left corner and not at the margin.
                    picture.Left = -x;
                    picture.Top = -y;
                    picture.Width = ExportUtils.GetPageWidth(page) * Units.Millimeters;
                    picture.Height = ExportUtils.GetPageHeight(page) * Units.Millimeters;
                    picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
                    // The bitmap is as large as the full page in pixels. The watermark is drawn
                    // onto a transparent background, and then the picture object renders that
                    // bitmap again.
                    picture.Image = new Bitmap((int) picture.Width, (int) picture.Height);
                    using (Graphics graphics = Graphics.FromImage(picture.Image))
                    {
                        graphics.Clear(Color.Transparent);
                        page.Watermark.DrawImage(new FRPaintEventArgs(graphics, 1,1, Report.GraphicCache), new RectangleF(0, 0, picture.Width, picture.Height), Report, true);
                    }
                    picture.Transparency = page.Watermark.ImageTransparency;
                    picture.Fill = new SolidFill(Color.Transparent);
                    picture.FillColor = Color.Transparent;
                    ExportPictureObject(PpmlFile, picture);
                }
            }

        }

        /// <summary>
        /// Draws the watermark text as a centred text box covering the whole page. Like the image,
        /// it is offset by -x and -y to reach the page origin.
        /// </summary>
        void DrawWatermarkText(ReportPage page)
        {
            if (!String.IsNullOrEmpty(page.Watermark.Text))
            {
                using (TextObject text = new TextObject())
                {
                    text.HorzAlign = HorzAlign.Center;
                    text.VertAlign = VertAlign.Center;
                    text.Left = -x;
                    text.Top = -y;
                    text.Width = ExportUtils.GetPageWidth(page) * Units.Millimeters;
                    text.Height = ExportUtils.GetPageHeight(page) * Units.Millimeters;
                    text.Text = page.Watermark.Text;
                    text.TextFill = page.Watermark.TextFill;
                    // Diagonal angles follow the page's height-to-width ratio, truncated to whole
                    // degrees. For a 794 by 1123 pixel page, atan(1123/794) is about 54.7 degrees,
                    // which gives 54 for BackwardDiagonal and 360 - 54 = 306 for ForwardDiagonal.
                    if (page.Watermark.TextRotation == WatermarkTextRotation.Vertical)
                        text.Angle = 270;
                    else if (page.Watermark.TextRotation == WatermarkTextRotation.ForwardDiagonal)
                        text.Angle = 360 - (int) (Math.Atan(text.Height / text.Width) * 180 / Math.PI);
                    else if (page.Watermark.TextRotation == WatermarkTextRotation.BackwardDiagonal)
                        text.Angle = (int) (Math.Atan(text.Height / text.Width) * 180 / Math.PI);
                    text.Font = page.Watermark.Font;
                    // Only a solid text fill gives the text a single colour; other fill types keep
                    // the text object's default colour.
                    if (page.Watermark.TextFill is SolidFill)
                        text.TextColor = (page.Watermark.TextFill as SolidFill).Color;
                    text.Fill = new SolidFill(Color.Transparent);
                    text.FillColor = Color.Transparent;
                    ExportTextBoxOrCellular(PpmlFile, text, false);
                }
            }
        }

        /// <summary>
        /// Writes every distinct rendered picture to the output folder as "&lt;key name&gt;.jpeg",
        /// where the key name is the one given to WriteImage. Each hash in copyImgHashTable is
        /// matched to its bytes in list.
        /// </summary>
        void GenerateJPEG()
        {
            foreach (DictionaryEntry kvpUnqHash in copyImgHashTable)
            {
                foreach (KeyValuePair<string, MemoryStream> kvp in list)
                {
                    if (kvpUnqHash.Key.ToString() == kvp.Key.ToString())
                    {
                        //file
                        using (FileStream fileImg = new FileStream(Path.Combine(directory, kvpUnqHash.Value.ToString()) + "." + imagesFormat.ToString().ToLower(), FileMode.Create))
                        {
                            ((MemoryStream)kvp.Value).WriteTo(fileImg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the table grid and places each cell at its running offset within the table. With
        /// horzBorderPass true it writes the cell content with the border lines turned off; with
        /// false it writes only the cell's border. Cells covered by a span are skipped, but their
        /// column width still moves x forward so later cells stay aligned.
        /// </summary>
        private void ExportCellularText(PageXmlExporter ppml, TableBase table, bool horzBorderPass)
        {
            float y = 0;
            for (int i = 0; i < table.RowCount; i++)
            {
                float x = 0;
                for (int j = 0; j < table.ColumnCount; j++)
                {
                    if (!table.IsInsideSpan(table[j, i]))
                    {
                        TableCell cell = table[j, i];
                        cell.Left = x;
                        cell.Top = y;

                        if (horzBorderPass)
                        {
                            // The border is cloned before its lines are cleared and put back
                            // afterwards, so the cell keeps its border for the border-only pass
                            // that comes next.
                            Border bottomBorder = cell.Border.Clone();
                            cell.Border.Lines = BorderLines.None;
                            if (cell != null)
                                ExportTextBoxOrCellular(ppml, cell, false);
                            else
                                ExportPictureObject(ppml, cell);
                            cell.Border = bottomBorder;
                        }
                        else
                            DrawBorder(ppml, cell.Border, cell.AbsLeft, cell.AbsTop, cell.Width, cell.Height);
                    }
                    x += table.Columns[j].Width;
                }
                y += table.Rows[i].Height;
            }


        }
        /// <summary>
        /// Renders any component to a JPEG, stores it once per distinct content and writes an image
        /// reference at the object's position. Objects with zero or negative width or height are
        /// skipped before anything is drawn.
        /// </summary>
        void ExportPictureObject(PageXmlExporter ppml, ReportComponentBase picture)
        {

            if (picture.Height <= 0 || picture.Width <= 0) return;

            if (pictures == true)//Pictures ////////Если включено сохранение изображений графики
            {
                MemoryStream memory2 = new MemoryStream();

                using (System.Drawing.Image img = new Bitmap((int)picture.Width, (int)picture.Height))
                {
                    using (Graphics graph = Graphics.FromImage(img))
                    {
                        using (GraphicCache cache = new GraphicCache())
                        {
                            // The white background is cleared first, so transparent areas come out
                            // white in the JPEG.
                            graph.Clear(Color.White);
                            float left = picture.Width >= 0 ? picture.AbsLeft : picture.AbsLeft + picture.Width;
                            float top = picture.Height >= 0 ? picture.AbsTop : picture.AbsTop + picture.Height;
                            // Shifting by the absolute position moves the object's top-left corner
                            // to the bitmap's origin, so an object drawn at its usual place fills
                            // the bitmap.
                            graph.TranslateTransform(-left, -top);
                            picture.Draw(new FRPaintEventArgs(graph, 1, 1, cache));
                        }
                    }
                    ExportUtils.SaveJpeg(img, memory2, quality);
                }


                memory2.Position = 0;
                // The hash is taken over the encoded JPEG bytes, so two objects that render to the
                // same pixels reuse one image.
                string hash = Crypter.ComputeHash(memory2);
                // A new key name is the base name without '*' plus the number of images stored so
                // far. For example, "report" with two stored images gives "report2"; with no file
                // name the names become "0", "1" and so on.
                string fileKeyName = basefilename.Replace("*", "") + copyImgHashTable.Count.ToString();

                if (!copyImgHashTable.ContainsKey(hash))
                {
                    copyImgHashTable.Add(hash, fileKeyName);

                    if ((directory != null && directory != ""))
                    {
                        GeneratedFiles.Add(fileKeyName);
                    }
                    list.Add(hash, memory2);
                }
                else
                {
                    // Content seen before reuses the first key name, and the new stream is not
                    // stored.
                    fileKeyName = copyImgHashTable[hash] as string;
                }
                // The position gets the margins added and is scaled by 0.75, while width and
                // height are passed as they are.
                ppml.WriteImage(fileKeyName, imagesFormat.ToString().ToLower(), (picture.AbsLeft + x) * 0.75f, (picture.AbsTop + y) * 0.75f, picture.Width,
                    picture.Height);
                groupCountPpml++;
            }
            else
            {
                return;
            }
        }

        #region TextObject
        //Border
        void DrawBorder(PageXmlExporter ppml, Border border, float left, float top, float width, float height)
        {
            // Writes only the border: an empty, transparent text box of the given rectangle goes
            // through the border-only path of ExportTextBoxOrCellular. When there are no border
            // lines, nothing is written.
            if (border.Lines != BorderLines.None)
            {
                using (TextObject borderRect = new TextObject())
                {
                    borderRect.Left = left;
                    borderRect.Top = top;
                    borderRect.Width = width;
                    borderRect.Height = height;
                    borderRect.Border = border;
                    borderRect.Text = String.Empty;
                    borderRect.FillColor = Color.Transparent;
                    ExportTextBoxOrCellular(ppml, borderRect, true);
                }
            }
        }

        /// <summary>
        /// Collects a text object's geometry, font, padding, per-side border widths, styles and
        /// colours, shadow and fill, and passes them all to WriteCellBorders in one call. Table
        /// cells, bands, page borders and watermark text all go through here.
        /// </summary>
        void ExportTextBoxOrCellular(PageXmlExporter ppml, TextObject t, bool borderOnly)
        {
            Font textBoxFont = t.Font;

            float Left = t.AbsLeft + x;
            float Top = t.AbsTop + y;
            float Width = t.Width;
            float Height = t.Height;
            string HorzAlign = Convert.ToString(t.HorzAlign);
            string VertAlign = Convert.ToString(t.VertAlign);
            float border = t.Border.Width;
            string borderLines = Convert.ToString(t.Border.Lines);
            string ppmlText = t.Text;
            float fontSize = t.Font.Size;
            string fontName = Convert.ToString(t.Font.Name);
            bool FontBold = t.Font.Bold;
            bool FontOblique = t.Font.Italic;
            bool FontUnderline = t.Font.Underline;
            float paddingLeft = t.Padding.Left;
            float paddingTop = t.Padding.Top;
            float paddingRight = t.Padding.Right;
            float paddingBottom = t.Padding.Bottom;
            bool WorldWrap = t.WordWrap;
            string TextFill;
            string FillColor;
            string borderStyle;
            float angleTileceX = t.Angle;

            float leftBorderWidth = t.Border.LeftLine.Width;
            float topBorderWidth = t.Border.TopLine.Width;
            float rightBorderWidth = t.Border.RightLine.Width;
            float bottomBorderWidth = t.Border.BottomLine.Width;

            string leftBorderStyle = Convert.ToString(t.Border.LeftLine.Style);
            string topBorderStyle = Convert.ToString(t.Border.TopLine.Style);
            string rightBorderStyle = Convert.ToString(t.Border.RightLine.Style);
            string bottomBorderStyle = Convert.ToString(t.Border.BottomLine.Style);

            string leftBorderColor = ExportUtils.GetHtmlColor(t.Border.LeftLine.Color);
            string topBorderColor = ExportUtils.GetHtmlColor(t.Border.TopLine.Color);
            string rightBorderColor = ExportUtils.GetHtmlColor(t.Border.RightLine.Color);
            string bottomBorderColor = ExportUtils.GetHtmlColor(t.Border.BottomLine.Color);

            bool glass = false;
            string glassColor = null;
            // A glass fill is sent as its colour blended toward white by the fill's Blend factor;
            // see MixWithWhite.
            if (t.Fill is GlassFill)
            {
                glass = true;
                glassColor = ExportUtils.GetHtmlColor(MixWithWhite(((t.Fill as GlassFill).Color), (t.Fill as GlassFill).Blend));
            }

            // These three helpers each overwrite t.FillColor with the colour taken from t.Fill, so
            // the object passed in is changed. TextFill receives the border colour, and
            // borderStyle receives the text colour.
            get_TextFill(t, out TextFill);
            get_Colors(t, out FillColor);
            get_borderStyle(t, out borderStyle);


            float ShadowWidth = t.Border.ShadowWidth;
            string ShadowColor = ExportUtils.GetHtmlColor(t.Border.ShadowColor);


            // In border-only mode the alignment, text, text colour, padding and word wrap are
            // cleared, so only the box, its fill and its borders are drawn.
            if (borderOnly == true)
            {
                HorzAlign = null;
                VertAlign = null;
                ppmlText = null;
                borderStyle = null;
                paddingLeft = 0;
                paddingTop = 0;
                paddingRight = 0;
                paddingBottom = 0;
                WorldWrap = false;
            }

            // Every length is multiplied by 0.75; for example, a box at 100 by 40 is written as 75
            // by 30. The text angle and the font object are passed unscaled.
            ppml.WriteCellBorders(Left * 0.75f, Top * 0.75f, Width * 0.75f, Height * 0.75f, HorzAlign, VertAlign, TextFill, border * 0.75f, leftBorderWidth * 0.75f, topBorderWidth * 0.75f, rightBorderWidth * 0.75f, bottomBorderWidth * 0.75f,
                  leftBorderStyle, topBorderStyle, rightBorderStyle, bottomBorderStyle, leftBorderColor, topBorderColor, rightBorderColor, bottomBorderColor, t.Border.Shadow, ShadowColor,
                  ShadowWidth * 0.75f, FillColor, borderLines, ppmlText, borderStyle, paddingLeft * 0.75f, paddingTop * 0.75f, paddingRight * 0.75f, paddingBottom * 0.75f, WorldWrap, angleTileceX, glass, glassColor, textBoxFont,false);

        }

        #endregion

        /// <summary>
        /// A band is written as a border-only box with the band's fill and border, so its children
        /// drawn afterwards appear on top.
        /// </summary>
        void ExportBand(PageXmlExporter ppml, BandBase t)
        {
            using (TextObject tbl = new TextObject())
            {
                tbl.Left = t.AbsLeft;
                tbl.Top = t.AbsTop;
                tbl.Width = t.Width;
                tbl.Height = t.Height;
                tbl.Fill = t.Fill;
                tbl.Border = t.Border;
                ExportTextBoxOrCellular(ppml, tbl, true);
            }
        }
        void ExportLineObject(PageXmlExporter ppml, LineObject line)
        {
            float Left = line.AbsLeft + x;
            float Top = line.AbsTop + y;
            float Width = line.Width;
            float Height = line.Height;
            string lineColor = Convert.ToString(ExportUtils.GetColor(line.Fill));
            float lineThickness = line.Border.Width;
            LineStyle style = line.Border.Style;
            string LineColor = ExportUtils.GetHtmlColor(line.Border.Color);

            //StartCap
            if (line.StartCap.Style == CapStyle.Arrow)
            {
                float x1s;
                float y1s;
                float x2s;
                float y2s;
                // The start cap is computed with the line's far end as the second point, so its
                // two wings are written from the start point toward the line.
                GetArrowCoord(line.StartCap, lineThickness, Width + Left, Height + Top, Left, Top, out x1s, out y1s, out x2s, out y2s);
                ppml.WriteLine(Left * 0.75f, Top * 0.75f, x1s * 0.75f, y1s * 0.75f, LineColor, lineThickness * 0.75f);
                ppml.WriteLine(Left * 0.75f, Top * 0.75f, x2s * 0.75f, y2s * 0.75f, LineColor, lineThickness * 0.75f);
            }

            //EndCap
            if (line.EndCap.Style == CapStyle.Arrow)
            {
                float x1e;
                float y1e;
                float x2e;
                float y2e;
                // For the end cap the points are swapped, so the wings leave from the end point
                // toward the start.
                GetArrowCoord(line.EndCap, lineThickness, Left, Top, Width + Left, Height + Top, out x1e, out y1e, out x2e, out y2e);
                ppml.WriteLine((Width + Left) * 0.75f, (Height + Top) * 0.75f, x1e * 0.75f, y1e * 0.75f, LineColor, lineThickness * 0.75f);
                ppml.WriteLine((Width + Left) * 0.75f, (Height + Top) * 0.75f, x2e * 0.75f, y2e * 0.75f, LineColor, lineThickness * 0.75f);
            }

            // The main line is written after any arrow wings, from the top-left corner to the
            // corner at Left+Width, Top+Height.
            ppml.WriteLine(Left * 0.75f, Top * 0.75f, (Left + Width) * 0.75f, (Height + Top) * 0.75f, LineColor, lineThickness * 0.75f);
        }

        /// <summary>
        /// Computes the two wing points of an arrow whose tip is at (x1, y1) on the line to (x2,
        /// y2). The arrow's length and half-width are the cap's Height and Width multiplied by the
        /// line thickness.
        /// </summary>
        void GetArrowCoord(CapSettings arrow, float objectThickness, float x2, float y2, float x1, float y1, out float Xarrow1, out float Yarrow1, out float Xarrow2, out float Yarrow2)
        {

            float dx3;
            float dx4;
            float dy3;
            float dc3;
            float disc;
            float newX;
            float newY;

            float arrowWidth = arrow.Width * objectThickness;
            float arrowHeight = arrow.Height * objectThickness;

            // For a non-vertical line, the point at distance arrowHeight from the tip is found
            // where the line y = dx3 * x + b meets the circle of that radius around (x1, y1).
            // Putting the line into the circle gives a quadratic with a = dx4, b = dy3 and c =
            // dc3.
            if (Math.Abs(x1 - x2) > 0)
            {
                dx3 = (y1 - y2) / (x1 - x2);
                dx4 = (float)(Math.Pow(dx3, 2) + 1);
                dy3 = 2 * (dx3 * ((x1 * y2 - x2 * y1) / (x1 - x2) - y1) - x1);
                dc3 = (float)(Math.Pow(x1, 2) + Math.Pow(y1, 2) - Math.Pow(arrowHeight, 2) + Math.Pow((x1 * y2 - x2 * y1) / (x1 - x2), 2) - 2 * y1 * (x1 * y2 - x2 * y1) / (x1 - x2));
                disc = (float)(Math.Pow(dy3, 2) - 4 * dx4 * dc3);
                newX = (float)((-dy3 + Math.Sqrt(disc)) / (2 * dx4));
                // The quadratic has two roots, one on each side of the tip. If the first root lies
                // outside the x range of the segment, the other root is used, so the arrow points
                // along the line.
                if (newX > x2 && newX > x1 || newX < x2 && newX < x1)
                    newX = (float)((-dy3 - Math.Sqrt(disc)) / (2 * dx4));
                // Worked case: tip (0,0), other end (100,0), arrowHeight 8. Then dx3 = 0, dy3 = 0
                // and dc3 = -64, which gives newX = 8 and newY = 0.
                newY = newX * dx3 + (x1 * y2 - x2 * y1) / (x1 - x2);

                // The wings sit at arrowWidth on each side, perpendicular to the line. In the
                // example, with arrowWidth 4, they land at (8,-4) and (8,4).
                if (y2 != y1)
                {
                    Xarrow1 = (float)(newX + arrowWidth * Math.Sin(Math.Atan(dx3)));
                    Yarrow1 = (float)(newY - arrowWidth * Math.Cos(Math.Atan(dx3)));
                    Xarrow2 = (float)(newX - arrowWidth * Math.Sin(Math.Atan(dx3)));
                    Yarrow2 = (float)(newY + arrowWidth * Math.Cos(Math.Atan(dx3)));
                }
                else
                {
                    Xarrow1 = newX;
                    Yarrow1 = newY - arrowWidth;
                    Xarrow2 = newX;
                    Yarrow2 = newY + arrowWidth;
                }
            }
            else
            {
                // A vertical line has no slope, so the base point moves straight up or down by
                // arrowHeight toward the other end, and the wings spread horizontally.
                newX = x1;
                newY = y1 - arrowHeight;
                if (newY > y1 && newY > y2 || newY < y1 && newY < y2)
                    newY = y1 + arrowHeight;
                Xarrow1 = newX - arrowWidth;
                Yarrow1 = newY;
                Xarrow2 = newX + arrowWidth;
                Yarrow2 = newY;
            }
        }

        /// <summary>
        /// Writes a shape with its border colour (Shape) and fill colour ("none" for white or
        /// transparent). Each shape kind goes to its own writer call, a rectangle and a rounded
        /// rectangle differ only in the last flag, and any kind not listed here writes nothing.
        /// </summary>
        void ExportShape(PageXmlExporter ppml, ShapeObject shape)
        {

            float Left = shape.AbsLeft + x;
            float Top = shape.AbsTop + y;
            float Width = shape.Width;
            float Height = shape.Height;
            float border = shape.Border.Width;
            string borderLines = Convert.ToString(shape.Border.Lines);
            string Shape;
            string FillColor;
            get_shape(shape, out Shape, out FillColor);

            if (shape.Shape == ShapeKind.Rectangle)
            {
                ppml.WriteRectangle(Left * 0.75f, Top * 0.75f, Width * 0.75f, Height * 0.75f, Shape, border * 0.75f, FillColor, false);
            }
            if (shape.Shape == ShapeKind.RoundRectangle)
            {
                ppml.WriteRectangle(Left * 0.75f, Top * 0.75f, Width * 0.75f, Height * 0.75f, Shape, border * 0.75f, FillColor, true);
            }
            if (shape.Shape == ShapeKind.Ellipse)
            {
                ppml.WriteCenteredText(Left * 0.75f, Top * 0.75f, Width * 0.75f, Height * 0.75f, Shape, border * 0.75f, FillColor);
            }
            if (shape.Shape == ShapeKind.Triangle)
            {
                ppml.WriteRectangleShape(Left * 0.75f, Top * 0.75f, Width * 0.75f, Height * 0.75f, Shape, border * 0.75f, FillColor);
            }
            if (shape.Shape == ShapeKind.Diamond)
            {
                ppml.WriteDiamondShape(Left * 0.75f, Top * 0.75f, Width * 0.75f, Height * 0.75f, Shape, border * 0.75f, FillColor);
            }
        }

        /// <summary>
        /// Moves each channel toward 255 by the blend fraction and forces full opacity. For
        /// example, R = 100 with blend 0.5 gives 100 + 155 * 0.5 = 177.5, which rounds to 178.
        /// </summary>
        Color MixWithWhite(Color color, float blend)
        {
            return Color.FromArgb(255,
                (int)Math.Round(color.R + (255 - color.R) * blend),
                (int)Math.Round(color.G + (255 - color.G) * blend),
                (int)Math.Round(color.B + (255 - color.B) * blend));
        }

        /// <summary>
        /// Returns the border colour as an HTML colour string and, as a side effect, sets FillColor
        /// from the Fill.
        /// </summary>
        void get_TextFill(TextObject t, out string val)
        {
            t.FillColor = ExportUtils.GetColor(t.Fill);
            val = ExportUtils.GetHtmlColor(t.Border.Color);
        }

        void get_Colors(TextObject t, out string val)
        {
            t.FillColor = ExportUtils.GetColor(t.Fill);
            // A fill whose colour name is "ffffffff" or whose alpha is zero is reported as "none",
            // so no background is painted.
            if (t.FillColor.Name == "ffffffff" || t.FillColor.A == 0)
                val = "none";
            else
                val = ExportUtils.GetHtmlColor(t.FillColor);
        }
        /// <summary>
        /// Returns the text colour as an HTML colour string; FillColor is refreshed from the Fill
        /// as in the other helpers.
        /// </summary>
        void get_borderStyle(TextObject t, out string val)
        {
            t.FillColor = ExportUtils.GetColor(t.Fill);
            val = ExportUtils.GetHtmlColor(t.TextColor);
        }

        /// <summary>
        /// Returns the shape's border colour and its fill colour, using the same "none" rule as
        /// get_Colors.
        /// </summary>
        void get_shape(ShapeObject t, out string border, out string val)
        {
            t.FillColor = ExportUtils.GetColor(t.Fill);
            border = ExportUtils.GetHtmlColor(t.Border.Color);
            if (t.FillColor.Name == "ffffffff" || t.FillColor.A == 0)
                val = "none";
            else
                val = ExportUtils.GetHtmlColor(t.FillColor);

        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Called before export starts.
        /// </summary>
        protected override void Start()
        {
            // Resets the per-export state so that a second export with the same instance starts
            // with no stored images or file names.
            base.Start();
            GeneratedStreams = new List<Stream>();
            copyImgHashTable = new Hashtable();
            groupCountPpml = 0;
            list = new Dictionary<string, MemoryStream>();
            curFileNumber = 0;
            // With a file name, the folder, base name and extension are taken from it. Without
            // one, the folder is null and the base name is "*", so image files are not written and
            // image names have no prefix.
            if (FileName != "" && FileName != null)
            {
                directory = Path.GetDirectoryName(FileName);

                basefilename = Path.GetFileNameWithoutExtension(FileName);
                basefilename_ex = Path.GetExtension(FileName);
            }
            else
            {
                directory = null;
                basefilename = "*";
            }
            
            GeneratedFiles.Clear();
            GeneratedStreams.Clear();
            copyImgHashTable.Clear();
            using (ReportPage page = GetPage(0))
            {
                // The document's page size comes from the first page only, converted from
                // millimetres to pixels and then scaled by 0.75.
                PpmlFile = new PageXmlExporter(basefilename, ExportUtils.GetPageWidth(page) * Units.Millimeters * 0.75f, ExportUtils.GetPageHeight(page) * Units.Millimeters * 0.75f);
                PpmlFile.TextInCurves = textInCurves;
            }
        }
        /// <summary>
        /// Called each time for new page exporting.
        /// </summary>
        protected override void ExportPageBegin(ReportPage page)
        {
            base.ExportPageBegin(page);


            // The margins are converted from millimetres to pixels here. All export routines add
            // them, so object coordinates become relative to the page edge.
            x = page.LeftMargin * Units.Millimeters;
            y = page.TopMargin * Units.Millimeters;

            // A new page must be opened in the writer before anything else of this page is drawn.
            PpmlFile.BeginContent(); //Ppml page initialization

            // Watermarks that are not marked to show on top are drawn before the bands, so the
            // content covers them.
            if (page.Watermark.Enabled)
            {
                if (!page.Watermark.ShowImageOnTop)
                {
                    DrawWatermarkImage(page);
                }
            }
            if (page.Watermark.Enabled)
            {
                if (!page.Watermark.ShowTextOnTop)
                {
                    DrawWatermarkText(page);
                }
            }
            // The page border frames only the printable area, the page size minus the margins,
            // starting at the margin offset.
            if (page.Border.Lines != BorderLines.None)
            {
                using (TextObject t = new TextObject())
                {
                    t.Border = page.Border;
                    t.Left = 0;
                    t.Top = 0;
                    t.Width = (ExportUtils.GetPageWidth(page) - page.LeftMargin - page.RightMargin) * Units.Millimeters;
                    t.Height = (ExportUtils.GetPageHeight(page) - page.TopMargin - page.BottomMargin) * Units.Millimeters;

                    ExportTextBoxOrCellular(PpmlFile, t, true);
                }
            }

            // The name for a numbered output is the folder, the base name, curFileNumber and the
            // extension, for example "out/report0.ppml". It stays null when there is no folder.
            if ((directory != null && directory != ""))
            {
                fileFormat = Path.Combine(directory, basefilename + curFileNumber.ToString() + basefilename_ex);

            }
            else
            {
                fileFormat = null;
            }


        }
        /// <summary>
        /// Exports the report band.
        /// </summary>
        /// <param name="band">The band to export.</param>
        protected override void ExportBand(BandBase band)
        {
            base.ExportBand(band);

            // The band itself is written first (its fill and border), then each of its objects, so
            // the objects are drawn over the band.
            ExportRow(PpmlFile, band);

            foreach (Base child in band.ForEachAllConvectedObjects(this))
            {
                ExportRow(PpmlFile, child);
            }
        }

        /// <summary>
        /// Called after the page exporting finished.
        /// </summary>
        protected override void ExportPageEnd(ReportPage page)
        {
            base.ExportPageEnd(page);

            // Watermarks marked to show on top are drawn last, over the page content.
            if (page.Watermark.Enabled && page.Watermark.ShowImageOnTop)
            {
                DrawWatermarkImage(page);
            }
            if (page.Watermark.Enabled && page.Watermark.ShowTextOnTop)
            {
                DrawWatermarkText(page);
            }

            // Closes the page's pending text in the writer; this must come after the last object
            // of the page is written.
            PpmlFile.FlushText();
        }
        /// <summary>
        /// Called before export finishes.
        /// </summary>
        protected override void Finish()
        {
            // The constructor sets HasMultipleFiles. When curFileNumber is zero, the finished
            // document goes to the export Stream, which is rewound and added to GeneratedStreams
            // together with FileName.
            if (HasMultipleFiles)
            {
                if (Directory.Exists(directory) && !String.IsNullOrEmpty(FileName))
                {
                    if (curFileNumber == 0)
                    {
                        // Rewinding after the save lets whoever reads GeneratedStreams start from
                        // the first byte.
                        PpmlFile.SaveDocumentToStream(Stream);
                        Stream.Position = 0;
                        GeneratedStreams.Add(Stream);
                        GeneratedFiles.Add(FileName);
                    }
                    else
                    {
                        PpmlFile.SaveDocumentToFile(fileFormat);
                        GeneratedFiles.Add(fileFormat);
                    }
                }
                else if (String.IsNullOrEmpty(directory))
                {
                    if (curFileNumber == 0)
                    {
                        PpmlFile.SaveDocumentToStream(Stream);
                        Stream.Position = 0;
                        GeneratedStreams.Add(Stream);
                        GeneratedFiles.Add(FileName);//Стек сгенерированных файлов
                    }
                    else
                    {
                        // Here the document goes to a new memory stream that is added to
                        // GeneratedStreams, since there is no folder to write to.
                        MemoryStream mem = new MemoryStream();
                        PpmlFile.SaveDocumentToStream(mem);
                        mem.Position = 0;
                        GeneratedStreams.Add(mem);
                        GeneratedFiles.Add(fileFormat);

                    }
                }
            }

            // Image files are written only when the output folder exists and a file name is set;
            // otherwise the rendered JPEGs stay in memory.
            if (Directory.Exists(directory) && !String.IsNullOrEmpty(FileName))
            {
                GenerateJPEG();
            }
        }

        /// <summary>
        /// Returns a filter string which is used in the "Save file" dialog.
        /// </summary>
        protected override string GetFileFilter()
        {
            // The filter text is read from the "PpmlFiles" entry of the "FileFilters" resources.
            MyRes res = new MyRes("FileFilters");
            return res.Get("PpmlFiles");
        }

        /// <summary>
        /// Serialize to a file.
        /// </summary>
        /// <param name="writer">The writer to serialize to.</param>
        public override void Serialize(FRWriter writer)
        {
            base.Serialize(writer);
            // Only TextInCurves and Quality are written besides the base settings.
            writer.WriteBool("TextInCurves", TextInCurves);
            writer.WriteInt("Quality", this.Quality);
        }
        #endregion

        public PPMLExport()
        {
            // Default settings: multiple files on, pictures exported, JPEG quality 90, and JPEG as
            // the image format, which also gives the ".jpeg" extension of image files.
            this.HasMultipleFiles = true;
            pictures = true;
            quality = 90;
            imagesFormat = ImageFormat.Jpeg;
        }
    }
}
