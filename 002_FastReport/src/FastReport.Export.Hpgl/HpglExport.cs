/*
 * Converts a prepared report into HPGL plotter text by walking each page's bands and objects and
 * turning text, tables, lines, polygons, shapes, borders and barcodes into pen paths on an
 * HpglDocument. Report coordinates grow downward and are measured in report units, so the drawing
 * helpers divide by Units.Millimeters and subtract from the page height to get millimetre
 * coordinates that grow upward. Start resets the page counter and splits the target file name,
 * ExportPageBegin opens a document or advances a page, ExportBand sends every object through
 * ExportObj, and ExportPageEnd writes the page out when each page gets its own file. In
 * single-file mode, Finish writes the one accumulated document to the output stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using FastReport.Table;
using FastReport.Utils;
using System.Drawing.Drawing2D;
using System.IO;
using FastReport.Export.Hpgl.Commands;
using FastReport.Export.Hpgl.Utils;
using FastReport.Barcode;
using FastReport.Export;

namespace FastReport.Export.Hpgl
{
	/// <summary>
	/// Provides export to HPGL file.
	/// </summary>
	public class HpglExport : ExportBase
	{
		/// <summary>
		/// Folder, base name and extension split from FileName by Start; ExportPageBegin joins them
		/// again with the page number to name extra page files.
		/// </summary>
		private string directory;
        private string fileNameWithoutExtension;
        private string extension;
        /// <summary>
        /// Target path for the current page, or null when no folder is known; used by ExportPageEnd
        /// for every page after the first.
        /// </summary>
        private string pageFileName;
        /// <summary>
        /// Zero-based page counter. It is raised at the end of each page, so page 0 always goes to
        /// the main Stream.
        /// </summary>
        private int pageNumber;
        /// <summary>
        /// Output being built. Replaced on each page in multi-file mode, otherwise kept across
        /// pages.
        /// </summary>
        private HpglDocument document;
        /// <summary>
        /// Page size in millimetres: the code multiplies it by Units.Millimeters whenever it needs
        /// report units.
        /// </summary>
        private float pageHeight;
        private float pageWidth;
        /// <summary>
        /// Measurement surface that AdvancedTextRenderer uses to lay out text into lines and words.
        /// </summary>
        private IGraphics graphics;
        /// <summary>
        /// Native lets the document fill shapes itself, Border drops every brush in DrawPath, and
        /// any other mode fills rectangles by drawing a path.
        /// </summary>
        private HpglFillMode fillMode;
        private float barcodesGap;

		/// <summary>
		/// Gets or sets the internal x-axis and y-axis gap.
		/// </summary>
		/// <remarks>
		/// Default value is 0.
		/// </remarks>
		public float BarcodesGap
		{
			get { return barcodesGap; }
			set { barcodesGap = value; }
		}

		/// <summary>
		/// Gets or sets value that determines the way to fill figures.
		/// </summary>
		/// <remarks>
		/// Default value is <b>Native</b>.
		/// </remarks>
		public HpglFillMode FillMode
		{
			get { return fillMode; }
			set { fillMode = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HpglExport"/> class.
		/// </summary>
		public HpglExport()
		{
            // A document exists before Start runs; ExportPageBegin replaces it on the first page.
            document = new HpglDocument();
            // Multi-file mode is the default, so unless this is switched off, each page is written
            // when it ends and not in Finish.
            HasMultipleFiles = true;
            // A 1x1 bitmap gives a GDI+ Graphics for text measurement only; nothing is drawn on
            // it.
            graphics = new GdiGraphics(Graphics.FromImage(new Bitmap(1, 1)));
		}


		#region private

		private void SaveToFile(string filename)
        {
            string docstr = document.ToString();
            // File.WriteAllText writes UTF-8 without a byte order mark, which matches the bytes
            // SaveToStream produces.
            File.WriteAllText(filename, docstr);
        }

        private void SaveToStream(Stream stream)
        {
            string docstr = document.ToString();
            // UTF8.GetBytes adds no byte order mark, so stream and file output are identical.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(docstr);
            stream.Write(bytes, 0, bytes.Length);
        }

        private void ExportBandObject(BandBase b)
		{
			// A temporary text object carries the band's position, fill and border so the band
			// frame is drawn by the same code as text; it is disposed once drawn.
			using (TextObject obj = new TextObject())
			{
				obj.Left = b.AbsLeft;
				obj.Top = b.AbsTop;
				obj.Width = b.Width;
				obj.Height = b.Height;
				obj.Fill = b.Fill;
				obj.Border = b.Border;

				ExportTextObject(obj, true);
			}
		}

		private void ExportTable(TableBase tableBase)
		{
			// Cell positions are rebuilt from the running sums of column widths and row heights.
			// For example, with columns 50 and 80 wide, cell (2, r) gets Left 130.
			float yOffset = 0;
			for (int r = 0; r < tableBase.RowCount; r++)
			{
				float xOffset = 0;
				for (int c = 0; c < tableBase.ColumnCount; c++)
				{
					// Cells covered by another cell's span are skipped, but their column width is
					// still added so later cells keep their place.
					if (!tableBase.IsInsideSpan(tableBase[c, r]))
					{
						TableCell cell = tableBase[c, r];
						cell.Left = xOffset;
						cell.Top = yOffset;
						Border b = cell.Border.Clone();
						// The border lines are cleared while the text is drawn, so lines go out
						// only once, through the DrawBorder call after the border is restored.
						cell.Border.Lines = FastReport.BorderLines.None;
						ExportTextObject(cell as TextObject, true);
						cell.Border = b;
						DrawBorder(cell.Border, cell.AbsLeft, cell.AbsTop, cell.Width, cell.Height);
					}
					xOffset += tableBase.Columns[c].Width;
				}
				yOffset += tableBase.Rows[r].Height;
			}
		}

		private void ExportTextObject(TextObject obj, bool drawBorder)
		{
			// Text with an angle or a stretched font width is not exported at all.
			bool isRotated = obj.Angle != 0 || obj.FontWidthRatio != 1;
			if (isRotated)
				return;

			if (obj.Underlines)
			{
				DrawUnderlines(obj);
			}

			// With empty or null text only the underlines and the border are drawn.
			if (obj.Text != "" && obj.Text != null)
			{
				using (Font f = new Font(obj.Font.FontFamily, obj.Font.Size, obj.Font.Style))
				{
					// Layout area is the object rectangle shrunk by its padding, in absolute
					// report units.
					RectangleF rectF = new RectangleF(
						obj.AbsLeft + obj.Padding.Left,
						obj.AbsTop + obj.Padding.Top,
						obj.Width - obj.Padding.Horizontal,
						obj.Height - obj.Padding.Vertical);

					StringFormat stringFormat = obj.GetStringFormat(Report.GraphicCache, 0);
					Brush brush = Report.GraphicCache.GetBrush(obj.TextColor);
					// The renderer wraps and aligns the text inside rectF, using the same options
					// the report uses, and exposes the result as paragraphs, lines and words with
					// their positions.
					FastReport.Utils.AdvancedTextRenderer drawString = new FastReport.Utils.AdvancedTextRenderer(obj.Text, graphics, f, brush, null, rectF, stringFormat, obj.HorzAlign,
						obj.VertAlign, obj.LineHeight, obj.Angle, obj.FontWidthRatio, obj.ForceJustify, obj.Wysiwyg, obj.HasHtmlTags, false, Zoom, Zoom, obj.InlineImageCache, false);

					// Each word is moved sideways by a tenth of the font height: right for
					// left-to-right text, left for right-to-left text, and not at all when the
					// text is centred.
					float DotShift = f.Height * 0.1f;
					if (obj.RightToLeft)
						DotShift = -DotShift;
					if (obj.HorzAlign == FastReport.HorzAlign.Center)
						DotShift = 0;

					foreach (FastReport.Utils.AdvancedTextRenderer.Paragraph par in drawString.Paragraphs)
					{

						foreach (FastReport.Utils.AdvancedTextRenderer.Line ln in par.Lines)
						{
							float vshift = 0f;
							float lnHeight = ln.CalcHeight();

							// A line taller than the whole object is moved up by half its height
							// when centred and by its full height when bottom-aligned. For
							// example, a 30-unit line in a 20-unit box centred gets vshift -15.
							if (lnHeight > obj.Height)
							{
								if (obj.VertAlign == VertAlign.Center)
									vshift = -lnHeight / 2f;
								else if (obj.VertAlign == VertAlign.Bottom)
									vshift = -lnHeight;
							}

							foreach (FastReport.Utils.AdvancedTextRenderer.Word wrd in ln.Words)
							{
								// Blank words are skipped because they produce no outline.
								if (!string.IsNullOrWhiteSpace(wrd.Text))
								{
									GraphicsPath p = new GraphicsPath();
									string s = wrd.Text;
									FontFamily family = f.FontFamily;
									int style = (int)f.Style;
									float emSize = f.Size;
									PointF origin = new PointF(0, 0);
									// Each word becomes a glyph outline built at the origin. The
									// word's layout position is applied later as the offset passed
									// to DrawPath.
									p.AddString(s, family, style, emSize, origin, StringFormat.GenericDefault);

									float dx = wrd.Left + DotShift + (isRotated ? obj.AbsLeft : 0);
									// The vertical offset turns the word's downward report
									// position into an upward page position: page height in report
									// units minus the word top, adjusted by vshift.
									float dy = (pageHeight) * FastReport.Utils.Units.Millimeters - wrd.Top - vshift - (isRotated ? obj.AbsTop : 0);
									float px = obj.Width / 2 / Units.Millimeters;
									float py = obj.Height / 2 / Units.Millimeters;
									PointF rotateFCenter = new PointF(px, py);
									float rotateint = (float)((obj.Angle * Math.PI) / 180);
									// Outlines are filled with a 0.01 pen and Y-inverted, because
									// GraphicsPath Y grows downward while the page Y grows upward.
									DrawPath(
										 p,
										 obj.TextColor,
										 0.01f,
										 LineStyle.Solid,
										 dx,
										 dy,
										 true,
										 true,
										 rotateint,
										 rotateFCenter
									);
								}

							}
						}
					}
				}
			}

			if (drawBorder)
			{
				// The border is drawn after the text, so its lines lie over the glyphs.
				DrawBorder(obj.Border, obj.AbsLeft, obj.AbsTop, obj.Width, obj.Height);
			}
		}

		#endregion

		/// <inheritdoc/>
		protected override void Start()
        {
            pageNumber = 0;
            // A new stream list is made per export so streams from an earlier run are not mixed
            // in.
            GeneratedStreams = new List<Stream>();
            if (FileName != "" && FileName != null)
            {
                directory = Path.GetDirectoryName(FileName);
                fileNameWithoutExtension = Path.GetFileNameWithoutExtension(FileName);
                extension = Path.GetExtension(FileName);
            }
            else
            {
                directory = null;
                // With no target file, the base name for extra pages becomes "out" and directory
                // stays null, so ExportPageBegin sets pageFileName to null.
                fileNameWithoutExtension = "out";
            }
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            base.ExportPageBegin(page);

            pageHeight = ExportUtils.GetPageHeight(page);
            pageWidth = ExportUtils.GetPageWidth(page);

            // In multi-file mode every page gets a fresh document; otherwise only the first page
            // creates one and later pages are appended with AdvancePage.
            if (HasMultipleFiles || pageNumber == 0)
            {
                document = new HpglDocument();
                document.Start(new SizeF(4000, 4000));
            }
            else
                document.AdvancePage();

            if (directory != null && directory != "")
            {
                // The page number is put between base name and extension. For example, report.plt
                // in folder D:\out gives D:\out\report2.plt for page 2.
                pageFileName = Path.Combine(directory, fileNameWithoutExtension + pageNumber + extension);
            }
            else
            {
                pageFileName = null;
            }
        }

        /// <inheritdoc/>
        protected override void ExportBand(BandBase band)
		{
			base.ExportBand(band);
			// The band itself is drawn first, so its fill and frame lie under the objects it
			// contains.
			ExportObj(band);
			foreach (Base b2 in band.ForEachAllConvectedObjects(this))
				ExportObj(b2);
			
		}

		/// <inheritdoc/>
		protected override void ExportPageEnd(ReportPage page)
		{
			base.ExportPageEnd(page);

			if (HasMultipleFiles)
			{
				// When a real folder was chosen, the first page goes to the export Stream and each
				// later page is written straight to its own numbered file.
				if (Directory.Exists(directory) && !String.IsNullOrEmpty(FileName))  //directory was choosen in the dialog
				{
					if (pageNumber == 0)
					{
						// Position is reset after writing so whoever reads the generated stream
						// starts at the beginning.
						SaveToStream(Stream);
						Stream.Position = 0;
						GeneratedStreams.Add(Stream);
						GeneratedFiles.Add(FileName);
					}
					else
					{
						SaveToFile(pageFileName);
						GeneratedFiles.Add(pageFileName);
					}
				}
				else if (String.IsNullOrEmpty(directory))  //other cases, when directory wasn't choosen
				{
					if (pageNumber == 0)
					{
						SaveToStream(Stream);
						Stream.Position = 0;
						GeneratedStreams.Add(Stream);
						GeneratedFiles.Add(FileName);
					}
					else
					{
						MemoryStream st = new MemoryStream();
						SaveToStream(st);
						st.Position = 0;
						GeneratedStreams.Add(st);
						GeneratedFiles.Add(pageFileName);
					}
				}
			}

			// Raised for every page, including single-file mode, so ExportPageBegin can tell the
			// first page from later ones.
			pageNumber++;
		}

		/// <inheritdoc/>
		protected override void Finish()
		{
            // In single-file mode nothing was written per page, so the whole multi-page document
            // goes to Stream here.
            if (!HasMultipleFiles)
            {
                SaveToStream(Stream);
                Stream.Position = 0;
                GeneratedFiles.Add(FileName);
            }
            // Both lists are emptied once the export ends.
            GeneratedFiles.Clear();
            GeneratedStreams.Clear();
		}

		/// <inheritdoc/>
		protected override string GetFileFilter()
		{
			return Res.Get("FileFilters,Hpgl");
		}

		/// <inheritdoc/>
		public override void Serialize(FRWriter writer)
		{
			base.Serialize(writer);
			// FillMode is stored along with the multi-file flag so both survive a saved export
			// setup.
			writer.WriteBool("HasMultipleFiles", HasMultipleFiles);
			writer.WriteValue("FillMode", FillMode);
		}

		/// <summary>
		/// Processes report object: call an appropriate Export* method.
		/// </summary>
		/// <param name="c">The object to export.</param>
		public virtual void ExportObj(Base c)
		{
			// Objects that are not report components, or are marked not exportable, are ignored.
			if (c is ReportComponentBase && ((ReportComponentBase)c).Exportable)
			{
				ReportComponentBase r = c as ReportComponentBase;

				if (r is CellularTextObject)
				{
					// Cellular text and rich text are first turned into a table and a plain text
					// object, so they reach the table and text branches below.
					r = (r as CellularTextObject).GetTable();
				}
				if (r is RichObject)
					r = (r as RichObject).ToTextObject();
				// Table cells that come on their own are dropped because their table draws them in
				// ExportTable.
				if (r is TableCell)
					return;
				if (r is TableBase)
				{
					// the whole table is drawn at once, not as separate TextObject's
					TableBase table = r as TableBase;
					// A table with no rows or columns draws nothing: because r is a TableBase, the
					// else-if branches below are skipped too.
					if (table.ColumnCount > 0 && table.RowCount > 0)
					{
						ExportTable(table);
						return;
					}
				}
				else if (r is TextObject)
					ExportTextObject(r as TextObject, true);
				else if (r is BandBase)
					ExportBandObject(r as BandBase);
				else if (r is LineObject)
					ExportLine(r as LineObject);
				else if (r is PolygonObject)
					ExportPolygon(r as PolygonObject);
				else if (r is PolyLineObject)
					ExportPolyLine(r as PolyLineObject);
				else if (r is ShapeObject)
					ExportShape(r as ShapeObject);
				else if (r is BarcodeObject)
					ExportBarcode(r as BarcodeObject);
			}
		}

        private void ExportBarcode(BarcodeObject obj)
        {
            // The barcode canvas writes bars into the current document using the same fill mode
            // and the BarcodesGap spacing; it is disposed once the barcode is drawn.
            using (HpglBarcodeCanvas callbackech = new HpglBarcodeCanvas(document, fillMode, BarcodesGap))
            {
                // get image string
                bool NoData = false;
                string MessageNoCode = "";

                // if the control text is empty, generate the empty image.
                if (String.IsNullOrEmpty(obj.Text))
                {
                    NoData = true;
                    MessageNoCode = obj.NoDataText;
                }
                else
                {
                    // try to encode the text
                    try
                    {
                        obj.UpdateAutoSize();
                    }
                    catch (Exception e)
                    {
                        NoData = true;
                        MessageNoCode = e.Message;
                    }
                }

                if (!NoData)
                {
                    // Barcode area is given in millimetres, with Y turned to page coordinates: the
                    // top edge becomes pageHeight minus the top in millimetres.
                    obj.Barcode.DrawBarcode(
                      callbackech, new RectangleF(
                        (obj.AbsLeft) / FastReport.Utils.Units.Millimeters,
                        pageHeight - (obj.AbsTop) / FastReport.Utils.Units.Millimeters,
                        obj.Width / FastReport.Utils.Units.Millimeters,
                        obj.Height / FastReport.Utils.Units.Millimeters));
                }
                else
                {
                    // The message is drawn in red in a rectangle that starts at 0,0 and has the
                    // object's size in report units.
                    callbackech.DrawString(MessageNoCode, FastReport.Utils.DrawUtils.DefaultReportFont, Brushes.Red,
                        new RectangleF(0, 0, obj.Width, obj.Height));
                }
            }
        }

        private void FillRectangle(float x, float y, float width, float height, Brush brush)
		{
			// y is the top edge in upward page coordinates, so y - height is the bottom edge that
			// the document expects, all converted to millimetres.
			if (fillMode == HpglFillMode.Native)
			{
                document.FillRectangle(x / FastReport.Utils.Units.Millimeters, (y - height) / FastReport.Utils.Units.Millimeters, width / FastReport.Utils.Units.Millimeters, height / FastReport.Utils.Units.Millimeters, brush);
			}
			else
			{
				PointF p = new PointF(0, 0);
				// Path mode traces the rectangle's corners downward from its top-left at offset x,
				// y. The array has six entries, and the last two stay at the origin.
				PointF[] pes = new PointF[6];
				byte[] bts = new byte[4];
				pes[0] = p;
				pes[1] = new PointF(p.X + width, p.Y);
				pes[2] = new PointF(p.X + width, p.Y - height);
				pes[3] = new PointF(p.X, p.Y - height);

				// This branch reads the colour through a SolidBrush cast.
				DrawPath(pes, bts, (brush as SolidBrush).Color, 1, LineStyle.Solid, x, y, true, brush);
			}
		}

		private void FillRectangle(float x, float y, float width, float height, Color color)
		{
			FillRectangle(x, y, width, height, new SolidBrush(color));
		}

		private void DrawBorder(Border border, float x, float y, float width, float height)
		{
			// Yinv is the top edge turned into an upward page coordinate in report units; all the
			// border pieces below are placed relative to it.
			float Yinv = pageHeight * FastReport.Utils.Units.Millimeters - y;

			// draw a shadow
			if (border.Shadow)
			{
				//array creation.
				PointF p = new PointF(width + border.ShadowWidth, -height - border.ShadowWidth);
				PointF[] prs = new PointF[6];

				prs[0] = p;
				prs[1] = new PointF(p.X - width, p.Y);
				prs[2] = new PointF(p.X - width, p.Y + border.ShadowWidth);
				prs[3] = new PointF(p.X - border.ShadowWidth, p.Y + border.ShadowWidth);
				prs[4] = new PointF(p.X - border.ShadowWidth, p.Y + height);
				prs[5] = new PointF(p.X, p.Y + height);

				byte[] ars = new byte[6];
				DrawPath(prs, ars, border.ShadowColor, 1, LineStyle.Solid, x, Yinv, true, null);

				FillRectangle(x + width, Yinv - border.ShadowWidth, border.ShadowWidth, height, border.ShadowColor);
				FillRectangle(x + border.ShadowWidth, Yinv - height, width, border.ShadowWidth, border.ShadowColor);

			}

			// draw a border or diagonal lines
			if (border.Lines != BorderLines.None)
			{
				// for a simple border, draw it using RectangleF Path
				if ((border.Lines == BorderLines.All) &&
					border.LeftLine.Equals(border.RightLine) &&
					border.TopLine.Equals(border.BottomLine) &&
					border.LeftLine.Equals(border.TopLine)
				   )
				{
					// A zero width or transparent colour skips the frame, but a shadow drawn above
					// is kept.
					if (border.Width > 0 && border.Color != Color.Transparent)
					{
						// array creation.
						PointF[] prs = new PointF[4];

						prs[0] = new PointF(0, 0);
						prs[1] = new PointF(width, 0);
						prs[2] = new PointF(width, height);
						prs[3] = new PointF(0, height);

						byte[] ars = new byte[6];
						DrawPath(prs, ars, border.Color, 1, border.Style, x, Yinv - height, true, null);

						if (border.LeftLine.Style == LineStyle.Double)
						{
							// A double line adds a second rectangle 4 units smaller, offset by 2,
							// which leaves the gap between the two strokes.
							prs = new PointF[4];
							prs[0] = new PointF(0, 0);
							prs[1] = new PointF(width - 4, 0);
							prs[2] = new PointF(width - 4, height - 4);
							prs[3] = new PointF(0, height - 4);

							ars = new byte[6];
							DrawPath(prs, ars, border.Color, 1, border.Style, x + 2, Yinv - height + 2, true, null);
						}
					}

				}
				// not-simple border. Draw lines separateley
				else
				{
					float x1 = x;
					float y1 = y;
					float x2 = x + width;

					// All separate side lines start 0.1 report units higher than y, since
					// ExportLine measures downward from Top.
					y1 = y1 - 0.1f; // shift down vertical lines

					// Each side is tested by its bit in the BorderLines flags, so any mix of sides
					// works.
					if (((int)border.Lines & (int)BorderLines.Left) > 0)
					{
						LineObject l = new LineObject();
						l.Left = x1;
						l.Top = y1;
						l.Width = 0;
						l.Height = height;
						l.Border.Color = border.LeftLine.Color;
						l.Border.Width = border.LeftLine.Width;
						l.Border.Style = border.LeftLine.Style;
						ExportLine(l);

						if (border.LeftLine.Style == LineStyle.Double)
						{
							LineObject l2 = new LineObject();
							// For double lines the second stroke is 2 units from the first: right
							// for the left side, left for the right side, and downward for the top
							// and bottom sides.
							l2.Left = x1 + 2;
							l2.Top = y1;
							l2.Width = 0;
							l2.Height = height;
							l2.Border.Color = border.LeftLine.Color;
							l2.Border.Width = border.LeftLine.Width;
							l2.Border.Style = border.LeftLine.Style;
							ExportLine(l2);
						}
					}

					if (((int)border.Lines & (int)BorderLines.Right) > 0)
					{
						LineObject l = new LineObject();
						l.Left = x2;
						l.Top = y1;
						l.Width = 0;
						l.Height = height;
						l.Border.Color = border.RightLine.Color;
						l.Border.Width = border.RightLine.Width;
						l.Border.Style = border.RightLine.Style;
						ExportLine(l);

						if (border.RightLine.Style == LineStyle.Double)
						{
							LineObject l2 = new LineObject();
							l2.Left = x2 - 2;
							l2.Top = y1;
							l2.Width = 0;
							l2.Height = height;
							l2.Border.Color = border.RightLine.Color;
							l2.Border.Width = border.RightLine.Width;
							l2.Border.Style = border.RightLine.Style;
							ExportLine(l2);
						}
					}

					if (((int)border.Lines & (int)BorderLines.Top) > 0)
					{
						LineObject l = new LineObject();
						l.Left = x1;
						l.Top = y1;
						l.Width = width;
						l.Height = 0;
						l.Border.Color = border.TopLine.Color;
						l.Border.Width = border.TopLine.Width;
						l.Border.Style = border.TopLine.Style;
						ExportLine(l);

						if (border.TopLine.Style == LineStyle.Double)
						{
							LineObject l2 = new LineObject();
							l2.Left = x1;
							l2.Top = y1 + 2;
							l2.Width = width;
							l2.Height = 0;
							l2.Border.Color = border.TopLine.Color;
							l2.Border.Width = border.TopLine.Width;
							l2.Border.Style = border.TopLine.Style;
							ExportLine(l2);
						}
					}

					if (((int)border.Lines & (int)BorderLines.Bottom) > 0)
					{
						LineObject l = new LineObject();
						l.Left = x1;
						l.Top = y1 + height;
						l.Width = width;
						l.Height = 0;
						l.Border.Color = border.BottomLine.Color;
						l.Border.Width = border.BottomLine.Width;
						l.Border.Style = border.BottomLine.Style;
						ExportLine(l);

						if (border.BottomLine.Style == LineStyle.Double)
						{
							LineObject l2 = new LineObject();
							l2.Left = x1;
							l2.Top = y1 + height + 2;
							l2.Width = width;
							l2.Height = 0;
							l2.Border.Color = border.BottomLine.Color;
							l2.Border.Width = border.BottomLine.Width;
							l2.Border.Style = border.BottomLine.Style;
							ExportLine(l2);
						}
					}
				}
			}
		}

		private void DrawUnderlines(TextObject obj)
		{
			// Underlines are spaced by the line height, or by the font height when LineHeight is
			// 0. For example, top 0, bottom 50 and step 18 give lines at 18 and 36; 54 is not
			// below the bottom, so the loop stops.
			float step = obj.LineHeight == 0 ? obj.Font.GetHeight() : obj.LineHeight;
			float yy = obj.AbsTop + step;
			float bottom = obj.AbsBottom;
			float x1 = obj.AbsLeft;
			while (yy < bottom)
			{
				LineObject l = new LineObject();
				l.Left = x1;
				l.Top = yy;
				l.Width = obj.Width;
				l.Height = 0;
				// Each underline borrows the object's border, so it takes the border's colour,
				// width and style.
				l.Border = obj.Border;
				ExportLine(l);
				yy += step;
			}
		}



		private void CalculateArrowCap(CapSettings setCap, float penWidth, float goX, float goY, float x, float y, out float capX1, out float capY1, out float capX2, out float capY2)
		{
			// Cap length (height) and half-spread (width) scale with the pen width. For example, a
			// cap 3 long with pen width 2 reaches 6 back from the tip.
			float width = setCap.Width * penWidth;
			float height = setCap.Height * penWidth;

			// The cap base is where a circle of radius height around the tip (x, y) meets the line
			// through the tip and (goX, goY). With k as slope and m as intercept, this is the
			// quadratic a·X² + b·X + c = 0.
			if (Math.Abs(goX - x) > 0)
			{

				float k = (goY - y) / (goX - x);
				float a = (float)(Math.Pow(k, 2f) + 1f);
				float b = 2 * (k * ((goX * y - x * goY) / (goX - x) - y) - x);
				float c = (float)(Math.Pow(x, 2f) + Math.Pow(y, 2f) - Math.Pow(height, 2f) + Math.Pow((goX * y - x * goY) / (goX - x), 2f) - 2 * y * (goX * y - x * goY) / (goX - x));
				float d = (float)(Math.Pow(b, 2f) - 4 * a * c);
				float Xaim = (float)(((-b) + Math.Sqrt(d)) / (2 * a));

				// Of the two roots, the code keeps the one that is not beyond both endpoints, so
				// the base lies towards goX. For example, tip (0,0), other end (10,0), height 3
				// gives roots 3 and -3, and 3 is kept.
				if ((Xaim > x && Xaim > goX) || (Xaim < x && Xaim < goX))
					Xaim = (float)(((-b) - Math.Sqrt(d)) / (2 * a));

				float Yaim = (Xaim * k) + ((goX * y - x * goY) / (goX - x)); //h1

				if (goY != y)
				{
					// The two cap points sit width away from the base on each side, along the
					// direction perpendicular to the line, found from atan(k).
					capX1 = (float)(Xaim + width * Math.Sin(Math.Atan(k)));
					capY1 = (float)(Yaim - width * Math.Cos(Math.Atan(k)));
					capX2 = (float)(Xaim - width * Math.Sin(Math.Atan(k)));
					capY2 = (float)(Yaim + width * Math.Cos(Math.Atan(k)));
				}
				else
				{
					// For a horizontal line the cap points are placed straight above and below the
					// base.
					capX1 = Xaim;
					capY1 = Yaim - width;
					capX2 = Xaim;
					capY2 = Yaim + width;
				}
			}
			else
			{
				// For a vertical line the slope is undefined, so the base is moved along Y
				// instead, towards goY.
				float Xaim = x;
				float Yaim = y - height;
				if ((Yaim > y && Yaim > goY) || (Yaim < y && Yaim < goY)) Yaim = y + height;
				capX1 = Xaim - width;
				capY1 = Yaim;
				capX2 = Xaim + width;
				capY2 = Yaim;
			}
		}

		private void ExportLine(LineObject line)
		{
			float x1 = line.AbsLeft / FastReport.Utils.Units.Millimeters;
			// The start point is in millimetres with Y flipped, and the end point is reached by
			// going down by the line's height.
			float y1 = pageHeight - line.AbsTop / FastReport.Utils.Units.Millimeters;
			float x2 = x1 + line.Width / FastReport.Utils.Units.Millimeters;
			float y2 = y1 - line.Height / FastReport.Utils.Units.Millimeters;

			float currScalePenWidth = line.Border.Width / FastReport.Utils.Units.Millimeters;

			if (line.StartCap.Style == CapStyle.Arrow)
			{
				float cx1, cy1, cx2, cy2;
				// The start arrow has its tip at the start point and points its barbs back toward
				// the end point; each barb is a separate segment.
				CalculateArrowCap(line.StartCap, currScalePenWidth, x2, y2, x1, y1, out cx1, out cy1, out cx2, out cy2);
				document.DrawLine(x1, y1, cx1, cy1, line.Border.Color, currScalePenWidth, line.Border.Style);
				document.DrawLine(x1, y1, cx2, cy2, line.Border.Color, currScalePenWidth, line.Border.Style);
			}
			if (line.EndCap.Style == CapStyle.Arrow)
			{
				float cx1, cy1, cx2, cy2;
				CalculateArrowCap(line.EndCap, currScalePenWidth, x1, y1, x2, y2, out cx1, out cy1, out cx2, out cy2);
				document.DrawLine(x2, y2, cx1, cy1, line.Border.Color, currScalePenWidth, line.Border.Style);
				document.DrawLine(x2, y2, cx2, cy2, line.Border.Color, currScalePenWidth, line.Border.Style);
			}
			// The main segment is drawn last, after any caps.
			document.DrawLine(x1, y1, x2, y2, line.Border.Color, currScalePenWidth, line.Border.Style);
		}

		private void ExportPolyLine(PolyLineObject poly)
		{
			Brush brush = null;
			// Only polygons get a fill brush; plain polylines are drawn as open outlines with a
			// null brush.
			bool filled = (poly is PolygonObject) ? true : false;
			if (filled)
				brush = poly.Fill.CreateBrush(new RectangleF(0, 0, poly.Width, poly.Height));

			// Points are stored relative to the object's centre, so the offset is the centre's
			// absolute position with Y taken from the page height in report units.
			DrawPath(poly.PointsArray.InvertY(), poly.PointTypesArray,
				poly.Border.Color, poly.Border.Width, poly.Border.Style, poly.AbsLeft + poly.CenterX,
				pageHeight * FastReport.Utils.Units.Millimeters - (poly.AbsTop + poly.CenterY), filled, brush);
		}

		private void DrawPath(PointF[] points, byte[] types, Color color, float width,
			LineStyle style, float x, float y, bool closeFigure, Brush brush, PolygonType Cleared)
		{
			// The offset and every point are converted to millimetres here. The points array is
			// changed in place, so callers must not reuse it afterwards.
			float offsetX = x / Units.Millimeters;
			float offsetY = y / Units.Millimeters;

			for (int p = 0; p < points.Length; p++)
			{
				points[p].X = points[p].X / Units.Millimeters;
				points[p].Y = points[p].Y / Units.Millimeters;
			}
			// In Border mode every fill is dropped and only outlines reach the document.
			if (FillMode == HpglFillMode.Border)
				brush = null;
			document.DrawPath(offsetX, offsetY, points, types, color, width / Units.Millimeters, style, closeFigure, brush, Cleared);
		}

		private void DrawPath(PointF[] points, byte[] types, Color color, float width,
			LineStyle style, float x, float y, bool closeFigure, Brush brush)
		{
			DrawPath(points, types, color, width, style, x, y, closeFigure, brush, PolygonType.Cleared);
		}

		public static PointF[] RotateVector(PointF[] vector, double angle, PointF center)
		{
			var result = new PointF[vector.Length];
			for (int i = 0; i < vector.Length; i++)
			{
				// This rotates each point around center by angle radians, writing into a new
				// array. For example, point (1,0) around (0,0) by π/2 becomes (0,1).
				result[i].X = (float) (center.X + (vector[i].X - center.X) * Math.Cos(angle) + (center.Y - vector[i].Y) * Math.Sin(angle));
				result[i].Y = (float) (center.Y + (vector[i].X - center.X) * Math.Sin(angle) + (vector[i].Y - center.Y) * Math.Cos(angle));
			}

			return result;
		}

        private void DrawPath(GraphicsPath p, Color color, float width, LineStyle style, float X,
            float Y, bool FillPath, bool InvertY, float rotateint, PointF rotateFCenter)
        {
            // GraphicsPath objects don't contain coordinates for new figures. We need to split pathpoints somehow
            // to draw them separatley
            List<PointF> a1 = new List<PointF>();
            List<byte> a2 = new List<byte>();
            byte[] types = p.PathTypes;
            PointF[] points = p.PathPoints;
            // A zero angle leaves the points unrotated.
            if (rotateint != 0)
                points = RotateVector(points, rotateint, rotateFCenter);
            if (InvertY)
                points = points.InvertY();
			PolygonType cleared = PolygonType.Cleared;
            for (int i = 0; i < types.Length; i++)
            {
                byte type = types[i];
                PointF point = points[i];
                // Each figure is marked PolygonType.Same when the point before the current one has
                // type 163, and Cleared otherwise. At a figure start, that earlier point is the
                // last point of the figure being flushed.
                cleared = (i > 0 && types[i - 1] == 163) ? PolygonType.Same : PolygonType.Cleared;
				// A type-0 point starts a new figure, so the points collected so far are drawn
				// first and the buffers are reset.
				if (type == 0 && a1.Count > 0)
                { // 0 type means separate figures - we need to draw the last one and create the new array
                    DrawPath(a1.ToArray(), a2.ToArray(), color, width, style, X, Y, FillPath, null, cleared);
                    a1.Clear();
                    a2.Clear();
                }
                a1.Add(point);
                a2.Add(type);

                // The last figure has no type-0 point after it, so it is drawn when the final
                // point is reached.
                if (i == types.Length - 1)
                {
                    DrawPath(a1.ToArray(), a2.ToArray(), color, width, style, X, Y, FillPath, null, cleared);
                }

            }

        }

        private void ExportPolygon(PolygonObject poly)
		{
			ExportPolyLine(poly);
		}

		private void ExportShape(ShapeObject obj)
		{
			float width = obj.Width;
			float height = obj.Height;
			float yy = obj.AbsTop;
			float xx = obj.AbsLeft;
			// The border width is used as the pen width for every shape.
			float offs = obj.Border.Width;
			Brush brush = obj.Fill.CreateBrush(new RectangleF(0, 0, obj.Width, obj.Height));

			switch (obj.Shape)
			{
				case ShapeKind.Rectangle:
					{
						// array creation.
						PointF[] points = new PointF[4];

						points[0] = new PointF(0, 0);
						points[1] = new PointF(width, 0);
						points[2] = new PointF(width, height);
						points[3] = new PointF(0, height);

						byte[] pointTypes = new byte[4];

						// Rectangle, triangle and diamond corners are given from the shape's
						// bottom-left in report units; the Y offset is the page height minus the
						// top and the height.
						DrawPath(points, pointTypes, obj.Border.Color, offs,
							obj.Border.Style, xx, pageHeight * FastReport.Utils.Units.Millimeters - yy - height, true, brush);
						break;
					}

				case ShapeKind.Triangle:
					{
						// array creation.
						PointF[] points = new PointF[3];

						points[0] = new PointF(width / 2, 0);
						points[1] = new PointF(width, height);
						points[2] = new PointF(0, height);

						byte[] pointTypes = new byte[3];

						DrawPath(points, pointTypes, obj.Border.Color, offs,
							obj.Border.Style, xx, pageHeight * FastReport.Utils.Units.Millimeters - yy - height, true, brush);
						break;
					}

				case ShapeKind.Diamond:
					{
						// array creation.
						PointF[] points = new PointF[4];

						points[0] = new PointF(width / 2, 0);
						points[1] = new PointF(width, height / 2);
						points[2] = new PointF(width / 2, height);
						points[3] = new PointF(0, height / 2);

						byte[] pointTypes = new byte[4];

						DrawPath(points, pointTypes, obj.Border.Color, offs,
							obj.Border.Style, xx, pageHeight * FastReport.Utils.Units.Millimeters - yy - height, true, brush);
						break;
					}
				case ShapeKind.Ellipse:
					{
						// Ellipses go straight to the document in millimetres, with only the
						// border colour, width and style; the brush made above is not passed.
						document.DrawEllipse(xx / FastReport.Utils.Units.Millimeters, pageHeight - yy / FastReport.Utils.Units.Millimeters,
							width / FastReport.Utils.Units.Millimeters, height / FastReport.Utils.Units.Millimeters, obj.Border.Color,
							offs / FastReport.Utils.Units.Millimeters, obj.Border.Style);
						break;
					}
			}
		}

		/// <inheritdoc/>
		public override bool ShowDialog()
		{
			using (FastReport.Forms.HpglExportForm form = new FastReport.Forms.HpglExportForm())
			{
				// The dialog edits this export's settings and returns its result.
				return form.ShowDialog(this);
			}
		}
	}
}
