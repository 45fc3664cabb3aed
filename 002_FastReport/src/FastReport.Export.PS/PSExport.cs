/*
 * Writes a prepared report as PostScript through a PostScriptWriter. Start resets the image caches
 * and, in single-file mode, creates one shared writer. ExportPageBegin opens each page (a fresh
 * writer per page in multi-file mode), and ExportBand sends every exportable object to a per-type
 * drawing method. Text, band fills, borders and table cells all go through ExportTextObject using
 * temporary TextObjects; other objects are rasterised, hashed to drop duplicates, and either
 * embedded as hex JPEG data or referenced as separate image files. ExportPageEnd closes and, in
 * multi-file mode, saves each page, and Finish writes separate images and the single-file
 * document.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using FastReport.Utils;
using System.Drawing;
using System.Drawing.Imaging;
using FastReport.Export;
using FastReport.Table;
using PostScriptExport;

namespace FastReport.Export.PS
{
  /// <summary>
  /// Represents an Adobe PostScript export filter.
  /// </summary>
  /// <example>This example demonstrates how to export a prepared report to Adobe PostScript format.
  /// <code>
  /// Report report = new Report();
  /// report.Load("c:\\myreport.frx");
  /// report.Prepare();
  /// //Create PS export object
  /// PSExport export = new PSExport();
  /// export.Export(report, "c:\\result.ps");
  /// </code>
  /// </example>
  public class PSExport : ExportBase
  {
    #region Private Fields
        /// <summary>
        /// Output directory taken from FileName; null when no file name was given, which switches
        /// page and image output to stream-only handling.
        /// </summary>
        private string _filePath;
        private string _fileName;
        private string _fileExt;
        private string _fileNameExtended;
        private int _quality;
        /// <summary>
        /// Zero-based index of the page being exported; it is appended to the file name of each
        /// extra page and decides which page goes to the main Stream.
        /// </summary>
        private int _countpage;
        /// <summary>
        /// Increments after every image drawn, including repeats, so embedded image names are
        /// unique but not consecutive per distinct picture.
        /// </summary>
        private int _imageNameCounter;        
        private bool _pictures;
        private bool _textInCurves;
        private bool _multifile;
        private bool _saveImagesSeparately;        
        /// <summary>
        /// Page left and top margins in report units; every absolute position is shifted by these
        /// before scaling, because objects are positioned relative to the printable area.
        /// </summary>
        private float _left;
        private float _top;
        /// <summary>
        /// Keyed by the Base64 pixel hash. ExportImage stores hex JPEG data here, while SaveImage
        /// stores the image's file name, so one export run should use only one of the two paths for
        /// a given picture.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> images = null;
        private System.Drawing.Imaging.ImageFormat _imageFormat;
        /// <summary>
        /// JPEG streams for separately saved images, keyed by the same hash as images;
        /// WriteImagesToFile pairs the two dictionaries by key.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.IO.MemoryStream> imageStreams = null;
        /// <summary>
        /// Names under which ExportImage declared each embedded image, so later duplicates can
        /// anchor to the existing definition.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> imageNames = null;
        /// <summary>
        /// In single-file mode one writer lives from Start to Finish; in multi-file mode
        /// ExportPageBegin replaces it for each page.
        /// </summary>
        private PostScriptWriter _poscr;
    #endregion

    /// <inheritdoc/>
    public override bool ShowDialog()
    {
      using (FastReport.Forms.PSExportForm form = new FastReport.Forms.PSExportForm())
        return form.ShowDialog(this);
    }

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether to export pictures as PostScript images.
    /// </summary>
    /// <remarks>
    /// If this property is set to <b>false</b>, pictures will be exported as coloured rectangles
    /// according to pictures average color.
    /// </remarks>
    public bool Pictures
    {
      // When false, SaveImage returns immediately, so objects routed to it produce nothing in the
      // output.
      get { return _pictures; }
      set { _pictures = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to export text as PostScript curves.
    /// </summary>
    public bool TextInCurves
    {
      get { return _textInCurves; }
      set { _textInCurves = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to export pages to different files.
    /// </summary>
    public bool PagesInDiffFiles
        {
            get { return _multifile; }
            set { _multifile = value; }
        }

    /// <summary>
    /// Gets or sets a value indicating whether to save images as separate files.
    /// </summary>
    public bool SaveImagesSeparately
        {
            get { return _saveImagesSeparately; }
            set { _saveImagesSeparately = value; }
        }
    
    /// <summary>
    /// Gets or sets the generated images quality.
    /// </summary>
    public int Quality {
      get { return _quality; }
      set { _quality = value; }
    }

    #endregion

    #region Private Methods

        /// <summary>
        /// Exports single report object.
        /// </summary>
        /// <param name="obj">Report item to export.</param>
        private void ExportObject(Base obj)
        {
            // Only object's that can be exported must pass through.
            if ((obj as ReportComponentBase) != null && (obj as ReportComponentBase).Exportable)
            {
                // A CellularTextObject is swapped for the table it builds, so it is drawn by the
                // table branch below rather than as plain text.
                ReportComponentBase report_obj = obj as ReportComponentBase;

                if (report_obj is CellularTextObject)
                {
                    report_obj = (report_obj as CellularTextObject).GetTable();
                }

                if (report_obj is TableBase)
                {
                    TableBase reportTable = report_obj as TableBase;

                    // An empty table is skipped entirely, because the width loop reads row 0 of
                    // each column.
                    if (reportTable.ColumnCount > 0 && reportTable.RowCount > 0)
                    {
                        // A temporary TextObject stands in for the whole table so its background
                        // and outer border can reuse the text drawing path; it is disposed once
                        // the table is drawn.
                        using (var tableFill = new TextObject())
                        {
                            tableFill.Border = reportTable.Border;
                            tableFill.Fill = reportTable.Fill;
                            tableFill.FillColor = reportTable.FillColor;
                            tableFill.Left = reportTable.AbsLeft;
                            tableFill.Top = reportTable.AbsTop;

                            // Width is summed from the cells of row 0 and height from the row
                            // heights. For example, columns of 50 and 60 give 110, which is cut
                            // down to 100 if the table's own Width is 100.
                            float width = 0, height = 0;
                            for (int i = 0; i < reportTable.ColumnCount; i++)
                                width += reportTable[i, 0].Width;
                            for (int i = 0; i < reportTable.RowCount; i++)
                                height += reportTable.Rows[i].Height;

                            tableFill.Width = width < reportTable.Width ? width : reportTable.Width;
                            tableFill.Height = height;

                            // Order matters: table background first, then cell fills, then cell
                            // borders, then the outer border, so later borders are not painted
                            // over by fills.
                            ExportTextObject(_poscr, tableFill);

                            ExportTableCells(_poscr, reportTable, true);
                            ExportTableCells(_poscr, reportTable, false);

                            ExportBorder(_poscr, tableFill.Border, tableFill.AbsLeft, tableFill.AbsTop, tableFill.Width, tableFill.Height);
                        }
                    }
                }
                else if (report_obj is TextObject)
                    ExportTextObject(_poscr, (report_obj as TextObject));
                else if (report_obj is BandBase)
                    ExportBand(_poscr, (report_obj as BandBase));
                else if (report_obj is LineObject)
                    ExportLine(_poscr, (report_obj as LineObject));
                else if (report_obj is ShapeObject)
                    ExportShape(_poscr, (report_obj as ShapeObject));
                else if (_saveImagesSeparately)
                    SaveImage(_poscr, report_obj);
                else
                    ExportImage(_poscr, report_obj);
            }
        }

        /// <summary>
        /// Renders a non-text object into an in-memory bitmap and embeds it in the PostScript as
        /// named hex JPEG data. Each identical picture is defined only once and then referenced by
        /// an anchor at every position it appears.
        /// </summary>
        private void ExportImage(PostScriptWriter pos, ReportComponentBase report_obj)
        {
            // Zero or negative sizes cannot form a bitmap, so such objects are skipped.
            if ((report_obj.Height <= 0) || (report_obj.Width <= 0))
                return;

            using (var imageStream = new MemoryStream())
            using (Image image = new Bitmap((int)report_obj.Width, (int)report_obj.Height))
            {
                using (Graphics g = Graphics.FromImage(image))
                using(var cache = new GraphicCache())
                {
                    g.Clear(Color.White);
                    var originX = report_obj.Width >= 0 ? report_obj.AbsLeft : report_obj.AbsLeft + report_obj.Width;
                    var originY = report_obj.Height >= 0 ? report_obj.AbsTop : report_obj.AbsTop + report_obj.Height;
                    // Shifting by the object's absolute origin makes Draw, which paints at
                    // absolute coordinates, land at the bitmap's top-left corner.
                    g.TranslateTransform(-originX, -originY);
                    report_obj.Draw(new FRPaintEventArgs(g, 1, 1, cache));
                }

                int[] ints = BitmapToIntArray((Bitmap)image);
                // The hash is taken over the raw pixels rather than the JPEG bytes, so two objects
                // that render identically share one embedded image.
                string hash = CalculateMurmur3Hash(ints);

                if (!images.ContainsKey(hash))
                {
                    // No picture with the same content exists yet.
                    ExportUtils.SaveJpeg(image, imageStream, _quality);
                    var content = imageStream.ToArray();
                    var hexContent = BytesToHex(content);
                    images.Add(hash, hexContent);
                    // The image name is a string-table prefix followed by the current counter
                    // value.
                    var imageData = images[hash];
                    imageNames.Add(hash, Localization4.StringTable.GetString(307868) + _imageNameCounter.ToString());
                    pos.WriteNamedValue(imageNames[hash], imageData);
                }

                // Every occurrence, new or repeated, places an anchor at the object's position;
                // the margin-shifted position is scaled by 0.75, e.g. AbsLeft 100 with _left 20
                // gives 90.
                pos.WriteAnchor(imageNames[hash], (report_obj.AbsLeft + _left) * 0.75f, (report_obj.AbsTop + _top) * 0.75f, report_obj.Width, report_obj.Height);
            }

            _imageNameCounter++;
        }

        /// <summary>
        /// Turns the pixel array into bytes, 4 per pixel, hashes them with the Murmur3 class and
        /// returns the hash as Base64 for use as a dictionary key.
        /// </summary>
        private string CalculateMurmur3Hash(int[] a)
        {
            byte[] ba = new byte[a.Length * 4];
            Buffer.BlockCopy(a, 0, ba, 0, ba.Length);
            var h = new Murmur3().ComputeHash(ba);
            return Convert.ToBase64String(h);
        }

        /// <summary>
        /// Copies Width*Height 32-bit values from the locked bitmap. This relies on 4 bytes per
        /// pixel with no row padding, which holds for the default 32bpp ARGB format that new
        /// Bitmap(w, h) creates.
        /// </summary>
        private int[] BitmapToIntArray(Bitmap p)
        {
            int count = p.Width * p.Height;

            int[] ints = new int[count];

            BitmapData bitmapData = p.LockBits(
            new Rectangle(0, 0, p.Width, p.Height),
            ImageLockMode.ReadOnly, p.PixelFormat);
            System.Runtime.InteropServices.Marshal.Copy(
                bitmapData.Scan0,
                ints, 0, count);
            p.UnlockBits(bitmapData);

            return ints;
        }

        /// <summary>
        /// Encodes each byte as two lowercase hex digits, e.g. { 0x0A, 0xFF } gives "0aff", so the
        /// result is always twice as long as the input.
        /// </summary>
        internal static string BytesToHex(byte[] bytes)
        {
            var hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// Draws the page watermark image across the whole page. Left and Top are set to minus the
        /// margins, so adding the margins back during export puts it at the physical page corner.
        /// </summary>
        private void DrawWatermarkImage(ReportPage page)
        {
            if (page.Watermark.Image != null)
            {
                using (var pictureFill = new PictureObject())
                {
                    pictureFill.Left = -_left;
                    pictureFill.Top = -_top;
                    // Page size in millimetres is converted to report units, giving a bitmap that
                    // covers the full sheet including margins.
                    pictureFill.Width = ExportUtils.GetPageWidth(page) * Units.Millimeters;
                    pictureFill.Height = ExportUtils.GetPageHeight(page) * Units.Millimeters;
                    pictureFill.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;

                    pictureFill.Image = new Bitmap((int)pictureFill.Width, (int)pictureFill.Height);
                    using (Graphics g = Graphics.FromImage(pictureFill.Image))
                    {
                        g.Clear(Color.Transparent);
                        page.Watermark.DrawImage(new FRPaintEventArgs(g, 1, 1, this.Report.GraphicCache), new RectangleF(0, 0, pictureFill.Width, pictureFill.Height), this.Report, true);
                    }

                    pictureFill.Transparency = page.Watermark.ImageTransparency;
                    pictureFill.Fill = new SolidFill(Color.Transparent);
                    pictureFill.FillColor = Color.Transparent;

                    // The watermark goes through the same image path as ordinary pictures, so it
                    // is embedded or saved as a file depending on SaveImagesSeparately.
                    if (_saveImagesSeparately)
                        SaveImage(_poscr, pictureFill);
                    else
                        ExportImage(_poscr, pictureFill);
                }
            }
        }

        /// <summary>
        /// Draws the watermark text centred over the full page using a temporary TextObject offset
        /// by minus the margins, like the watermark image.
        /// </summary>
        private void DrawWatermarkText(ReportPage page)
        {
            if (!String.IsNullOrEmpty(page.Watermark.Text))
            {
                using (var textFill = new TextObject())
                {
                    textFill.HorzAlign = HorzAlign.Center;
                    textFill.VertAlign = VertAlign.Center;
                    textFill.Left = -_left;
                    textFill.Top = -_top;
                    textFill.Width = ExportUtils.GetPageWidth(page) * Units.Millimeters;
                    textFill.Height = ExportUtils.GetPageHeight(page) * Units.Millimeters;
                    textFill.Text = page.Watermark.Text;
                    textFill.TextFill = page.Watermark.TextFill;
                    // Diagonal angles follow the page's aspect ratio. For A4 (210 by 297 mm)
                    // atan(297/210) is about 54.7 degrees, truncated to 54, so forward diagonal
                    // gives 306 and backward diagonal gives 54.
                    if (page.Watermark.TextRotation == WatermarkTextRotation.Vertical)
                        textFill.Angle = 270;
                    else if (page.Watermark.TextRotation == WatermarkTextRotation.ForwardDiagonal)
                        textFill.Angle = 360 - (int)(Math.Atan(textFill.Height / textFill.Width) * 180 / Math.PI);
                    else if (page.Watermark.TextRotation == WatermarkTextRotation.BackwardDiagonal)
                        textFill.Angle = (int)(Math.Atan(textFill.Height / textFill.Width) * 180 / Math.PI);
                    textFill.Font = page.Watermark.Font;
                    // Only a solid text fill carries a single colour the writer can use; other
                    // fill kinds keep the TextObject's default text colour.
                    if (page.Watermark.TextFill is SolidFill)
                        textFill.TextColor = (page.Watermark.TextFill as SolidFill).Color;
                    textFill.Fill = new SolidFill(Color.Transparent);
                    textFill.FillColor = Color.Transparent;

                    // The watermark flag is passed on to the writer so it can treat this text
                    // differently from report content.
                    ExportTextObject(_poscr, textFill, false, true);
                }
            }
        }

        /// <summary>
        /// Writes each separately saved image to the output directory once, named by its stored
        /// file name plus the lower-cased image format name as the extension.
        /// </summary>
        private void WriteImagesToFile()
        {
            foreach (var i in images)
            {
                foreach (var j in imageStreams)
                {
                    if (i.Key == j.Key)
                    {
                        using (FileStream fileStream = new FileStream(Path.Combine(_filePath, i.Value) + "." + _imageFormat.ToString().ToLower(), FileMode.Create))
                            j.Value.WriteTo(fileStream);
                    }
                }
            }
        }

        /// <summary>
        /// Draws every table cell that is not hidden inside another cell's span, either its fill
        /// and content (isFill true) or its border alone. Running two passes lets all borders be
        /// drawn on top of all fills.
        /// </summary>
        private void ExportTableCells(PostScriptWriter pos, TableBase tableObj, bool isFill)
        {
            float top = 0;
            for (int i = 0; i < tableObj.RowCount; i++)
            {
                float left = 0;
                for (int j = 0; j < tableObj.ColumnCount; j++)
                {
                    if (!tableObj.IsInsideSpan(tableObj[j, i]))
                    {
                        TableCell cell = tableObj[j, i];
                        // Cells are positioned relative to the table from running column and row
                        // totals, so AbsLeft and AbsTop resolve against the table's own position.
                        cell.Left = left;
                        cell.Top = top;

                        if (isFill)
                        {
                            // The border is cleared for the fill pass and restored from a clone
                            // afterwards, so the cell is not drawn with its border twice and the
                            // report object is left as it was.
                            Border tableCellBorder = cell.Border.Clone();

                            cell.Border.Lines = BorderLines.None;
                            if (cell is TextObject)
                                ExportTextObject(pos, (cell as TextObject));
                            else
                                SaveImage(pos, cell);
                            cell.Border = tableCellBorder;
                        }
                        else
                        {
                            ExportBorder(pos, cell.Border, cell.AbsLeft, cell.AbsTop, cell.Width, cell.Height);
                        }
                    }

                    // Columns and rows covered by a span still advance the offsets, so the cells
                    // after them keep their correct positions.
                    left += tableObj.Columns[j].Width;
                }

                top += tableObj.Rows[i].Height;
            }
        }

        /// <summary>
        /// Renders an object to a JPEG for saving as a separate file and writes a reference to that
        /// file at the object's position. Identical pictures share one file via the pixel hash.
        /// </summary>
        private void SaveImage(PostScriptWriter pos, ReportComponentBase report_obj)
        {
            if (!_pictures)
                return;

            int[] ints;
            string hash;

            MemoryStream imageStream = new MemoryStream();
            string imageName;
            using (Image image = new Bitmap((int)report_obj.Width, (int)report_obj.Height))
            {
                using (Graphics g = Graphics.FromImage(image))
                using(var cache = new GraphicCache())
                {
                    g.Clear(Color.White);
                    var originX = report_obj.Width >= 0 ? report_obj.AbsLeft : report_obj.AbsLeft + report_obj.Width;
                    var originY = report_obj.Height >= 0 ? report_obj.AbsTop : report_obj.AbsTop + report_obj.Height;
                    g.TranslateTransform(-originX, -originY);
                    report_obj.Draw(new FRPaintEventArgs(g, 1, 1, cache));
                }

                // Save the picture.
                ExportUtils.SaveJpeg(image, imageStream, _quality);
                ints = BitmapToIntArray((Bitmap)image);
                hash = CalculateMurmur3Hash(ints);
            }

            // The stream is rewound so the later WriteTo in WriteImagesToFile copies it from the
            // start.
            imageStream.Position = 0;

            // The name is the base file name with a string-table substring removed, plus the
            // number of images stored so far, e.g. base "report" with three stored images gives
            // "report3".
            imageName = _fileName.Replace(Localization4.StringTable.GetString(5690), "") + images.Count.ToString();
            // Check, whether already same picture exists.
            if (!images.ContainsKey(hash))
            {
                // No, it does not. 
                images.Add(hash, imageName);

                // Only file-based exports list the image as a generated file; without a path the
                // stream is still kept in imageStreams.
                if (_filePath != null && _filePath != "")
                    // Add the generated file to the Generated files.
                    GeneratedFiles.Add(imageName);

                imageStreams.Add(hash, imageStream);
            }
            else
                imageName = images[hash];

            pos.WriteImage(imageName, _imageFormat.ToString().ToLower(), (report_obj.AbsLeft + _left) * 0.75f, (report_obj.AbsTop + _top) * 0.75f, report_obj.Width, report_obj.Height);
            _imageNameCounter++;
        }

        /// <summary>
        /// Draws only the border lines of an area by passing an empty, transparent TextObject in
        /// fill mode; nothing is written when the border has no lines.
        /// </summary>
        private void ExportBorder(PostScriptWriter pos, Border border, float left, float top, float width, float height)
        {
            // Use textObject.
            if (border.Lines != BorderLines.None)
            {
                using (var textObject = new TextObject())
                {
                    textObject.Left = left;
                    textObject.Top = top;
                    textObject.Width = width;
                    textObject.Height = height;
                    textObject.Border = border;
                    textObject.Text = String.Empty;
                    textObject.FillColor = Color.Transparent;

                    ExportTextObject(pos, textObject, true);
                }
            }
        }

        /// <summary>
        /// Sends one TextObject's box, border, background, text and padding to the writer in a
        /// single call. The bands, table parts, page frame and watermark text all reuse this method
        /// by building temporary TextObjects.
        /// </summary>
        private void ExportTextObject(PostScriptWriter pos, TextObject textObject, bool isFill = false, bool isWatermark = false)
        {
            Font fnt = textObject.Font;

            float left = textObject.AbsLeft + _left;
            float top = textObject.AbsTop + _top;

            float width = textObject.Width;
            float height = textObject.Height;

            string horzAlign = Convert.ToString(textObject.HorzAlign);
            string vertAlign = Convert.ToString(textObject.VertAlign);

            float borderWidth = textObject.Border.Width;
            string borderLines = Convert.ToString(textObject.Border.Lines);

            string text = textObject.Text;

            float paddingLeft = textObject.Padding.Left;
            float paddingTop = textObject.Padding.Top;
            float paddingRight = textObject.Padding.Right;
            float paddingBottom = textObject.Padding.Bottom;

            bool wordWrap = textObject.WordWrap;

            string borderColor, backgroundColor, fontColor;
            float angle = textObject.Angle;

            float leftLineWidth = textObject.Border.LeftLine.Width;
            float topLineWidth = textObject.Border.TopLine.Width;
            float rightLineWidth = textObject.Border.RightLine.Width;
            float bottomLineWidth = textObject.Border.BottomLine.Width;

            string leftLineStyle = Convert.ToString(textObject.Border.LeftLine.Style);
            string topLineStyle = Convert.ToString(textObject.Border.TopLine.Style);
            string rightLineStyle = Convert.ToString(textObject.Border.RightLine.Style);
            string bottomLineStyle = Convert.ToString(textObject.Border.BottomLine.Style);

            string leftLineColor = ExportUtils.GetHtmlColor(textObject.Border.LeftLine.Color);
            string topLineColor = ExportUtils.GetHtmlColor(textObject.Border.TopLine.Color);
            string rightLineColor = ExportUtils.GetHtmlColor(textObject.Border.RightLine.Color);
            string bottomLineColor = ExportUtils.GetHtmlColor(textObject.Border.BottomLine.Color);

            bool isGlass = false;
            string glassColor = null;
            // A glass fill is reduced to one colour by blending its base colour toward white by
            // the blend factor.
            if (textObject.Fill is GlassFill)
            {
                isGlass = true;
                glassColor = ExportUtils.GetHtmlColor(GetWhiteBlendColor((textObject.Fill as GlassFill).Color, (textObject.Fill as GlassFill).Blend));
            }

            // Each of these colour helpers also overwrites textObject.FillColor with the colour
            // derived from Fill, a side effect that applies to the real report object when one is
            // passed in.
            GetBorderColor(textObject, out borderColor);
            GetFontColor(textObject, out fontColor);
            GetBackgroundColor(textObject, out backgroundColor);

            float shadowWidth = textObject.Border.ShadowWidth;
            string shadowColor = ExportUtils.GetHtmlColor(textObject.Border.ShadowColor);

            // Fill mode strips text, alignment, font colour, padding and wrapping, so only the
            // background and border lines are drawn.
            if (isFill == true)
            {
                horzAlign = null;
                vertAlign = null;

                text = null;
                fontColor = null;

                paddingLeft = 0;
                paddingTop = 0;
                paddingRight = 0;
                paddingBottom = 0;

                wordWrap = false;
            }

            // All lengths are scaled by 0.75 here while the angle, colours and font pass through
            // unchanged; a border width of 4 becomes 3.
            pos.WriteCellBorders(left * 0.75f, top * 0.75f, width * 0.75f, height * 0.75f, horzAlign, vertAlign, borderColor, borderWidth * 0.75f, leftLineWidth * 0.75f, topLineWidth * 0.75f, rightLineWidth * 0.75f, bottomLineWidth * 0.75f, leftLineStyle, topLineStyle, rightLineStyle, bottomLineStyle, leftLineColor, topLineColor, rightLineColor, bottomLineColor, textObject.Border.Shadow, shadowColor, shadowWidth * 0.75f, backgroundColor, borderLines, text, fontColor, paddingLeft * 0.75f, paddingTop * 0.75f, paddingRight * 0.75f, paddingBottom * 0.75f, wordWrap, angle, isGlass, glassColor, fnt, isWatermark);
        }

        /// <summary>
        /// Draws a band's background and border only, by copying its bounds, fill and border into a
        /// temporary TextObject in fill mode.
        /// </summary>
        private void ExportBand(PostScriptWriter pos, BandBase bandObject)
        {
            using (var bndFill = new TextObject())
            {
                bndFill.Left = bandObject.AbsLeft;
                bndFill.Top = bandObject.AbsTop;
                bndFill.Width = bandObject.Width;
                bndFill.Height = bandObject.Height;
                bndFill.Fill = bandObject.Fill;
                bndFill.Border = bandObject.Border;

                ExportTextObject(pos, bndFill, true);
            }
        }

        /// <summary>
        /// Draws a line and, for each end whose cap is an arrow, two short strokes from that end to
        /// the arrowhead's wing points.
        /// </summary>
        private void ExportLine(PostScriptWriter pos, LineObject line)
        {
            float x = line.AbsLeft + _left;
            float y = line.AbsTop + _top;
            float width = line.Width;
            float height = line.Height;
            float thickness = line.Border.Width;
            string color = ExportUtils.GetHtmlColor(line.Border.Color);

            if (line.StartCap.Style == CapStyle.Arrow)
            {
                float x1, y1, x2, y2;
                // For the start cap the line start is passed as the arrow tip and the line end as
                // the far point; the end-cap call swaps them.
                CalculateArrow(line.StartCap, thickness, width + x, height + y,
                  x, y, out x1, out y1, out x2 , out y2);

                pos.WriteLine(x * 0.75f, y * 0.75f, x1 * 0.75f, y1 * 0.75f, color, thickness * 0.75f);
                pos.WriteLine(x * 0.75f, y * 0.75f, x2 * 0.75f, y2 * 0.75f, color, thickness * 0.75f);
            }

            if (line.EndCap.Style == CapStyle.Arrow)
            {
                float x1, y1, x2, y2;
                CalculateArrow(line.EndCap, thickness, x, y,
                  width + x, height + y, out x1, out y1, out x2 , out y2);

                pos.WriteLine((width + x) * 0.75f, (y + height) * 0.75f, x1 * 0.75f, y1 * 0.75f, color, thickness * 0.75f);
                pos.WriteLine((width + x) * 0.75f, (y + height) * 0.75f, x2 * 0.75f, y2 * 0.75f, color, thickness * 0.75f);
            }

            pos.WriteLine(x * 0.75f, y * 0.75f, (x + width) * 0.75f, (y + height) * 0.75f, color, thickness * 0.75f);
        }

        /// <summary>
        /// Finds the two wing points of an arrowhead whose tip is at (xStart, yStart) and which
        /// points back along the line toward (xEnd, yEnd). Cap width and height are multiples of
        /// the line thickness.
        /// </summary>
        private void CalculateArrow(CapSettings cap, float width, float xEnd, float yEnd, float xStart, float yStart, out float x1, out float y1, out float x2, out float y2)
        {
            float step1, step2, x, angle, t, height, d;
            float capWidth = cap.Width * width;
            float capHeight = cap.Height * width;

            // For a non-vertical line this solves for the point on the line at distance capHeight
            // from the tip, which is where a circle around the tip meets the line.
            if (Math.Abs(xStart - xEnd) > 0)
            {
                angle = (yStart - yEnd) / (xStart - xEnd);
                t = (float)(Math.Pow(angle, 2) + 1);
                d = 2 * (angle * ((xStart * yEnd - xEnd * yStart) / (xStart - xEnd) - yStart) - xStart);
                height = (float)(Math.Pow(xStart, 2) + Math.Pow(yStart, 2) - Math.Pow(capHeight, 2) + Math.Pow((xStart * yEnd - xEnd * yStart) / (xStart - xEnd), 2) - 2 * yStart * (xStart * yEnd - xEnd * yStart) / (xStart - xEnd));
                step1 = (float)(Math.Pow(d, 2) - 4 * t * height);
                // Of the two roots, the one lying between the endpoints is kept. For a line from
                // (0,0) to (100,0) with the tip at 100 and capHeight 8, the roots are 108 and 92,
                // so 92 is chosen.
                x = (float)((-d + Math.Sqrt(step1)) / (2 * t));

                if ((x > xEnd && x > xStart) || (x < xEnd && x < xStart))
                {
                    x = (float)((-d - Math.Sqrt(step1)) / (2 * t));
                }

                // step2 is the line's y value at the chosen x, giving the base point of the
                // arrowhead.
                step2 = x * angle + (xStart * yEnd - xEnd * yStart) / (xStart - xEnd);
                if (yEnd != yStart)
                {
                    // The wings are offset by capWidth at right angles to the line; in the example
                    // they land at (92, -capWidth) and (92, +capWidth).
                    x1 = (float)(x + capWidth * Math.Sin(Math.Atan(angle)));
                    y1 = (float)(step2 - capWidth * Math.Cos(Math.Atan(angle)));
                    x2 = (float)(x - capWidth * Math.Sin(Math.Atan(angle)));
                    y2 = (float)(step2 + capWidth * Math.Cos(Math.Atan(angle)));
                }
                else
                {
                    x1 = x;
                    y1 = step2 - capWidth;
                    x2 = x;
                    y2 = step2 + capWidth;
                }
            }
            else
            {
                // A vertical line is handled directly: the base sits capHeight from the tip toward
                // the other end, flipping sign if the first guess falls outside the segment.
                x = xStart;
                step2 = yStart - capHeight;
                if ((step2 > yStart && step2 > yEnd) || (step2 < yStart && step2 < yEnd))
                {
                    step2 = yStart + capHeight;
                }

                x1 = x - capWidth;
                y1 = step2;
                x2 = x + capWidth;
                y2 = step2;
            }
        }

        /// <summary>
        /// Draws a shape by kind at its margin-shifted, 0.75-scaled bounds; kinds not tested here
        /// produce no output.
        /// </summary>
        private void ExportShape(PostScriptWriter pos, ShapeObject shape)
        {
            float x = shape.AbsLeft + _left;
            float y = shape.AbsTop + _top;
            float width = shape.Width;
            float height = shape.Height;
            float thickness = shape.Border.Width;

            string borderColor, fillColor;

            GetShapeColors(shape, out borderColor, out fillColor);

            if (shape.Shape == ShapeKind.Rectangle)
                pos.WriteRectangle(x * 0.75f, y * 0.75f, width * 0.75f, height * 0.75f, borderColor, thickness * 0.75f, fillColor, false);

            if (shape.Shape == ShapeKind.RoundRectangle)
                pos.WriteRectangle(x * 0.75f, y * 0.75f, width * 0.75f, height * 0.75f, borderColor, thickness * 0.75f, fillColor, true);

            if (shape.Shape == ShapeKind.Ellipse)
                pos.WriteCenteredText(x * 0.75f, y * 0.75f, width * 0.75f, height * 0.75f, borderColor, thickness * 0.75f, fillColor);

            if (shape.Shape == ShapeKind.Triangle)
                pos.WriteRectangleShape(x * 0.75f, y * 0.75f, width * 0.75f, height * 0.75f, borderColor, thickness * 0.75f, fillColor);

            if (shape.Shape == ShapeKind.Diamond)
                pos.WriteDiamondShape(x * 0.75f, y * 0.75f, width * 0.75f, height * 0.75f, borderColor, thickness * 0.75f, fillColor);
        }

        /// <summary>
        /// Mixes a colour with white by the blend fraction, e.g. R=100 with blend 0.5 gives 100 +
        /// 155*0.5 = 177.5, rounded to 178; blend 0 keeps the colour and 1 gives white.
        /// </summary>
        private Color GetWhiteBlendColor(Color color, float blend)
        {
          return Color.FromArgb(255, (int)Math.Round(color.R + (255 - color.R) * blend), (int)Math.Round(color.G + (255 - color.G) * blend), (int)Math.Round(color.B + (255 - color.B) * blend));
        }

        private void GetBorderColor(TextObject textObj, out string borderColor)
        {
          textObj.FillColor = ExportUtils.GetFillColor(textObj.Fill);
            borderColor = ExportUtils.GetHtmlColor(textObj.Border.Color);
        }

        private void GetBackgroundColor(TextObject textObj, out string backgroundColor)
        {
          textObj.FillColor = ExportUtils.GetFillColor(textObj.Fill);
            // A fill colour whose Name matches a string-table entry is written as another
            // string-table value instead of an HTML colour.
            if (textObj.FillColor.Name == Localization4.StringTable.GetString(299160))
                backgroundColor = Localization4.StringTable.GetString(12268);
            else
                backgroundColor = ExportUtils.GetHtmlColor(textObj.FillColor);
        }

        private void GetFontColor(TextObject textObj, out string fontColor)
        {
          textObj.FillColor = ExportUtils.GetFillColor(textObj.Fill);
            fontColor = ExportUtils.GetHtmlColor(textObj.TextColor);
        }

        private void GetShapeColors(ShapeObject shape, out string borderColor, out string fillColor)
        {
          shape.FillColor = ExportUtils.GetFillColor(shape.Fill);
            borderColor = ExportUtils.GetHtmlColor(shape.Border.Color);

            // Shapes use the same special-case rule for their fill colour as text backgrounds do.
            if (shape.FillColor.Name == Localization4.StringTable.GetString(299160))
                fillColor = Localization4.StringTable.GetString(12268);
            else
                fillColor = ExportUtils.GetHtmlColor(shape.FillColor);
        }

    #endregion

    #region Public Methods

    /// <inheritdoc/>
        protected override void Start()
        {
            // Per-run image caches are recreated so picture dedup never crosses from one export to
            // the next.
            images = new Dictionary<string, string>();
            _imageNameCounter = 0;
            imageStreams = new Dictionary<string, MemoryStream>();
            imageNames = new Dictionary<string, string>();

            // In multi-file mode no writer exists until the first ExportPageBegin.
            if (!_multifile) _poscr = new PostScriptWriter { TextInCurves = _textInCurves };

            _countpage = 0;

            // The output name is split into directory, base name and extension so extra pages and
            // separate images can be named from the same base.
            if (FileName != "" && FileName != null)
            {
                _filePath = Path.GetDirectoryName(FileName);
                _fileName = Path.GetFileNameWithoutExtension(FileName);
                _fileExt = Path.GetExtension(FileName);
            }
            else
            {
                _filePath = null;
                // Without a file name, a string-table default becomes the base name and _filePath
                // stays null, which later selects stream-based page output.
                _fileName = Localization4.StringTable.GetString(299186);
            }

            GeneratedFiles.Clear();
            GeneratedStreams.Clear();
            images.Clear();
        }

    /// <inheritdoc/>
    protected override void ExportPageBegin(FastReport.ReportPage page)
    {
      // The base class is called before any page content is written.
      base.ExportPageBegin(page);

      if (_multifile)
            {
                // A per-page writer is sized to the full page in PostScript units, e.g. a 210 mm
                // width becomes 210 * Units.Millimeters * 0.75.
                _poscr = new PostScriptWriter(ExportUtils.GetPageWidth(page) * Units.Millimeters * 0.75f, ExportUtils.GetPageHeight(page) * Units.Millimeters * 0.75f)
                {
                    TextInCurves = _textInCurves
                };
            }
            else
                _poscr.WritePageSetup();

            // Margins are stored before any drawing, because the watermark, page border and every
            // object add them to their positions.
            _left = page.LeftMargin * Units.Millimeters;
            _top = page.TopMargin * Units.Millimeters;

            // Watermarks not marked as on top are drawn here, before the bands, so page content
            // covers them.
            if (page.Watermark.Enabled && !page.Watermark.ShowImageOnTop)
            {
                DrawWatermarkImage(page);
            }
            if (page.Watermark.Enabled && !page.Watermark.ShowTextOnTop)
            {
                DrawWatermarkText(page);
            }

            // Draw page border.
            if (page.Border.Lines != BorderLines.None)
            {
                using (var pagerectFill = new TextObject())
                {
                    pagerectFill.Border = page.Border;
                    // The frame is placed at 0,0 of the printable area and sized to the page minus
                    // its margins.
                    pagerectFill.Left = 0;
                    pagerectFill.Top = 0;
                    pagerectFill.Width = (ExportUtils.GetPageWidth(page) - page.LeftMargin - page.RightMargin) * Units.Millimeters;
                    pagerectFill.Height = (ExportUtils.GetPageHeight(page) - page.TopMargin - page.BottomMargin) * Units.Millimeters;

                    ExportTextObject(_poscr, pagerectFill, true);
                }
            }

            if (_filePath != null && _filePath != "")
            {
                // Extra pages are named from the base name plus the page index, e.g. base "rep",
                // page 2 and ".ps" give "rep2.ps" in the output directory.
                _fileNameExtended = Path.Combine(_filePath, _fileName + _countpage + _fileExt);
            }
            else
                _fileNameExtended = _fileName + _countpage + _fileExt;
    }

    /// <inheritdoc/>
    protected override void ExportBand(BandBase band) 
    {
      base.ExportBand(band);
            ExportObject(band);
            // After the band's own fill and border, each object in the band is exported in turn,
            // so objects are drawn over the band background.
            foreach (Base c in band.ForEachAllConvectedObjects(this))
            {
                ExportObject(c);
            }
        }

    /// <inheritdoc/>
    protected override void ExportPageEnd(ReportPage page)
    {
      base.ExportPageEnd(page);

      // On-top watermarks are drawn last, after all band content, so they cover it.
      if (page.Watermark.Enabled && page.Watermark.ShowImageOnTop)
            {
                DrawWatermarkImage(page);
            }
            if (page.Watermark.Enabled && page.Watermark.ShowTextOnTop)
            {
                DrawWatermarkText(page);
            }

            // The trailer is written for every page; in single-file mode the same writer then
            // carries on into the next page.
            _poscr.WriteTrailer();
            if (PagesInDiffFiles)
            {
                if (Directory.Exists(_filePath) && !String.IsNullOrEmpty(FileName))
                {
                    // The first page always goes to the caller's main Stream under FileName; later
                    // pages are saved under their numbered names.
                    if (_countpage == 0)
                    {
                        // Export the result into the file.
                        _poscr.SaveToStream(Stream);
                            
                        Stream.Position = 0;

                        // Adds the generated file to the list of Generated files.
                        GeneratedFiles.Add(FileName);
                    }
                    else
                    {
                        _poscr.SaveToFile(_fileNameExtended);
                        GeneratedFiles.Add(_fileNameExtended);
                    }
                }
                else if (String.IsNullOrEmpty(_filePath))
                {
                    // Without an output directory, later pages go into new MemoryStreams listed in
                    // GeneratedStreams next to their numbered names.
                    if (_countpage == 0)
                    {
                        // Export the result into the file.
                        _poscr.SaveToStream(Stream);

                        Stream.Position = 0;

                        // Add the generated file to the Generated files.
                        GeneratedStreams.Add(Stream);
                        GeneratedFiles.Add(FileName);
                    }
                    else
                    {
                        // the page is kept in its own stream, listed beside its name
                        var stream = new MemoryStream();
                        _poscr.SaveToStream(stream);

                        stream.Position = 0;
                        GeneratedStreams.Add(stream);
                        GeneratedFiles.Add(_fileNameExtended);
                    }
                }
            }
            // The index advances after saving, so the next page gets the next numbered name.
            _countpage++;
    }

    /// <inheritdoc/>
    protected override void Finish() 
    {
            // Separate image files are written only when exporting to an existing directory with a
            // file name.
            if (Directory.Exists(_filePath) && !String.IsNullOrEmpty(FileName) && SaveImagesSeparately)
            {
                WriteImagesToFile();
            }

            // In single-file mode the whole document is saved at once here; in multi-file mode
            // every page was already saved in ExportPageEnd.
            if (!_multifile)
        _poscr.SaveToStream(Stream);
            
      _poscr = null;
    }

    /// <inheritdoc/>
    protected override string GetFileFilter()
    {
            // Both the resource section and the filter key are looked up from the string table.
            MyRes res = new MyRes(Localization4.StringTable.GetString(83640));
      return res.Get(Localization4.StringTable.GetString(307894));
    }

    /// <inheritdoc/>
    public override void Serialize(FRWriter writer)
    {
      base.Serialize(writer);
      // The options are written under string-table names, and quality is saved from its backing
      // field.
      writer.WriteBool(Localization4.StringTable.GetString(117338), this.TextInCurves);
      writer.WriteBool(Localization4.StringTable.GetString(124220), this.PagesInDiffFiles);
      writer.WriteBool(Localization4.StringTable.GetString(124256), this.SaveImagesSeparately);
      writer.WriteInt(Localization4.StringTable.GetString(117480), this._quality);
    }

    /// <inheritdoc/>
    public PSExport(): base()
    {
            // Defaults: one output file, pictures on, images embedded rather than saved
            // separately, and JPEG at quality 100.
            _saveImagesSeparately = false;
            HasMultipleFiles = true;
            PagesInDiffFiles = false;
            _pictures = true;
            _quality = 100;
            _imageFormat = ImageFormat.Jpeg;
        }

    #endregion  // Public Methods
  }
}
