/*
 * Builds the XPS FixedPage markup for one report page in an in-memory stream and stores it in the
 * export's zip archive. BeginPage must run first: it creates the stream, writes the opening
 * FixedPage element and draws any watermark meant to sit below the content. ExportBandContent is
 * then called per band and sends each object to a writer that emits Path or Glyphs markup. EndPage
 * draws on-top watermarks, closes the element, rewinds the stream and adds it to the archive. The
 * writers share the page offsets pageX/pageY, the stream, the export object and the resource
 * counter id, and all numbers are written with invariant formatting.
 */
using System;
using System.IO;
using System.Globalization;
using System.Drawing;
using System.Text;
using FastReport.Utils;
using System.Drawing.Drawing2D;
using FastReport.Table;
using FastReport.MSChart;
using System.Windows.Forms;
using System.Drawing.Printing;
using FastReport.Barcode;
using FastReport.Export.OoXML;
using FastReport.Code;
using System.Linq;
using FastReport;
using FastReport.Export;
using FontEmbedding;
using App.Export.XpsPictures;

namespace XpsExport
{
    /// <summary>
    /// Holds one page's export state between BeginPage and EndPage; the part's file name is built
    /// from the page number given to the constructor.
    /// </summary>
    class XpsPageExporter : OoXmlPackage.PackagePart
    {

        #region InternalVariables

        /// <summary>
        /// Invariant number format, set in the constructor, so every coordinate is written with a
        /// '.' decimal separator whatever the current culture is.
        /// </summary>
        NumberFormatInfo nfi;
        /// <summary>
        /// Used by FileName; for pageNo 3 the part path is "/Documents/1/Pages/3.fpage".
        /// </summary>
        int pageNo = 0;
        /// <summary>
        /// Resource counter passed to IsResourceAdded; it is advanced each time that call reports a
        /// picture or font as added.
        /// </summary>
        int id;
        XPSExport xPSExport;
        /// <summary>
        /// Page margins scaled by 3.776, set in BeginPage and added to each object's absolute
        /// position; the watermarks use the negated values so that their bounds begin at the page
        /// corner.
        /// </summary>
        float pageX = 0;
        float pageY = 0;
        /// <summary>
        /// Created in BeginPage and written by ExportBandContent and EndPage, so calling either of
        /// those before BeginPage finds it null.
        /// </summary>
        MemoryStream documentStream;

        #endregion

        #region PublicProperties

        /// <summary>
        /// Returns null, as does RelationType below.
        /// </summary>
        public override string ContentType()
        {
            return null;
        }

        public override string RelationType()
        {
            return null;
        }

        /// <summary>
        /// Override property
        /// </summary>
        public override string FileName => "/Documents/1/Pages/" + pageNo.ToString() + ".fpage";

        #endregion

        #region privateMethods

        /// <summary>
        /// Writes alpha, red, green and blue as two lowercase hex digits each, quoted; an opaque
        /// red gives "#ffff0000".
        /// </summary>
        private string ConvertColor(Color c)
        {
            return Quoted("#" + c.A.ToString("x2") + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2"));
        }

        /// <summary>
        /// Same as ConvertColor but drops alpha; opaque red gives "#ff0000". Used for gradient
        /// stops and the checkbox fill brush.
        /// </summary>
        private string ConvertColorRGB(Color c)
        {
            return Quoted("#" + c.R.ToString("x2") + c.G.ToString("x2") + c.B.ToString("x2"));
        }

        /// <summary>
        /// Escapes &amp;, &lt;, &gt; and the double quote for use in an XML attribute by copying
        /// the text between matches; "a&lt;b" becomes "a&amp;lt;b".
        /// </summary>
        private string StringForXML(string s)
        {
            StringBuilder sb = new StringBuilder();
            int startIndex = 0;
            while (true)
            {
                // Finds the next special character at or after startIndex; -1 ends the loop and
                // the remaining tail is copied below.
                int startIndexReplace = s.IndexOfAny("&<>\"".ToCharArray(), startIndex);
                if (startIndexReplace == -1)
                    break;

                sb.Append(s.Substring(startIndex, startIndexReplace - startIndex));

                switch (s[startIndexReplace])
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '\"': sb.Append("&quot;"); break;
                }
                // Moves past the replaced character so the next search starts after it.
                startIndex = ++startIndexReplace;
                
            }
            // Appends whatever follows the last match; with no special characters at all this
            // copies the whole string.
            sb.Append(s.Substring(startIndex));
            return sb.ToString();
        }

        /// <summary>
        /// True for an empty string or one made only of whitespace, so such words produce no Glyphs
        /// element.
        /// </summary>
        private bool IsEmptyOrOnlySpaces(string text, EmbeddedFont font)
        {
            bool result = true;
            foreach (char ch in text)
            {
                if (result && !char.IsWhiteSpace(ch))
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// Writes one word or HTML run as a Glyphs element at origin x,y, then adds underline and
        /// strikeout paths of the given width when the font style asks for them.
        /// </summary>
        private void WriteTextInPage(Stream stream, TextObject obj, EmbeddedFont font, Color c,
            float x, float y, float width, string text)
        {
            string renderTransform = "";
            string unicode = "";
            string humanReadable = "";
            string direction = "";

            // Whitespace-only text returns before any output, so it also gets no underline or
            // strikeout.
            if (IsEmptyOrOnlySpaces(text, font))
                return;

            string glyphIndexes = font.SubsetText(text, obj.RightToLeft);

            // A transform is built only for rotated text or a font width ratio other than 1. The
            // matrix is cos·ratio, sin, −sin, cos, then the offset; cos and sin are rounded to
            // five places so 90° gives exactly 0,1,-1,0 instead of a tiny cosine.
            if (obj.Angle != 0 || obj.FontWidthRatio != 1f)
            {
                float angle = (float)(obj.Angle * Math.PI / 180);
                float cos = (float)Math.Round(Math.Cos(angle), 5);
                float sin = (float)Math.Round(Math.Sin(angle), 5);
                float centerX = 0;
                float centerY = 0;
                // The offset is the object's centre on the page only when the width ratio is 1;
                // with any other ratio the offset stays 0,0.
                if (obj.FontWidthRatio == 1f)
                {
                    centerX = obj.AbsLeft + pageX + obj.Width / 2f;
                    centerY = obj.AbsTop + pageY + obj.Height / 2f;
                }
                renderTransform = " RenderTransform=" + Quoted((cos * obj.FontWidthRatio).ToString(nfi) + "," +
                    sin.ToString(nfi) + "," + (-sin).ToString(nfi) + "," + cos.ToString(nfi) + "," +
                    centerX.ToString(nfi) + "," + centerY.ToString(nfi));
            }

            // Default text payload, encoded by the embedded font.
            unicode = " UnicodeString=\"" + font.EncodeCharCodes(text) + "\"";

            // In human-readable mode the plain text is written escaped with xml:space preserved,
            // and the encoded form is cleared so the element carries a single UnicodeString
            // attribute.
            if (xPSExport.humanReadable)
            {
                humanReadable = " xml:space=\"preserve\" UnicodeString=" + Quoted(StringForXML(text));
                unicode = "";
            }

            // OriginY is the baseline, placed at y plus the font size times 1.32805; for a font
            // size of 10 that is y + 13.2805. Text fills other than solid or linear gradient write
            // no Glyphs element, though underline and strikeout below still apply.
            if (obj.TextFill is SolidFill)
            {
                ExportUtils.WriteLine(stream, "\t<Glyphs Fill=" + ConvertColor(c) + direction +
                    " FontUri=" + Quoted(font.FileName) +
                    " FontRenderingEmSize=" + QuotedFloat(font.fontSize * 1.32805f) +
                    " BidiLevel=" + Quoted("0") +
                    " OriginX=" + QuotedFloat(x) +
                    " OriginY=" + QuotedFloat(y + font.fontSize * 1.32805f) +
                    unicode + humanReadable + renderTransform + "/>");
            }
            else if (obj.TextFill is LinearGradientFill)
            {
                // The glyphs get an almost transparent fill and an opacity mask whose vertical
                // gradient runs from y down to the baseline, with EndColor at offset 0 and
                // StartColor at offset 1.
                LinearGradientFill gradient = obj.TextFill as LinearGradientFill;
                float startY = y + font.fontSize * 1.32805f;
                // Used as the x of both gradient points, which makes the gradient vertical.
                float abOpacity = 0;
                ExportUtils.WriteLine(stream, "\t<Glyphs Fill=\"#00000001\"" + direction +
                    " FontUri=" + Quoted(font.FileName) +
                    " FontRenderingEmSize=" + QuotedFloat(font.fontSize * 1.32805f) +
                    " BidiLevel=" + Quoted("0") +
                    " OriginX=" + QuotedFloat(x) +
                    " OriginY=" + QuotedFloat(y + font.fontSize * 1.32805f) +
                    unicode + humanReadable + renderTransform + ">");
                ExportUtils.Write(stream, "<Glyphs.OpacityMask>" +
                    "<LinearGradientBrush StartPoint=" + Quoted(abOpacity.ToString(nfi) + "," + y.ToString(nfi)) +
                    " EndPoint=" + Quoted(abOpacity.ToString(nfi) + "," + startY.ToString(nfi)) +
                    " MappingMode=\"Absolute\">" +
                    "<GradientStop Offset=\"0\" Color=" + ConvertColorRGB(gradient.EndColor) + "/>" +
                    "<GradientStop Offset=\"1\" Color=" + ConvertColorRGB(gradient.StartColor) + "/>" +
                    "</LinearGradientBrush>" +
                    "</Glyphs.OpacityMask>");
                ExportUtils.WriteLine(stream, "</Glyphs>");
            }
                
            // The underline sits two size units below the baseline, with thickness size/16; a
            // 16-point font gives thickness 1 at y + 18 × 1.32805. It shares the text's transform
            // so it rotates with the glyphs.
            if ((font.fontStyle & FontStyle.Underline) == FontStyle.Underline)
            {
                float underlineY = y + (font.fontSize + 2f) * 1.32805f;
                ExportUtils.Write(stream, "<Path Data=" + Quoted("M" + x.ToString(nfi) + "," + underlineY.ToString(nfi) +
                    " L" + (x + width).ToString(nfi) + "," + underlineY.ToString(nfi)) +
                    " Stroke=" + ConvertColor(c) + " StrokeThickness=" + Quoted((font.fontSize / 16f).ToString(nfi)) + renderTransform + "/>");
            }
                
            // The strikeout is placed at half the font height scaled by 1.32805 below y, with half
            // the underline's thickness (size/32).
            if ((font.fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
            {
                float lineY = y + font.fontHeight / 2f * 1.32805f;
                ExportUtils.Write(stream, "<Path Data=" + Quoted("M" + x.ToString(nfi) + "," + lineY.ToString(nfi) +
                    " L" + (x + width).ToString(nfi) + "," + lineY.ToString(nfi)) +
                    " Stroke=" + ConvertColor(c) + " StrokeThickness=" + Quoted((font.fontSize / 32f).ToString(nfi)) + renderTransform + "/>");
            }
        }

        /// <summary>
        /// Paints the object's background rectangle in page coordinates. Solid fills are one
        /// rectangle; glass fills are a top half at opacity 1 − Blend and a bottom half in full
        /// colour; linear gradients are a rectangle with a vertical brush from top to bottom. Other
        /// fill types write nothing.
        /// </summary>
        private void DrawFigureWithBorder(Stream stream, ReportComponentBase objectToWrite)
        {
            float left = pageX + objectToWrite.AbsLeft;
            float right = pageX + objectToWrite.AbsRight;
            float top = pageY + objectToWrite.AbsTop;
            float bottom = pageY + objectToWrite.AbsBottom;
            if (objectToWrite.Fill is SolidFill)
            {
                // A fully transparent solid fill writes nothing.
                if (objectToWrite.FillColor.A == 0)
                    return;

                ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                    " H" + right.ToString(nfi) +
                    " V" + bottom.ToString(nfi) +
                    " H" + left.ToString(nfi) + " Z\" Fill=" + ConvertColor(objectToWrite.FillColor) + "/>");
            }
            else if (objectToWrite.Fill is GlassFill)
            {
                GlassFill gf = objectToWrite.Fill as GlassFill;
                ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                    " H" + right.ToString(nfi) +
                    " V" + (bottom - objectToWrite.Height / 2f).ToString(nfi) +
                    " H" + left.ToString(nfi) + " Z\"" +
                    " Opacity=" + Quoted((1f - gf.Blend).ToString(nfi)) +
                    " Fill=" + ConvertColor(gf.Color) + "/>");
                ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + (top + objectToWrite.Height / 2f).ToString(nfi) +
                    " H" + right.ToString(nfi) +
                    " V" + bottom.ToString(nfi) +
                    " H" + left.ToString(nfi) + " Z\" Fill=" +
                    ConvertColor(gf.Color) + "/>");
            }
            else if (objectToWrite.Fill is LinearGradientFill)
            {
                LinearGradientFill gf = objectToWrite.Fill as LinearGradientFill;
                float abOpacity = 0;
                ExportUtils.Write(stream, "<Path>");
                ExportUtils.Write(stream, "<Path.Fill>" +
                    "<LinearGradientBrush StartPoint=" + Quoted(abOpacity.ToString(nfi) + "," + top.ToString(nfi)) +
                    " EndPoint=" + Quoted(abOpacity.ToString(nfi) + "," + bottom.ToString(nfi)) +
                    " MappingMode=\"Absolute\">" +
                    "<GradientStop Offset=\"0\" Color=" + ConvertColorRGB(gf.EndColor) + "/>" +
                    "<GradientStop Offset=\"1\" Color=" + ConvertColorRGB(gf.StartColor) + "/>" +
                    "</LinearGradientBrush>" +
                    "</Path.Fill>");
                ExportUtils.Write(stream, "<Path.Data>" +
                    "<PathGeometry>" +
                    "<PathFigure IsClosed=\"True\" StartPoint=" + Quoted(left.ToString(nfi) + "," + top.ToString(nfi)) + ">" +
                    "<PolyLineSegment Points=" + Quoted(right.ToString(nfi) + "," + top.ToString(nfi) + " " +
                        right.ToString(nfi) + "," + bottom.ToString(nfi) + " " +
                        left.ToString(nfi) + "," + bottom.ToString(nfi)) + "/>" +
                    "</PathFigure>" +
                    "</PathGeometry>" +
                    "</Path.Data>");
                ExportUtils.Write(stream, "</Path>");
            }
        }

        /// <summary>
        /// Turns a line style into a StrokeDashArray attribute, or an empty string for solid lines;
        /// Dash gives ` StrokeDashArray="4,1"`.
        /// </summary>
        private string LineStyleToStr(LineStyle lineStyle)
        {
            string str = " StrokeDashArray=";
            switch (lineStyle)
            {
                case LineStyle.Solid:
                    return "";

                case LineStyle.Dot:
                    str += Quoted("1,1");
                    break;

                case LineStyle.Dash:
                    str += Quoted("4,1");
                    break;

                case LineStyle.DashDot:
                    str += Quoted("4,1,1,1");
                    break;

                case LineStyle.DashDotDot:
                    str += Quoted("4,1,1,1,1,1");
                    break;
            }
            return str;
        }

        /// <summary>
        /// Draws the border as rectangle or line paths in page coordinates.
        /// </summary>
        private void DrawBorder(Stream stream, ReportComponentBase objectToWrite)
        {
            // draw a border
            Border b = objectToWrite.Border;
            if (b.Lines != BorderLines.None)
            {
                float left = pageX + objectToWrite.AbsLeft;
                float right = pageX + objectToWrite.AbsRight;
                float top = pageY + objectToWrite.AbsTop;
                float bottom = pageY + objectToWrite.AbsBottom;

                // When all four sides are on and share colour, dash style and width, one closed
                // rectangle is written using the border's overall colour, style and width.
                if (b.Lines == BorderLines.All && b.BottomLine.Color == b.LeftLine.Color && b.BottomLine.Color == b.TopLine.Color && b.BottomLine.Color == b.RightLine.Color &&
                    b.BottomLine.GetDashStyle() == b.LeftLine.GetDashStyle() && b.BottomLine.GetDashStyle() == b.TopLine.GetDashStyle() && b.BottomLine.GetDashStyle() == b.RightLine.GetDashStyle() &&
                    b.BottomLine.Width == b.LeftLine.Width && b.BottomLine.Width == b.TopLine.Width && b.BottomLine.Width == b.RightLine.Width)
                {
                    ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                        " H" + right.ToString(nfi) +
                        " V" + bottom.ToString(nfi) +
                        " H" + left.ToString(nfi) + " Z\" Stroke=" + ConvertColor(objectToWrite.Border.Color) + LineStyleToStr(objectToWrite.Border.Style) + " StrokeThickness=" + QuotedFloat(objectToWrite.Border.Width) + "/>");

                    // Returning here keeps the per-side paths below from drawing the same edges a
                    // second time.
                    return;
                }

                // Otherwise each enabled side is written as its own path with that side's colour,
                // style and width, in the order left, bottom, right, top.
                if ((b.Lines & BorderLines.Left) == BorderLines.Left)
                    ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                        " V" + bottom.ToString(nfi) + "\" Stroke=" + ConvertColor(b.LeftLine.Color) +
                        LineStyleToStr(b.LeftLine.Style) + " StrokeThickness=" + QuotedFloat(b.LeftLine.Width) + "/>");
                if ((b.Lines & BorderLines.Bottom) == BorderLines.Bottom)
                    ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + bottom.ToString(nfi) +
                        " H" + right.ToString(nfi) + "\" Stroke=" + ConvertColor(b.BottomLine.Color) +
                        LineStyleToStr(b.BottomLine.Style) + " StrokeThickness=" + QuotedFloat(b.BottomLine.Width) + "/>");
                if ((b.Lines & BorderLines.Right) == BorderLines.Right)
                    ExportUtils.Write(stream, "<Path Data=\"M" + right.ToString(nfi) + "," + top.ToString(nfi) +
                        " V" + bottom.ToString(nfi) + "\" Stroke=" + ConvertColor(b.RightLine.Color) +
                        LineStyleToStr(b.RightLine.Style) + " StrokeThickness=" + QuotedFloat(b.RightLine.Width) + "/>");

                if ((b.Lines & BorderLines.Top) == BorderLines.Top)
                    ExportUtils.Write(stream, "<Path Data=\"M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                        " H" + right.ToString(nfi) + "\" Stroke=" + ConvertColor(b.TopLine.Color) +
                        LineStyleToStr(b.TopLine.Style) + " StrokeThickness=" + QuotedFloat(b.TopLine.Width) + "/>");
            }
        }

        /// <summary>
        /// Writes the shadow as one six-point polygon along the right and bottom edges, offset by
        /// the shadow width. For AbsRight 200, AbsTop 50, width 100, height 20 and shadow 4, the
        /// points are (200,54) (204,54) (204,74) (104,74) (104,70) (200,70).
        /// </summary>
        private void DrawShadow(Stream stream, ReportComponentBase objectToWrite)
        {
            if (objectToWrite.Border.Shadow)
            {
                float shadowWidth = objectToWrite.Border.ShadowWidth;
                float x = pageX + objectToWrite.AbsRight;
                float y = pageY + objectToWrite.AbsTop;
                ExportUtils.Write(stream, "<Path Data=\"M" + x.ToString(nfi) + "," + (y + shadowWidth).ToString(nfi) +
                    " H" + (x + shadowWidth).ToString(nfi) +
                    " V" + (y + shadowWidth + objectToWrite.Height).ToString(nfi) +
                    " H" + (x + shadowWidth - objectToWrite.Width).ToString(nfi) +
                    " V" + (y + objectToWrite.Height).ToString(nfi) +
                    " H" + x.ToString(nfi) + " Z\" Fill=" + ConvertColor(objectToWrite.Border.ShadowColor) + "/>");
            }
        }

        #endregion

        #region InternalMethods

        /// <summary>
        /// Must be called before ExportBandContent and EndPage, because it sets the export
        /// reference, the page offsets and a new stream.
        /// </summary>
        internal void BeginPage(XPSExport export, ReportPage page)
        {
            xPSExport = export;

            pageX = page.LeftMargin * 3.776f;
            pageY = page.TopMargin * 3.776f;

            documentStream = new MemoryStream();
            // The page size uses the same 3.776 scale as the margins, which keeps content
            // coordinates and the page box in one unit.
            ExportUtils.WriteLine(documentStream, "<FixedPage Width=" + QuotedFloat(ExportUtils.GetPageWidth(page) * 3.776f)
                + " Height=" + QuotedFloat(ExportUtils.GetPageHeight(page) * 3.776f) + " xmlns=\"http://schemas.microsoft.com/xps/2005/06\" xml:lang=\"und\">");

            // Watermarks not flagged as on top are written first so the page content paints over
            // them.
            if (page.Watermark.Enabled && !page.Watermark.ShowImageOnTop)
                CreateImageWatermark(documentStream, page);
            if (page.Watermark.Enabled && !page.Watermark.ShowTextOnTop)
                CreateTextWatermark(documentStream, page);
        }

        /// <summary>
        /// Writes the band, then each object yielded by ForEachAllConvectedObjects. obj must be a
        /// BandBase because it is cast and its Fill read without a null check.
        /// </summary>
        internal void ExportBandContent(XPSExport export, Base obj)
        {
            // A band with a texture fill is drawn as a rendered picture, not as path shapes.
            if (!((obj as BandBase).Fill is TextureFill))
                WriteBand(documentStream, obj as BandBase);
            else
                WritePicture(documentStream, rId, obj as ReportComponentBase, "DrawingGroup");

            foreach (object inst in obj.ForEachAllConvectedObjects(export))
            {
                ReportComponentBase comp = inst as ReportComponentBase;
                // A cellular text object is swapped for the table it produces and goes through
                // WriteTable.
                if (comp is CellularTextObject)
                    comp = (comp as CellularTextObject).GetTable();
                // Cells are skipped here because WriteTable writes them with positions computed
                // inside their table.
                if (comp as FastReport.Table.TableCell != null)
                    continue;

                // The first matching branch wins. A text object with outline enabled, or a shape
                // with texture fill, matches none of the earlier branches and ends in the last one
                // as a rendered picture.
                if (comp as TableBase != null)
                    WriteTable(documentStream, comp as TableBase);
                else if (comp as TextObject != null && !(comp as TextObject).TextOutline.Enabled)
                    WriteText(documentStream, comp as TextObject);
                else if (comp as BandBase != null && !(comp.Fill is TextureFill))
                    WriteBand(documentStream, comp as BandBase);
                else if (comp as LineObject != null)
                    WriteLine(documentStream, comp as LineObject);
                else if (comp as ShapeObject != null && !(comp.Fill is TextureFill))
                    WriteShape(documentStream, comp as ShapeObject);
                else if (comp as PictureObject != null)
                    WritePicture(documentStream, rId, comp as PictureObject, "DrawingGroup");
                else if (comp as BarcodeObject != null)
                    WritePicture(documentStream, rId, comp, "ObjectsMetafile");
                else if (comp as ZipCodeObject != null)
                    WritePicture(documentStream, rId, comp, "DrawingGroup");
                else if (comp as MSChartObject != null)
                    WritePicture(documentStream, rId, comp, "DataMetafile");
                else if (comp as RichObject != null)
                    WritePicture(documentStream, rId, comp, "DrawingGroup");
                else if (comp as CheckBoxObject != null)
                    WriteCheckBox(documentStream, comp as CheckBoxObject);
                else if (comp != null)
                    WritePicture(documentStream, rId, comp, "DrawingGroup");
            }
            
        }

        /// <summary>
        /// Writes on-top watermarks, closes FixedPage and hands the finished stream to the archive.
        /// </summary>
        internal void EndPage(XPSExport export, ReportPage page)
        {
            if (page.Watermark.Enabled && page.Watermark.ShowImageOnTop)
                CreateImageWatermark(documentStream, page);
            if (page.Watermark.Enabled && page.Watermark.ShowTextOnTop)
                CreateTextWatermark(documentStream, page);

            ExportUtils.WriteLine(documentStream, "</FixedPage>");

            // Rewinding is needed so the archive reads the page from its start and not from the
            // end of what was written.
            documentStream.Position = 0;
            export.GetZipArchive().AddStream(ExportUtils.NormalizeZipPath(FileName), documentStream);
            CreateRelationForPage(xPSExport);
        }

        /// <summary>
        /// Draws the box background and border, then the symbol as one stroked path inside an inset
        /// rectangle.
        /// </summary>
        private void WriteCheckBox(Stream stream, CheckBoxObject obj)
        {
            // A hidden unchecked box writes nothing, not even its background or border.
            if (obj.HideIfUnchecked && !obj.Checked)
                return;

            var rect = new System.Drawing.RectangleF(pageX + obj.AbsLeft, pageY + obj.AbsTop, obj.Width, obj.Height);

            DrawFigureWithBorder(stream, obj);
            DrawBorder(stream, obj);

            // Returns after the box is drawn, before any Path element is opened.
            if (!obj.Checked && obj.UncheckedSymbol == UncheckedSymbol.None)
                return;

            ExportUtils.Write(stream, "<Path Data=\"");


            // The inset scales with width relative to a 5 mm box; a box exactly 5 mm wide has
            // factor 1 and shrinks by 4 units on every side.
            float factor = obj.Width / (Units.Millimeters * 5);
            rect.Inflate(-4 * factor, -4 * factor);

            if (obj.Checked)
            {
                // Symbols are laid out in tenths of the inset rectangle: Check runs from the left
                // at half height, to 40% across near the bottom, to the right near the top.
                switch (obj.CheckedSymbol)
                {
                    case CheckedSymbol.Check:
                        ExportUtils.Write(stream, "M" + rect.Left.ToString(nfi) + "," + (rect.Top + rect.Height / 10 * 5).ToString(nfi) +
                                                " L" + (rect.Left + rect.Width / 10 * 4).ToString(nfi) + "," + (rect.Bottom - rect.Height / 10).ToString(nfi) + " " +
                                                rect.Right.ToString(nfi) + "," + (rect.Top + rect.Height / 10).ToString(nfi));
                        break;
                    case CheckedSymbol.Cross:
                        ExportUtils.Write(stream, "M" + rect.Left.ToString(nfi) + "," + rect.Top.ToString(nfi) +
                                                " L" + rect.Right.ToString(nfi) + "," + rect.Bottom.ToString(nfi) +
                                                " M" + rect.Left.ToString(nfi) + "," + rect.Bottom.ToString(nfi) +
                                                " L" + rect.Right.ToString(nfi) + "," + rect.Top.ToString(nfi));
                        break;
                    case CheckedSymbol.Plus:
                        ExportUtils.Write(stream, "M" + rect.Left.ToString(nfi) + "," + (rect.Top + rect.Height / 2).ToString(nfi) +
                                                " L" + (rect.Right).ToString(nfi) + "," + (rect.Top + rect.Height / 2).ToString(nfi) +
                                                " M" + (rect.Left + rect.Width / 2).ToString(nfi) + "," + (rect.Top).ToString(nfi) +
                                                " L" + (rect.Left + rect.Width / 2).ToString(nfi) + "," + (rect.Bottom).ToString(nfi));
                        break;
                    // A closed rectangle; the element is given a fill brush after the attributes
                    // are written.
                    case CheckedSymbol.Fill:
                        ExportUtils.Write(stream, "M" + rect.Left.ToString(nfi) + "," + rect.Top.ToString(nfi) +
                                                " L" + rect.Right.ToString(nfi) + "," + rect.Top.ToString(nfi) + " " +
                                                rect.Right.ToString(nfi) + "," + rect.Bottom.ToString(nfi) + " " +
                                                rect.Left.ToString(nfi) + "," + rect.Bottom.ToString(nfi) + " Z");
                        break;
                }
            }
            else
            {
                switch (obj.UncheckedSymbol)
                {
                    case UncheckedSymbol.Cross:
                        ExportUtils.Write(stream, "M" + rect.Left.ToString(nfi) + "," + rect.Top.ToString(nfi) +
                                                " L" + rect.Right.ToString(nfi) + "," + rect.Bottom.ToString(nfi) +
                                                " M" + rect.Left.ToString(nfi) + "," + rect.Bottom.ToString(nfi) +
                                                " L" + rect.Right.ToString(nfi) + "," + rect.Top.ToString(nfi));
                        break;
                    case UncheckedSymbol.Minus:
                        ExportUtils.Write(stream, "M" + rect.Left.ToString(nfi) + "," + (rect.Top + rect.Height / 2).ToString(nfi) +
                                                " L" + rect.Right.ToString(nfi) + "," + (rect.Top + rect.Height / 2).ToString(nfi));
                        break;
                }
            }

            // Stroke thickness is 1.5 times the border width. The element ends with ">" and is
            // closed separately so the Fill child can be placed inside it.
            ExportUtils.WriteLine(stream, "\" Stroke=" + ConvertColor(obj.CheckColor) +
                                    " StrokeThickness=" + QuotedFloat(obj.Border.Width * 1.5f) + ">");

            if (obj.Checked && obj.CheckedSymbol == CheckedSymbol.Fill)
            {
                ExportUtils.WriteLine(stream, "<Path.Fill><SolidColorBrush Color=" + ConvertColorRGB(obj.CheckColor) + "/></Path.Fill>");
            }
            ExportUtils.WriteLine(stream, "</Path>");
        }

        /// <summary>
        /// Renders the object to an image resource and paints it as an ImageBrush filling a
        /// rectangle path over the object's bounds. Objects with zero or negative width or height
        /// write nothing.
        /// </summary>
        private void WritePicture(Stream stream, object rid, ReportComponentBase obj, string clipName)
        {
            if (obj.Width > 0 && obj.Height > 0)
            {
                XpsPictureExport gen = new XpsPictureExport(obj);
                float left = pageX + obj.AbsLeft;
                float right = pageX + obj.AbsRight;
                float top = pageY + obj.AbsTop;
                float bottom = pageY + obj.AbsBottom;

                // Returns the resource name that the ImageBrush refers to.
                string resourceFileName = gen.RenderImageToStream(xPSExport, obj, true);

                ExportUtils.Write(stream, "<Path Data=\"");
                ExportUtils.Write(stream, "M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                    " L" + right.ToString(nfi) + "," + top.ToString(nfi) + " " +
                    right.ToString(nfi) + "," + bottom.ToString(nfi) + " " +
                    left.ToString(nfi) + "," + bottom.ToString(nfi) + " Z\"");
                ExportUtils.WriteLine(stream, ">");

                ExportUtils.Write(stream, "<Path.Fill>");
                ExportUtils.Write(stream, "<ImageBrush ImageSource=" + Quoted(resourceFileName));
                // Viewbox and Viewport are both absolute and equal in size, so the image maps onto
                // the object's rectangle at scale 1, placed at its top-left corner.
                ExportUtils.Write(stream, " Viewbox=\"0,0," + obj.Width.ToString(nfi) + "," + obj.Height.ToString(nfi) + "\"");
                ExportUtils.Write(stream, " Viewport=\"" + left.ToString(nfi) + "," + top.ToString(nfi) + "," + obj.Width.ToString(nfi) + "," + obj.Height.ToString(nfi) +
                    "\" ViewboxUnits=\"Absolute\" ViewportUnits=\"Absolute\" TileMode=\"None\"/>");
                ExportUtils.WriteLine(stream, "</Path.Fill></Path>");

                // The border is written after the image so it is drawn over it.
                DrawBorder(stream, obj);
                if (IsResourceAdded(id, gen))
                    id++;
            }
        }

        /// <summary>
        /// Writes the shape outline in an area inset by half the border width, so the stroke keeps
        /// within the bounds. With AbsLeft 10, pageX 0, border 2 and width 50, left is 11, width 47
        /// and the right edge 58.
        /// </summary>
        private void WriteShape(Stream stream, ShapeObject obj)
        {
            float left = pageX + obj.AbsLeft + obj.Border.Width / 2;
            float top = pageY + obj.AbsTop + obj.Border.Width / 2;
            float width = obj.Width - obj.Border.Width - 1;
            float height = obj.Height - obj.Border.Width - 1;
            float widthWithouCoord = left + width;
            float heightWithouCoord = top + height;

            ExportUtils.Write(stream, "<Path Data=\"");
            switch (obj.Shape)
            {
                case ShapeKind.Triangle:
                    ExportUtils.Write(stream, "M" + (widthWithouCoord).ToString(nfi) + "," + heightWithouCoord.ToString(nfi) +
                        " L" + left.ToString(nfi) + "," + heightWithouCoord.ToString(nfi) + " " +
                        (left + width / 2).ToString(nfi) + "," + top.ToString(nfi) + " ");
                    break;

                case ShapeKind.Diamond:
                    ExportUtils.Write(stream, "M" + (left + width / 2).ToString(nfi) + "," + (top).ToString(nfi) +
                        " L" + (widthWithouCoord).ToString(nfi) + "," + (top + height / 2).ToString(nfi) + " " +
                        (left + width / 2).ToString(nfi) + "," + (heightWithouCoord).ToString(nfi) + " " +
                        (left).ToString(nfi) + "," + (top + height / 2).ToString(nfi) + " ");
                    break;

                // The ellipse is a single large arc from the top centre to a point 0.1 to its
                // right, with radii half the width and height; an arc whose start and end points
                // coincide would draw nothing.
                case ShapeKind.Ellipse:
                    widthWithouCoord = left + width / 2;
                    width = width / 2f;
                    height = height / 2f;
                    ExportUtils.Write(stream, "M" + ((widthWithouCoord)).ToString(nfi) + "," + (top).ToString(nfi) +
                        " A" + width.ToString(nfi) + "," + height.ToString(nfi) +
                        " 0 1 0 " + (widthWithouCoord + 0.1).ToString(nfi) + "," + (top).ToString(nfi) + " ");
                    break;

                case ShapeKind.Rectangle:
                    ExportUtils.Write(stream, "M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                        " L" + widthWithouCoord.ToString(nfi) + "," + top.ToString(nfi) + " " +
                        widthWithouCoord.ToString(nfi) + "," + heightWithouCoord.ToString(nfi) + " " +
                        left.ToString(nfi) + "," + heightWithouCoord.ToString(nfi) + " ");
                    break;

                // Corner radius is a quarter of the smaller side when Curve is 0, else Curve × 10
                // capped by the smaller side. For 40 × 20: Curve 0 gives 5, Curve 1 gives 10,
                // Curve 3 gives 20.
                case ShapeKind.RoundRectangle:
                    float size = Math.Min(width, height);
                    if (obj.Curve == 0)
                        size = size / 4f;
                    else
                        size = Math.Min(size, obj.Curve * 10);
                    ExportUtils.Write(stream, "M" + (left + size).ToString(nfi) + "," + top.ToString(nfi) +
                        " L" + (widthWithouCoord - size).ToString(nfi) + "," + top.ToString(nfi) +
                        " A" + size.ToString(nfi) + "," + size.ToString(nfi) + " 0 0 1 " + widthWithouCoord.ToString(nfi) + "," + (top + size).ToString(nfi) +
                        " L" + widthWithouCoord.ToString(nfi) + "," + (heightWithouCoord - size).ToString(nfi) +
                        " A" + size.ToString(nfi) + "," + size.ToString(nfi) + " 0 0 1 " + (widthWithouCoord - size).ToString(nfi) + "," + heightWithouCoord.ToString(nfi) +
                        " L" + (left + size).ToString(nfi) + "," + heightWithouCoord.ToString(nfi) +
                        " A" + size.ToString(nfi) + "," + size.ToString(nfi) + " 0 0 1 " + left.ToString(nfi) + "," + (heightWithouCoord - size).ToString(nfi) +
                        " L" + left.ToString(nfi) + "," + (top + size).ToString(nfi) +
                        " A" + size.ToString(nfi) + "," + size.ToString(nfi) + " 0 0 1 " + (left + size).ToString(nfi) + "," + top.ToString(nfi) + " ");
                    break;
                // Throws after the opening of the Path has already been written to the stream.
                default:
                    throw new Exception("Unknown SHAPE");
            }

            // Z closes each figure; there is no Fill attribute, so shapes come out as outlines in
            // the border colour and width.
            ExportUtils.WriteLine(stream, "Z\" Stroke=" + ConvertColor(obj.Border.Color) +
                    " StrokeThickness=" + QuotedFloat(obj.Border.Width) + ">");
            ExportUtils.WriteLine(stream, "</Path>");
        }

        /// <summary>
        /// Draws from the top-left to the bottom-right corner of the line's bounds in the border
        /// colour and width.
        /// </summary>
        private void WriteLine(Stream stream, LineObject obj)
        {
            float left = pageX + obj.AbsLeft;
            float right = pageX + obj.AbsRight;
            float top = pageY + obj.AbsTop;
            float bottom = pageY + obj.AbsBottom;

            ExportUtils.Write(stream, "<Path Data=\"");
            ExportUtils.Write(stream, "M" + left.ToString(nfi) + "," + top.ToString(nfi) +
                " L" + right.ToString(nfi) + "," + bottom.ToString(nfi));
            ExportUtils.WriteLine(stream, "\" Stroke=" + ConvertColor(obj.Border.Color) +
                    " StrokeThickness=" + QuotedFloat(obj.Border.Width) + ">");
            ExportUtils.WriteLine(stream, "</Path>");
        }

            /// <summary>
            /// The border is written before the fill here, so a band's fill is drawn over its
            /// border, whereas text and checkboxes write the fill first.
            /// </summary>
            private void WriteBand(Stream stream, BandBase obj)
        {
            if (obj.HasBorder)
                DrawBorder(stream, obj);
            if (obj.HasFill)
                DrawFigureWithBorder(stream, obj);
        }

        /// <summary>
        /// Draws background, shadow and border, then lays the text out with AdvancedTextRenderer
        /// and writes each word, or each run for HTML text, through WriteTextInPage.
        /// </summary>
        private void WriteText(Stream stream, TextObject obj)
        {
            // Brings font sizes to 96 dpi; at a screen dpi of 144 the scale is about 0.667. The
            // scaled font f is disposed in the finally block.
            float scale = 96f / DrawUtils.ScreenDpi;
            
            //Save background.
            DrawFigureWithBorder(stream, obj);
            DrawShadow(stream, obj);
            DrawBorder(stream, obj);

            // process the text and output with the desired font
            bool isRtl;
            
            IGraphics measureGraphics = xPSExport.Report.MeasureGraphics;
            Font f = new Font(obj.Font.FontFamily, obj.Font.Size * scale, obj.Font.Style);
            try
            {
                // Gets or adds the embedded font for the object's font; id advances when
                // IsResourceAdded reports it as added.
                EmbeddedFont baseFont = xPSExport.GetPictures().GetOrAddFontEntry(xPSExport, obj.Font, out isRtl);

                if (IsResourceAdded(id, baseFont))
                    id++;

                using (var cache = new GraphicCache())
                {
                    // The layout box is the object's area minus padding, already offset into page
                    // coordinates, so word positions from the renderer are used as they come.
                    RectangleF r = new RectangleF(pageX + obj.AbsLeft + obj.Padding.Left,
                        pageY + obj.AbsTop + obj.Padding.Top,
                        obj.Width - obj.Padding.Horizontal,
                        obj.Height - obj.Padding.Vertical);
                    StringFormat format = obj.GetStringFormat(cache, 0);

                    Brush textBrush = cache.GetBrush(obj.TextColor);

                    var c = new AdvancedTextRenderer(obj.Text, measureGraphics,
                        f, textBrush, null, r, format, obj.HorzAlign, obj.VertAlign, obj.LineHeight, obj.Angle, obj.FontWidthRatio, obj.ForceJustify, obj.Wysiwyg, obj.HasHtmlTags, true, scale, scale, obj.InlineImageCache, false);
                    foreach (var para in c.Paragraphs)
                    {
                        foreach (var line in para.Lines)
                        {
                            foreach (var w in line.Words)
                            {
                                // Words shift by a tenth of the font height, to the left for
                                // right-to-left text and not at all for centred text; a font
                                // height of 20 gives +2 or −2.
                                float additionalSpace = f.Height * 0.1f;
                                if (obj.RightToLeft)
                                    additionalSpace = -additionalSpace;
                                if (obj.HorzAlign == HorzAlign.Center)
                                    additionalSpace = 0;
                                // HTML runs can each carry their own font, so each run's font size
                                // is divided by scale, undoing the scaling applied to f, before
                                // its embedded font is looked up; continue then skips the plain
                                // word output.
                                if (c.HtmlTags)
                                {
                                    foreach (var run in w.Runs)
                                    {
                                        Font baseF = run.GetFont();
                                        using (Font bF = new Font(baseF.FontFamily, baseF.Size / scale, baseF.Style))
                                        {
                                            EmbeddedFont baseFontTm = xPSExport.GetPictures().GetOrAddFontEntry(xPSExport, bF, out isRtl);

                                            if (IsResourceAdded(id, baseFontTm))
                                                id++;

                                            WriteTextInPage(stream, obj, baseFontTm, run.Style.Color,
                                                additionalSpace + run.Left, run.Top, run.Width,
                                                run.Text);
                                        }
                                    }
                                    continue;
                                }
                                
                                WriteTextInPage(stream, obj, baseFont, obj.TextColor,
                                    additionalSpace + w.Left, w.Top, w.Width, w.Text);
                            }
                        }
                    }
                }
            }
            finally
            {
                f?.Dispose();
            }
        }

        /// <summary>
        /// Writes each cell visible outside spans as text, then one border around the whole table
        /// taken from a copy of the table.
        /// </summary>
        private void WriteTable(Stream stream, TableBase table)
        {
            TableBase memTable = new TableBase();
            memTable.Assign(table);
            memTable.Left = table.AbsLeft;
            memTable.Top = table.AbsTop;

            float cellX = 0;
            float cellY = 0;

            // The indexer takes the column first. cellX sums the widths of earlier columns and
            // cellY the heights of earlier rows; with columns 30, 40 and rows 10, 10, cell (1,1)
            // starts at 30,10.
            for (int i = 0; i < table.Columns.Count; i++)
            {
                cellY = 0;
                for (int j = 0; j < table.RowCount; j++)
                {
                    if (!table.IsInsideSpan(table[i, j]))
                    {
                        // The cell taken here is the table's own cell, so its Left and Top are
                        // overwritten in place.
                        TableCell memCell = table[i, j];
                        memCell.Left = cellX;
                        memCell.Top = cellY;
                        WriteText(stream, memCell);
                    }
                    cellY += table.Rows[j].Height;
                }
                cellX += table.Columns[i].Width;
            }

            // The copy's size becomes the summed column widths and row heights, so its border
            // encloses every column and row.
            memTable.Width = cellX;
            memTable.Height = cellY;
            DrawBorder(stream, memTable);
        }

        /// <summary>
        /// Draws the watermark text across the whole page at the angle chosen by its rotation
        /// setting.
        /// </summary>
        private void CreateTextWatermark(Stream stream, ReportPage page)
        {
            TextObject wmObj = page.Watermark.GetTextObject();

            if (wmObj == null)
                return;
            // Starting at −pageX, −pageY cancels the offset WriteText adds, so the text box covers
            // the full page from its corner.
            System.Drawing.RectangleF bounds =
                new System.Drawing.RectangleF(-pageX, -pageY,
                    ExportUtils.GetPageWidth(page) * 3.776f,
                    ExportUtils.GetPageHeight(page) * 3.776f);
            wmObj.Bounds = bounds;
            int angle = 0;
            switch (page.Watermark.TextRotation)
            {
                case WatermarkTextRotation.Horizontal:
                    angle = 0;
                    break;
                case WatermarkTextRotation.Vertical:
                    angle = 270;
                    break;
                case WatermarkTextRotation.ForwardDiagonal:
                    // Diagonal angles follow the page's aspect ratio: for an 800 × 800 page
                    // atan(1) gives 45, so BackwardDiagonal uses 45 and ForwardDiagonal 315.
                    angle = 360 - (int)(Math.Atan(bounds.Height / bounds.Width) * 180 / Math.PI);
                    break;
                case WatermarkTextRotation.BackwardDiagonal:
                    angle = (int)(Math.Atan(bounds.Height / bounds.Width) * 180 / Math.PI);
                    break;
            }
            wmObj.Angle = angle;
            WriteText(stream, wmObj);
        }

        /// <summary>
        /// Draws the watermark image over the full page; it returns early when there is no image.
        /// </summary>
        private void CreateImageWatermark(Stream stream, ReportPage page)
        {
            PictureObject wmObj = page.Watermark.PictureObject;
            if (wmObj.Image == null)
                return;

            System.Drawing.RectangleF bounds =
                new System.Drawing.RectangleF(-pageX, -pageY,
                    ExportUtils.GetPageWidth(page) * 3.776f,
                    ExportUtils.GetPageHeight(page) * 3.776f);
            wmObj.Bounds = bounds;
            // Tile keeps the Normal size mode and is turned on through the Tile flag.
            PictureBoxSizeMode sizeMode = PictureBoxSizeMode.Normal;
            if (page.Watermark.ImageSize == WatermarkImageSize.Stretch)
                sizeMode = PictureBoxSizeMode.StretchImage;
            else if (page.Watermark.ImageSize == WatermarkImageSize.Zoom)
                sizeMode = PictureBoxSizeMode.Zoom;
            else if (page.Watermark.ImageSize == WatermarkImageSize.Center)
                sizeMode = PictureBoxSizeMode.CenterImage;

            wmObj.SizeMode = sizeMode;
            wmObj.Tile = page.Watermark.ImageSize == WatermarkImageSize.Tile;
            WritePicture(stream, rId, wmObj, "DrawingGroup");
        }
        #endregion

        /// <summary>
        /// Sets the number format and page number; the rest of the state is set in BeginPage.
        /// </summary>
        internal XpsPageExporter(int pageNo)
        {
            nfi = CultureInfo.InvariantCulture.NumberFormat;
            this.pageNo = pageNo;
        }
    }
}
