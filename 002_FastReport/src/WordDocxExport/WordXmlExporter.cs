/*
 * Turns exported report content into the XML of one package part and adds image and link relations
 * to that part as it goes. There are two routes. ExportPages walks grid pages and writes each one
 * as a table, or as bare paragraph rows, followed by section properties. WriteBand, WritePageStart
 * and WritePageSetup instead append positioned frames to the shared bookmark buffer, and
 * ExportDocument later wraps that buffer and stores it. Every image, link and bookmark takes the
 * next value of one running counter, and relation ids are that value plus 20.
 * BuildSectionProperties records the last page setup so that a section break is emitted only when
 * the layout changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FastReport.Utils;
using FastReport.Export.OoXML;
using FastReport;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;
using FastReport.Export;
using FastReport.Table;
using FastReport.Barcode;
using FastReport.MSChart;
using FastReport.Code;
using Localization4;
using OoXmlPackage;
using ExportPages;
using ExportComponents;
using ExportStyles;
using FastReport.Gauge;

namespace WordDocxExport
{
    /// <summary>
    /// Package part whose XML is the document body. Relations added here with AddRelation belong to
    /// this part, and ExportPages and ExportDocument call the inherited CreateRelationForPage once
    /// the XML has been stored in the archive.
    /// </summary>
    internal class WordXmlExporter : PackagePart
    {
        /// <summary>
        /// Owning export, which supplies the report, its measuring graphics and the zip archive.
        /// Several methods cast it with as to Word2007Export, so those paths need that concrete
        /// type or they fail with a null reference.
        /// </summary>
        private OOExportBase export;
        /// <summary>
        /// Shared output buffer for the band route: frames, paragraphs, runs and bookmark markers
        /// collect here until ExportDocument writes them out. writeText always appends here.
        /// writeTextObjectParagraphs also uses it as a per-paragraph staging area, copies it into
        /// its own builder and then replaces it with an empty one.
        /// </summary>
        private StringBuilder bookmark;
        /// <summary>
        /// Image parts cached under a check box's name plus its checked state, so later check boxes
        /// with the same key reuse the first part. Only writeCheckBox reads or fills it.
        /// </summary>
        private Dictionary<String, ImagePart> imageParts;
        /// <summary>
        /// Running counter shared by every image relation, link relation, drawing id and bookmark
        /// id in this part. Each user increments it first and then reads it, so ids start at 1, and
        /// relation ids add 20 to it. Only the constructor sets it to zero, so the value keeps
        /// rising across all pages of one export.
        /// </summary>
        private int hyperlinkRelIndex = 0;
        /// <summary>
        /// Page setup last passed to BuildSectionProperties or accepted by WritePageSetup. It holds
        /// the struct's default value until one of those runs, and writeFinalSection builds the
        /// document's closing section from it.
        /// </summary>
        internal PageSetup currentPageSetup;

        /// <inheritdoc/>
        public override string RelationType()
        {
            // Fixed string-table entry that gives the relation type under which this part is
            // referenced.
            return StringTable.J1xn0ktl0sW(359928);
        }

        /// <inheritdoc/>
        public override string ContentType()
        {
            // Fixed string-table entry that gives the part's content type.
            return StringTable.J1xn0ktl0sW(360096);
        }

        /// <inheritdoc/>
        public override string FileName
        {
            // After ExportUtils.NormalizeZipPath, this is also the zip entry name under which
            // ExportPages and ExportDocument store the finished XML.
            get { return StringTable.J1xn0ktl0sW(360260); }
        }

        /// <summary>
        /// Builds a colour literal from a prefix, the red, green and blue bytes each passed through
        /// ExportUtils.HexEncode, and a suffix. Alpha is dropped, so Color.FromArgb(64, 255, 0, 0)
        /// and Color.Red produce the same text.
        /// </summary>
        private string getHexColor(Color color)
        {
            return StringTable.J1xn0ktl0sW(328484) + ExportUtils.HexEncode(color.R) +
                ExportUtils.HexEncode(color.G) + ExportUtils.HexEncode(color.B) + StringTable.J1xn0ktl0sW(6402);
        }

        /// <summary>
        /// Escapes text by copying it span by span and replacing each special character found. For
        /// example, "a&lt;b&amp;c" becomes "a", the replacement for '&lt;', "b", the replacement
        /// for '&amp;', then "c".
        /// </summary>
        private string HtmlStringReplace(string text)
        {
            StringBuilder result = new StringBuilder();
            // Index of the first character not yet copied to the result.
            int start = 0;

            while (true)
            {
                // Searches from start for the next special character. A result of -1 means the
                // rest of the text needs no change.
                int index = text.IndexOfAny(StringTable.J1xn0ktl0sW(328492).ToCharArray(), start);
                if (index == -1)
                    break;

                // Copies the plain span between the previous special character and this one. When
                // two special characters are adjacent the span is empty.
                result.Append(text.Substring(start, index - start));
                switch (text[index])
                {
                    case '&':
                        result.Append(StringTable.J1xn0ktl0sW(295424)); break;
                    case '<':
                        result.Append(StringTable.J1xn0ktl0sW(295438)); break;
                    case '>':
                        result.Append(StringTable.J1xn0ktl0sW(295450)); break;
                }
                // Moves past the replaced character so the next search cannot find it again.
                start = ++index;
            }

            // Appends the tail after the last special character. For text with no special
            // characters this is the whole input.
            result.Append(text.Substring(start));
            return result.ToString();
        }

        /// <summary>
        /// Writes the fixed block of lines that comes before a page's table in table mode. One line
        /// is formatted with a horizontal offset taken from the first component: its Left, minus
        /// twice its column index, minus the widths of all columns to its left, multiplied by 15
        /// and clamped at zero. Example: Left 50 in column 2 with column edges at 0, 10 and 25
        /// gives 50 − 4 − 25 = 21, written as 315.
        /// </summary>
        private void writeDrawing(Stream stream, ExportPage page)
        {
            // Component 0 is the reference point. A page without components leaves the offset at
            // zero.
            ExportComponent firstCell = page.GetComponent(0);
            float leftMargin = 0;
            if (firstCell != null)
            {
                // The loop subtracts the widths of columns 0 to x − 1, which adds up to
                // GetColumnX(x) − GetColumnX(0).
                leftMargin = firstCell.Left - firstCell.x * 2;
                for (int i = 0; i <= firstCell.x - 1; i++)
                    leftMargin -= page.GetColumnX(i + 1) - page.GetColumnX(i);
            }
            // writeTableGrid and writeTableRow also scale column widths by 15, so the offset is in
            // the same units as the grid.
            leftMargin *= 15;
            // A component placed left of its column edge would give a negative offset, so the
            // value is clamped and the formatted number is never below zero.
            if (leftMargin < 0)
                leftMargin = 0;

            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329402));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329424));
            // The offset is truncated to an int before formatting, so 315.9 is written as 315.
            ExportUtils.WriteLine(stream, string.Format(StringTable.J1xn0ktl0sW(360298), (int)leftMargin));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329492));

            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329676));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329708));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329828));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329950));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330076));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330200));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330328));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330456));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330490));
        }

        /// <summary>
        /// Writes a picture cell into builder as an inline image run, optionally wrapped in a
        /// hyperlink and a bookmark. Every call creates a new ImagePart and relation. The zip entry
        /// name comes from the picture hash, so identical pictures share one stored file. The
        /// displayed size is obj.Width and obj.Height scaled by 360000/37.8, so a width of 37.8
        /// becomes 360000.
        /// </summary>
        private void writeDrawingObject(ExportComponent obj, StringBuilder builder, bool paragraphMode)
        {
            // Reserves an id for the image part. Its relation id is this value plus 20, the same
            // offset that link relations use.
            hyperlinkRelIndex++;
            ImagePart part = new ImagePart(StringTable.J1xn0ktl0sW(347386) + hyperlinkRelIndex.ToString() + StringTable.J1xn0ktl0sW(70724));
            AddRelation(hyperlinkRelIndex + 20, part);

            // Keeps the directory and extension that ImagePart chose but replaces the file name
            // with the picture hash. One string-table substring in the resulting path is then
            // replaced by another.
            part.SetFileName(Path.Combine(Path.GetDirectoryName(part.FileName), obj.GetImageHash() + Path.GetExtension(part.FileName)).Replace(StringTable.J1xn0ktl0sW(45036), StringTable.J1xn0ktl0sW(7108)));

            // The bytes are added only for the first occurrence of a hash. Later pictures with the
            // same hash point their relation at the entry already stored.
            if (!export.GetZipArchive().FileExists(part.FileName))
            {
                // The picture stream is rewound first because it may already have been read, and
                // AddStream would otherwise copy from its current position.
                obj.PictureStream.Position = 0;
                export.GetZipArchive().AddStream(part.FileName, obj.PictureStream);
            }

            // Values are truncated to long. A width of 100 gives 952380, since 100 × 360000 / 37.8
            // = 952380.95.
            long width = (long)(obj.Width * 360000f / 37.8f), height = (long)(obj.Height * 360000f / 37.8f);

            builder.Append(StringTable.J1xn0ktl0sW(328888));
            // A URL becomes an external relation holding the XML-escaped address. The opening
            // markup refers to it as 20 plus the newly incremented counter.
            if (obj.URL != null && obj.URL.Length > 0)
            {
                hyperlinkRelIndex++;
                int rid = 20 + hyperlinkRelIndex;
                AddRelation(rid, new XmlString(Converter.ToXml(obj.URL)));
                builder.Append(string.Format(StringTable.J1xn0ktl0sW(360370), rid));
            }
            // Only Bookmark and PageNumber hyperlinks produce an internal link here; other kinds
            // add nothing even when they have a value. One string-table substring is removed from
            // the value before use.
            if (obj.Hyperlink != null && obj.Hyperlink.Value != null && obj.Hyperlink.Value.Length > 0)
            {
                if (obj.Hyperlink.Kind == HyperlinkKind.Bookmark || obj.Hyperlink.Kind == HyperlinkKind.PageNumber)
                {
                    builder.Append(StringTable.J1xn0ktl0sW(360432) + obj.Hyperlink.Value.Replace(StringTable.J1xn0ktl0sW(5690), "") + StringTable.J1xn0ktl0sW(39488));
                }
            }
            // The bookmark start gets its own counter value. The end marker written after the run
            // reads the counter again, and nothing changes it in between, so start and end carry
            // the same id.
            if (obj.Bookmark != "" && obj.Bookmark != null)
            {
                hyperlinkRelIndex++;
                bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, obj.Bookmark.Replace(StringTable.J1xn0ktl0sW(5690), "")));
            }
            builder.Append(StringTable.J1xn0ktl0sW(360570));
            builder.Append(StringTable.J1xn0ktl0sW(360584));
            builder.Append(StringTable.J1xn0ktl0sW(360644));
            builder.Append(StringTable.J1xn0ktl0sW(360670));
            builder.Append(StringTable.J1xn0ktl0sW(360776)).Append(Quoted(width)).Append(StringTable.J1xn0ktl0sW(360808)).Append(Quoted(height)).Append(StringTable.J1xn0ktl0sW(324088));
            // The drawing's ids use the counter as it stands now. That is the image id, or a later
            // link or bookmark id if those were created, so each drawing gets a number no other
            // drawing uses.
            builder.Append(StringTable.J1xn0ktl0sW(360820)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(360850)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(360866));
            builder.Append(StringTable.J1xn0ktl0sW(360920));
            builder.Append(StringTable.J1xn0ktl0sW(360968));
            builder.Append(StringTable.J1xn0ktl0sW(361184));
            builder.Append(StringTable.J1xn0ktl0sW(361234));
            builder.Append(StringTable.J1xn0ktl0sW(361388));
            builder.Append(StringTable.J1xn0ktl0sW(361548));
            builder.Append(StringTable.J1xn0ktl0sW(361708));
            builder.Append(StringTable.J1xn0ktl0sW(361738)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(360850)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(324088));
            builder.Append(StringTable.J1xn0ktl0sW(361770));
            builder.Append(StringTable.J1xn0ktl0sW(361806));
            // The picture is referenced through the relation id that AddRelation gave the part.
            builder.Append(StringTable.J1xn0ktl0sW(361838)).Append(Quoted(part.rId)).Append(StringTable.J1xn0ktl0sW(361902));
            builder.Append(StringTable.J1xn0ktl0sW(362016));
            builder.Append(StringTable.J1xn0ktl0sW(362040)).Append(Quoted(width)).Append(StringTable.J1xn0ktl0sW(360808)).Append(Quoted(height)).Append(StringTable.J1xn0ktl0sW(362122));
            builder.Append(StringTable.J1xn0ktl0sW(362150));
            builder.Append(StringTable.J1xn0ktl0sW(362250));
            builder.Append(StringTable.J1xn0ktl0sW(362276));
            builder.Append(StringTable.J1xn0ktl0sW(362300));
            builder.Append(StringTable.J1xn0ktl0sW(362336));
            builder.Append(StringTable.J1xn0ktl0sW(362364));
            builder.Append(StringTable.J1xn0ktl0sW(362392));
            builder.Append(StringTable.J1xn0ktl0sW(328872));
            if (obj.Bookmark != "" && obj.Bookmark != null)
            {
                bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
            }
            // Closes the hyperlink wrapper under exactly the condition that opened it, so opening
            // and closing markers stay balanced.
            if ((obj.URL != null && obj.URL.Length > 0) || (obj.Hyperlink != null && obj.Hyperlink.Value != null && obj.Hyperlink.Value.Length > 0 &&
                (obj.Hyperlink.Kind == HyperlinkKind.Bookmark || obj.Hyperlink.Kind == HyperlinkKind.PageNumber)))
            {
                builder.Append(StringTable.J1xn0ktl0sW(362478));
            }
            // Appends the same closing entry that EndParagraph writes, matching the opening entry
            // appended at the start of the run markup.
            builder.Append(StringTable.J1xn0ktl0sW(329368));
        }

        /// <summary>
        /// Converts a text component into one or more paragraphs appended to builder.
        /// HTML-paragraph text goes to writeHtmlParagraphs. Other text is laid out by
        /// AdvancedTextRenderer and written one paragraph at a time; each paragraph is built in the
        /// shared bookmark buffer and then moved to builder. testTable is passed on to writeText,
        /// where it selects raw substring replacement instead of escaping.
        /// </summary>
        private void writeTextObjectParagraphs(ExportComponent obj, StringBuilder builder, bool paragraphMode, bool testTable)
        {
            // Text is measured with the report's own graphics so that line breaks follow the
            // report's layout.
            IGraphics graphics = export.Report.MeasureGraphics;

            // The font is scaled by ScreenDpiFX for layout and disposed when the method ends.
            using (Font font = new Font(obj.Style.Font.FontFamily, obj.Style.Font.Size * DrawUtils.ScreenDpiFX, obj.Style.Font.Style))
            {
                // Removes the DPI scaling and doubles the result. For example, a style font size
                // of 10 gives fs = 20 when ScreenDpiFX is 1.
                int fs = (int)(font.Size * 2 / DrawUtils.ScreenDpiFX);
                using (GraphicCache cache = new GraphicCache())
                {
                    // The layout rectangle is the component's own bounds. Padding is subtracted
                    // only for HTML text; on the other path it is written as paragraph indents.
                    RectangleF textRect = new RectangleF(obj.Left, obj.Top, obj.Width, obj.Height);

                    StringAlignment horzAlign = StringAlignment.Near;
                    if (obj.Style.GetHorzAlign() == HorzAlign.Center)
                        horzAlign = StringAlignment.Center;
                    else if (obj.Style.GetHorzAlign() == HorzAlign.Right)
                        horzAlign = StringAlignment.Far;

                    StringAlignment vertAlign = StringAlignment.Near;
                    if (obj.Style.GetVertAlign() == VertAlign.Center)
                        vertAlign = StringAlignment.Center;
                    else if (obj.Style.GetVertAlign() == VertAlign.Bottom)
                        vertAlign = StringAlignment.Far;

                    StringFormatFlags flags = 0;
                    if (obj.Style.RightToLeft)
                        flags |= StringFormatFlags.DirectionRightToLeft;
                    // The default format uses word trimming with the component's first tab offset
                    // and tab width.
                    StringFormat format = cache.GetStringFormat(horzAlign, vertAlign, StringTrimming.Word, flags, obj.Style.FirstTabOffset, obj.TabWidth);
                    // Explicit tab positions replace that format with one from the report's cache,
                    // which uses those positions and no trimming.
                    if (obj.TabPositions != null)
                        format = export.Report.GraphicCache.GetStringFormat(horzAlign, vertAlign, StringTrimming.None, flags, obj.Style.FirstTabOffset, obj.TabPositions, 96F / 2);

                    Brush brush = cache.GetBrush(obj.Style.TextColor);

                    // HTML paragraphs use a separate renderer and return early, so the
                    // empty-paragraph fallback at the end never applies to them.
                    if (obj.TextRenderType == TextRenderType.HtmlParagraph)
                    {
                        // Narrows the layout width by the left plus right padding, so wrapping
                        // happens inside the padded area.
                        textRect.Width -= obj.Style.Padding.Horizontal;
                        // Text starts black. If the text fill is solid, its colour becomes the
                        // initial run colour instead.
                        Color initialColor = Color.Black;
                        if( (obj.Style.TextFill) is SolidFill)
                        {
                            initialColor = (obj.Style.TextFill as SolidFill).Color;
                        }

                        // The renderer is disposed after writing. If the component has no inline
                        // image cache, a fresh one is used for this call.
                        using (HtmlTextRenderer renderer = new HtmlTextRenderer(obj.Text, graphics,
                            obj.Style.Font.FontFamily, obj.Style.Font.Size, obj.Style.Font.Style, initialColor, obj.Style.TextColor, textRect, obj.Style.Underlines, format, obj.Style.GetHorzAlign(), obj.Style.GetVertAlign(),
                            obj.ParagraphFormat.MultipleScale(DrawUtils.ScreenDpiFX), obj.Style.ForceJustify, DrawUtils.ScreenDpiFX, DrawUtils.ScreenDpiFX, obj.InlineImageCache == null ? new InlineImageCache() : obj.InlineImageCache, false, false))
                        {
                            // lineBreaks is the inverse of paragraphMode. Table cells get break
                            // markers between wrapped lines; paragraph-mode cells do not.
                            builder.Append(writeHtmlParagraphs(renderer, obj.Hyperlink, obj.Bookmark, !paragraphMode).ToString());
                        }
                        return;
                    }

                    // Splits the text into paragraphs, lines, words and runs. When the component
                    // has HTML tags, the runs carry their own styles.
                    AdvancedTextRenderer advTextRenderer = new AdvancedTextRenderer(obj.Text, graphics, font, brush, null, textRect, format, obj.Style.GetHorzAlign(), obj.Style.GetVertAlign(),
                        obj.Style.Font.Height, obj.Style.Angle, obj.Style.FontWidthRatio, obj.Style.GetHorzAlign() == HorzAlign.Justify, true, obj.HasHtmlTags, true, DrawUtils.ScreenDpiFX, DrawUtils.ScreenDpiFX,
                        obj.InlineImageCache, false);

                    // Tab indent for paragraphs that begin with a particular string-table entry. A
                    // first tab offset of 40 gives 640, and an offset of 0 writes no tab setting.
                    float tabs = obj.Style.FirstTabOffset * 16;

                    for (int j = 0; j < advTextRenderer.Paragraphs.Count; j++)
                    {
                        AdvancedTextRenderer.Paragraph para = advTextRenderer.Paragraphs[j];
                        // Alignment value for the paragraph. An alignment outside the four cases
                        // leaves it empty.
                        string textAlign = "";
                        switch (obj.Style.GetHorzAlign())
                        {
                            case HorzAlign.Left: textAlign = StringTable.J1xn0ktl0sW(38966); break;
                            case HorzAlign.Right: textAlign = StringTable.J1xn0ktl0sW(39058); break;
                            case HorzAlign.Center: textAlign = StringTable.J1xn0ktl0sW(328902); break;
                            case HorzAlign.Justify: textAlign = StringTable.J1xn0ktl0sW(328918); break;
                        }
                        // Paragraph properties are staged in the shared buffer, and writeText
                        // appends the runs after them.
                        bookmark.Append(StringTable.J1xn0ktl0sW(362510)).Append(Quoted(textAlign)).Append(StringTable.J1xn0ktl0sW(324088));
                        // Padding is converted as × 1440 / ScreenDpi in integer arithmetic.
                        // Padding 2 at a ScreenDpi of 96 gives 30.
                        bookmark.Append(StringTable.J1xn0ktl0sW(362562)).Append(Quoted(obj.Style.Padding.Left * 1440 / DrawUtils.ScreenDpi));
                        bookmark.Append(StringTable.J1xn0ktl0sW(329306)).Append(Quoted(obj.Style.Padding.Right * 1440 / DrawUtils.ScreenDpi));
                        if (para.Text.StartsWith(StringTable.J1xn0ktl0sW(11636)) && tabs != 0)
                        {
                            bookmark.Append(StringTable.J1xn0ktl0sW(362594)).Append(QuotedRound(tabs));
                        }
                        bookmark.Append(StringTable.J1xn0ktl0sW(47962));
                        // Fixed line value written for every paragraph on this path, whatever the
                        // style's line height.
                        long lineHeight = 238;
                        // Top padding goes only to the first paragraph and bottom padding only to
                        // the last, so a block of paragraphs keeps the component's padding once. A
                        // single paragraph gets both.
                        bookmark.Append(StringTable.J1xn0ktl0sW(362624)).Append(j == 0 ? Quoted(obj.Style.Padding.Top * 1440 / DrawUtils.ScreenDpi) : Quoted(0L));
                        bookmark.Append(StringTable.J1xn0ktl0sW(329062)).Append(j == advTextRenderer.Paragraphs.Count - 1 ? Quoted(obj.Style.Padding.Bottom * 1440 / DrawUtils.ScreenDpi) : Quoted(0L)).Append(StringTable.J1xn0ktl0sW(329084)).Append(Quoted(lineHeight)).Append(StringTable.J1xn0ktl0sW(362668));
                        bookmark.Append(StringTable.J1xn0ktl0sW(362808)).Append(Quoted(fs)).Append(StringTable.J1xn0ktl0sW(362850)).Append(Quoted(fs)).Append(StringTable.J1xn0ktl0sW(362888));

                        // Each paragraph of a linked component gets its own external relation, so
                        // a three-paragraph cell adds three relations for the same URL.
                        if (obj.URL != null && obj.URL.Length > 0)
                        {
                            hyperlinkRelIndex++;
                            int rid = 20 + hyperlinkRelIndex;
                            AddRelation(rid, new XmlString(Converter.ToXml(obj.URL)));
                            bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(360370), rid));
                        }
                        // As for picture cells, only Bookmark and PageNumber links are written as
                        // internal links.
                        if (obj.Hyperlink != null && obj.Hyperlink.Value != null && obj.Hyperlink.Value.Length > 0)
                        {
                            if (obj.Hyperlink.Kind == HyperlinkKind.Bookmark || obj.Hyperlink.Kind == HyperlinkKind.PageNumber)
                            {
                                bookmark.Append(StringTable.J1xn0ktl0sW(360432) + obj.Hyperlink.Value.Replace(StringTable.J1xn0ktl0sW(5690), "") + StringTable.J1xn0ktl0sW(39488));
                            }
                        }
                        // Every paragraph gets a separate bookmark start with its own counter
                        // value. writeText does not touch the counter, so the end marker below
                        // carries the same id.
                        if (obj.Bookmark != "" && obj.Bookmark != null)
                        {
                            hyperlinkRelIndex++;
                            bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, obj.Bookmark.Replace(StringTable.J1xn0ktl0sW(5690), "")));
                        }

                        // With HTML tags, each run is written with its own font, colour and
                        // baseline, and with rel set so writeText adds its extra trailing entry.
                        // The run font is disposed straight after.
                        if (advTextRenderer.HtmlTags)
                            foreach (AdvancedTextRenderer.Line line in para.Lines)
                                foreach (AdvancedTextRenderer.Word word in line.Words)
                                    foreach (AdvancedTextRenderer.Run run in word.Runs)
                                    {
                                        using (Font rf = run.GetFont())
                                        {
                                            writeText(rf, run.Style.Color, run.Text, true, obj.Style.RightToLeft, run.Style.BaseLine, obj.Style.LineHeight, false, testTable);
                                        }
                                    }
                        else
                            for (int i = 0; i < para.Lines.Count; i++)
                            {
                                // Without tags, each whole line is one run in the component's
                                // font. The space flag is true for every line except the last,
                                // which adds a separator between wrapped lines of one paragraph.
                                AdvancedTextRenderer.Line line = para.Lines[i];
                                writeText(font, obj.Style.TextColor, line.Text, false, obj.Style.RightToLeft, AdvancedTextRenderer.BaseLine.Normal, obj.Style.LineHeight,
                                    i < para.Lines.Count - 1 && para.Lines.Count > 1, testTable);
                            }

                        // Closing markers come in reverse order of the openings: bookmark end
                        // first, then the hyperlink close.
                        if (obj.Bookmark != "" && obj.Bookmark != null)
                        {
                            bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
                        }
                        if ((obj.URL != null && obj.URL.Length > 0) || (obj.Hyperlink != null && obj.Hyperlink.Value != null && obj.Hyperlink.Value.Length > 0 &&
                            (obj.Hyperlink.Kind == HyperlinkKind.Bookmark || obj.Hyperlink.Kind == HyperlinkKind.PageNumber)))
                        {
                            bookmark.Append(StringTable.J1xn0ktl0sW(362478));
                        }
                        // Moves the staged paragraph into the caller's builder and starts a new
                        // buffer. Anything already in the buffer on entry therefore also ends up
                        // in this cell's output.
                        builder.Append(bookmark);
                        builder.AppendLine(StringTable.J1xn0ktl0sW(329368));
                        bookmark = new StringBuilder();
                    }

                    // create empty paragraph
                    if (advTextRenderer.Paragraphs.Count == 0)
                    {
                        // Keeps the cell from being empty. The placeholder paragraph uses the font
                        // size computed above.
                        builder.Append(getEmptyParagraph(fs));
                    }
                }
            }
        }

        /// <summary>
        /// Converts an HtmlTextRenderer's paragraphs into paragraph markup and returns it as a
        /// FastString. Each paragraph gets, in order: alignment, optional indents, tab stops, line
        /// spacing, an optional internal link and bookmark, then one run per text run and a drawing
        /// per inline image. When lineBreaks is true, a break entry goes between consecutive lines
        /// of a paragraph; otherwise the lines follow each other directly.
        /// </summary>
        private FastString writeHtmlParagraphs(HtmlTextRenderer renderer, Hyperlink hyperlink, string bookmarkName, bool lineBreaks)
        {
            FastString stream = new FastString();

            // paragraphs
            string textAlign = "";
            // Alignment is read once from the renderer and reused for every paragraph.
            HorzAlign horizalign = renderer.HorzAlign;
            switch (horizalign)
            {
                case HorzAlign.Left:
                    textAlign = StringTable.J1xn0ktl0sW(38966);
                    break;
                case HorzAlign.Right:
                    textAlign = StringTable.J1xn0ktl0sW(39058);
                    break;
                case HorzAlign.Center:
                    textAlign = StringTable.J1xn0ktl0sW(328902);
                    break;
                case HorzAlign.Justify:
                    textAlign = StringTable.J1xn0ktl0sW(328918);
                    break;
            }

            foreach (HtmlTextRenderer.Paragraph para in renderer.Paragraphs)
            {
                stream.Append(StringTable.J1xn0ktl0sW(362510)).Append(Quoted(textAlign)).Append(StringTable.J1xn0ktl0sW(324088));

                // Indents are produced only when the export is a Word2007Export with
                // ParagraphBased set, and the as-casts need that type. The left indent is 4 +
                // DisplayRect.Left × 15, so Left 10 gives 154.
                string ind = "";
                if ((export as Word2007Export).ParagraphBased)
                    ind = ind + StringTable.J1xn0ktl0sW(362930) + QuotedRound(4f + renderer.DisplayRect.Left * 15) + StringTable.J1xn0ktl0sW(5690);
                // The first-line indent uses the same formula with FirstLineIndent, so an indent
                // of 0 still yields 4.
                if ((export as Word2007Export).ParagraphBased)
                    ind = ind + StringTable.J1xn0ktl0sW(362948) + QuotedRound(4f + renderer.ParagraphFormat.FirstLineIndent * 15) + StringTable.J1xn0ktl0sW(5690);

                // The indent element is written only when at least one indent was produced.
                if (ind != "")
                    stream.Append(StringTable.J1xn0ktl0sW(362976) + ind + StringTable.J1xn0ktl0sW(47962));

                // Tab positions are relative steps added to pos one after another. For example,
                // [20, 30] gives stops at 20 and 50, written as 304 and 754.
                float[] tabs = renderer.TabPositions;
                stream.Append(StringTable.J1xn0ktl0sW(362994));
                // In paragraph-based mode, stops are measured from the renderer's left edge, which
                // matches the left indent.
                float pos = 0;
                if ((export as Word2007Export).ParagraphBased)
                    pos = renderer.DisplayRect.Left;
                for (int i = 0; i < tabs.Length; i++)
                {
                    pos += tabs[i];
                    // Cumulative positions of zero or less are dropped. The surrounding tab-list
                    // entries are still written, even if no stop falls between them.
                    if (pos > 0)
                    {
                        stream.Append(StringTable.J1xn0ktl0sW(363014)).Append((int)(4f + pos * 15)).Append(StringTable.J1xn0ktl0sW(363072));
                    }
                }
                stream.Append(StringTable.J1xn0ktl0sW(363084));

                stream.Append(StringTable.J1xn0ktl0sW(363106));

                // Line spacing: Single writes 238, Multiple scales 238 by the multiple (1.5 gives
                // 357), and AtLeast and Exactly both write 20 × LineSpacing × 0.75 truncated (16
                // gives 240) but with different rule entries.
                switch (renderer.ParagraphFormat.LineSpacingType)
                {
                    case LineSpacingType.Single:
                        stream.Append(Quoted(238L));
                        stream.Append(StringTable.J1xn0ktl0sW(329104));
                        break;

                    case LineSpacingType.Multiple:
                        stream.Append(Quoted((int)(238f * renderer.ParagraphFormat.LineSpacingMultiple)));
                        stream.Append(StringTable.J1xn0ktl0sW(329104));
                        break;

                    case LineSpacingType.AtLeast:
                        stream.Append(Quoted((int)(20f * renderer.ParagraphFormat.LineSpacing * 0.75f)));
                        stream.Append(StringTable.J1xn0ktl0sW(363196));
                        break;

                    case LineSpacingType.Exactly:
                        stream.Append(Quoted((int)(20f * renderer.ParagraphFormat.LineSpacing * 0.75f)));
                        stream.Append(StringTable.J1xn0ktl0sW(329144));
                        break;
                }
                stream.Append(StringTable.J1xn0ktl0sW(329186));
                stream.Append(StringTable.J1xn0ktl0sW(329348));

                // Only Bookmark and PageNumber links are opened here. A URL hyperlink passed in
                // produces no link from this method.
                if (hyperlink != null && hyperlink.Value != null && hyperlink.Value.Length > 0)
                {
                    if (hyperlink.Kind == HyperlinkKind.Bookmark || hyperlink.Kind == HyperlinkKind.PageNumber)
                    {
                        stream.Append(StringTable.J1xn0ktl0sW(360432) + hyperlink.Value.Replace(StringTable.J1xn0ktl0sW(5690), "") + StringTable.J1xn0ktl0sW(39488));
                    }
                }
                // Each paragraph gets its own bookmark start with a freshly incremented counter.
                if (bookmarkName != null && bookmarkName != "")
                {
                    hyperlinkRelIndex++;
                    stream.Append(string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, bookmarkName.Replace(StringTable.J1xn0ktl0sW(5690), "")));
                }
                // inLine becomes true after the first line, so a break entry goes between lines
                // and never before the first one.
                bool inLine = false;
                foreach (HtmlTextRenderer.Line line in para.Lines)
                {
                    if (lineBreaks)
                    {
                        if (inLine)
                        {
                            stream.Append(StringTable.J1xn0ktl0sW(363242));
                        }
                        else
                        {
                            inLine = true;
                        }
                    }

                    foreach (HtmlTextRenderer.Word word in line.Words)
                    {
                        foreach (HtmlTextRenderer.Run run in word.Runs)
                        {
                            // Only text runs and image runs produce output; other run kinds are
                            // skipped.
                            if (run is HtmlTextRenderer.RunText)
                            {
                                HtmlTextRenderer.RunText runText = run as HtmlTextRenderer.RunText;
                                // The size has its DPI scaling removed and is doubled, as fs is in
                                // writeTextObjectParagraphs. A run size of 9 × ScreenDpiFX gives
                                // 18.
                                long rs = (long)(runText.Style.Size * 2 / DrawUtils.ScreenDpiFX);
                                bool isItalic = (runText.Style.FontStyle & FontStyle.Italic) == FontStyle.Italic;
                                bool isUnderline = (runText.Style.FontStyle & FontStyle.Underline) == FontStyle.Underline;
                                bool isBold = (runText.Style.FontStyle & FontStyle.Bold) == FontStyle.Bold;

                                stream.Append(StringTable.J1xn0ktl0sW(328502));
                                stream.Append(StringTable.J1xn0ktl0sW(328530) + Quoted(runText.Style.Font.Name) + StringTable.J1xn0ktl0sW(328570) + Quoted(runText.Style.Font.Name) + StringTable.J1xn0ktl0sW(328592) + Quoted(runText.Style.Font.Name) + StringTable.J1xn0ktl0sW(327842));
                                switch (runText.Style.BaseLine)
                                {
                                    case HtmlTextRenderer.BaseLine.Subscript:
                                        stream.Append(StringTable.J1xn0ktl0sW(363282));
                                        break;
                                    case HtmlTextRenderer.BaseLine.Superscript:
                                        stream.Append(StringTable.J1xn0ktl0sW(363350));
                                        break;
                                    case HtmlTextRenderer.BaseLine.Normal:
                                        break;
                                }
                                if (isBold == true)
                                {
                                    stream.Append(StringTable.J1xn0ktl0sW(328608));
                                }
                                if (isItalic == true)
                                {
                                    stream.Append(StringTable.J1xn0ktl0sW(328626));
                                }
                                if (isUnderline == true)
                                {
                                    stream.Append(StringTable.J1xn0ktl0sW(328644) + Quoted(StringTable.J1xn0ktl0sW(328670)) + StringTable.J1xn0ktl0sW(47962));
                                }
                                // The colour is read through run.Style. run and runText refer to
                                // the same object here.
                                stream.Append(StringTable.J1xn0ktl0sW(328686) + getHexColor(run.Style.Color) + StringTable.J1xn0ktl0sW(324088));
                                stream.Append(StringTable.J1xn0ktl0sW(328720) + Quoted(rs) + StringTable.J1xn0ktl0sW(324088));
                                stream.Append(StringTable.J1xn0ktl0sW(328748) + Quoted(rs) + StringTable.J1xn0ktl0sW(324088));

                                // Right-to-left is a renderer-wide setting applied to every run.
                                if (renderer.RightToLeft)
                                {
                                    stream.Append(StringTable.J1xn0ktl0sW(363422));
                                }
                                // A background is written only for colours with alpha above zero.
                                // R, G and B are each formatted with the same string-table format
                                // string, and alpha itself is not written.
                                if (run.Style.BackgroundColor.A > 0)
                                    stream.Append(StringTable.J1xn0ktl0sW(363442)).Append(run.Style.BackgroundColor.R.ToString(StringTable.J1xn0ktl0sW(13894))).Append(run.Style.BackgroundColor.G.ToString(StringTable.J1xn0ktl0sW(13894))).Append(run.Style.BackgroundColor.B.ToString(StringTable.J1xn0ktl0sW(13894))).Append(StringTable.J1xn0ktl0sW(363072));
                                stream.Append(StringTable.J1xn0ktl0sW(328780));
                                // Run text is escaped with HtmlStringReplace before it goes
                                // between the text entries.
                                stream.Append(StringTable.J1xn0ktl0sW(328800)).Append(HtmlStringReplace(runText.Text)).Append(StringTable.J1xn0ktl0sW(328856));
                                stream.Append(StringTable.J1xn0ktl0sW(328872));
                            }
                            else if (run is HtmlTextRenderer.RunImage)
                            {
                                // Inline images are written into the same stream as the text runs
                                // and add their own image parts and relations.
                                writeHtmlImage(run as HtmlTextRenderer.RunImage, stream);
                            }
                        }
                    }
                }

                // Bookmark end and link close are written in reverse order of their openings.
                if (bookmarkName != "" && bookmarkName != null)
                {
                    stream.Append(string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
                }
                if (hyperlink != null && hyperlink.Value != null && hyperlink.Value.Length > 0)
                {
                    if (hyperlink.Kind == HyperlinkKind.Bookmark || hyperlink.Kind == HyperlinkKind.PageNumber)
                    {
                        stream.Append(StringTable.J1xn0ktl0sW(362478));
                    }
                }

                // Each paragraph's closing entry is followed by a line break in the output.
                stream.AppendLine(StringTable.J1xn0ktl0sW(329368));

            }
            // If the renderer has no paragraphs, the returned FastString is empty.
            return stream;
        }

        /// <summary>
        /// Stores an inline HTML image and appends its drawing markup. The bitmap comes from the
        /// run, with ox and oy as its size. The part's file name becomes ImagePart.GetImageName of
        /// the bitmap, so equal images are stored only once, as PNG. Size scaling matches
        /// writeDrawingObject: a width of 37.8 becomes 360000.
        /// </summary>
        private void writeHtmlImage(HtmlTextRenderer.RunImage image, FastString builder)
        {
            // Every image creates a new relation, with id counter + 20, even when its bytes are
            // already stored.
            hyperlinkRelIndex++;
            ImagePart part = new ImagePart(StringTable.J1xn0ktl0sW(347386) + hyperlinkRelIndex.ToString() + StringTable.J1xn0ktl0sW(70724));
            AddRelation(hyperlinkRelIndex + 20, part);

            float ox, oy;
            // The bitmap is disposed at the end of this block. Its PNG copy lives on in the
            // MemoryStream handed to the archive.
            using (Bitmap bitmap = image.GetBitmap(out ox, out oy))
            {
                string imgName = part.GetImageName(bitmap);
                part.SetFileName(Path.Combine(Path.GetDirectoryName(part.FileName), imgName + Path.GetExtension(part.FileName)).Replace(StringTable.J1xn0ktl0sW(45036), StringTable.J1xn0ktl0sW(7108)));

                if (!export.GetZipArchive().FileExists(part.FileName))
                {
                    // The stream is rewound after Save so that AddStream reads from the first
                    // byte.
                    MemoryStream imgStream = new MemoryStream();
                    bitmap.Save(imgStream, ImageFormat.Png);
                    imgStream.Position = 0;
                    export.GetZipArchive().AddStream(part.FileName, imgStream);
                }
            }
            // Values are truncated to long, as in writeDrawingObject.
            long width = (long)(ox * 360000f / 37.8f), height = (long)(oy * 360000f / 37.8f);

            builder.Append(StringTable.J1xn0ktl0sW(363534));
            builder.Append(StringTable.J1xn0ktl0sW(360776)).Append(Quoted(width)).Append(StringTable.J1xn0ktl0sW(360808)).Append(Quoted(height)).Append(StringTable.J1xn0ktl0sW(324088));
            // The drawing ids use the counter value reserved for this image.
            builder.Append(StringTable.J1xn0ktl0sW(360820)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(360850)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(363662));

            builder.Append(StringTable.J1xn0ktl0sW(363736));
            builder.Append(StringTable.J1xn0ktl0sW(361738)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(360850)).Append(Quoted(hyperlinkRelIndex)).Append(StringTable.J1xn0ktl0sW(363662));

            builder.Append(StringTable.J1xn0ktl0sW(364530));
            // The picture is referenced through the rId that AddRelation gave the part.
            builder.Append(StringTable.J1xn0ktl0sW(364760)).Append(Quoted(part.rId)).Append(StringTable.J1xn0ktl0sW(47970));
            builder.Append(StringTable.J1xn0ktl0sW(364796));
            builder.Append(StringTable.J1xn0ktl0sW(365402)).Append(Quoted(width)).Append(StringTable.J1xn0ktl0sW(360808)).Append(Quoted(height)).Append(StringTable.J1xn0ktl0sW(324088));
            builder.Append(StringTable.J1xn0ktl0sW(365426));
        }

        /// <summary>
        /// Returns a one-paragraph placeholder built by formatting fontSize into a string-table
        /// template. Cells with no content use size 1.
        /// </summary>
        private string getEmptyParagraph(int fontSize)
        {
            return string.Format(StringTable.J1xn0ktl0sW(365764), fontSize);
        }

        /// <summary>
        /// Maps the six listed line styles to quoted values. Any other style returns an empty
        /// string, so the attribute gets no quoted value.
        /// </summary>
        private string getBorderStyle(BorderLine line)
        {
            switch (line.Style)
            {
                case LineStyle.Solid:
                    return Quoted(StringTable.J1xn0ktl0sW(328670));
                case LineStyle.Double:
                    return Quoted(StringTable.J1xn0ktl0sW(212346));
                case LineStyle.Dot:
                    return Quoted(StringTable.J1xn0ktl0sW(366158));
                case LineStyle.Dash:
                    return Quoted(StringTable.J1xn0ktl0sW(366174));
                case LineStyle.DashDot:
                    return Quoted(StringTable.J1xn0ktl0sW(366186));
                case LineStyle.DashDotDot:
                    return Quoted(StringTable.J1xn0ktl0sW(366204));
            }

            return "";
        }

        /// <summary>
        /// Maps Top, Center and Bottom to quoted values. Any other value returns an empty string.
        /// </summary>
        private string getVertAlign(VertAlign align)
        {
            switch (align)
            {
                case VertAlign.Top:
                    return Quoted(StringTable.J1xn0ktl0sW(366228));
                case VertAlign.Center:
                    return Quoted(StringTable.J1xn0ktl0sW(328902));
                case VertAlign.Bottom:
                    return Quoted(StringTable.J1xn0ktl0sW(366238));
                default:
                    return "";
            }
        }

        /// <summary>
        /// Angles 90 and 270 map to specific direction values. Every other angle, including 180,
        /// gets the default value. writeTableCell calls this only for non-zero angles.
        /// </summary>
        private string getTextDirection(ExportComponent obj)
        {
            switch (obj.Style.Angle)
            {
                case 90:
                    return Quoted(StringTable.J1xn0ktl0sW(366254));
                case 270:
                    return Quoted(StringTable.J1xn0ktl0sW(366268));
                default:
                    return Quoted(StringTable.J1xn0ktl0sW(366280));
            }
        }

        /// <summary>
        /// Writes one table cell: width, span, borders, merge markers, shading, vertical alignment,
        /// optional text direction and margins, then the content. A null cell stands for an
        /// uncovered grid position and gets only a width and an empty paragraph. A real cell's
        /// width is (Width + 1) × 15 rounded, so 100 gives 1515. A placeholder uses cellWidth + 1,
        /// where cellWidth is already scaled.
        /// </summary>
        private void writeTableCell(ExportComponent cell, int cellWidth, int colSpan, int rowSpan, StringBuilder builder)
        {
            builder.Append(StringTable.J1xn0ktl0sW(330746));
            if (cell != null)
                builder.Append(StringTable.J1xn0ktl0sW(330778)).Append(QuotedRound((cell.Width + 1) * 15)).Append(StringTable.J1xn0ktl0sW(366292));
            else
                builder.Append(StringTable.J1xn0ktl0sW(330778)).Append(Quoted(cellWidth + 1)).Append(StringTable.J1xn0ktl0sW(366292));
            // A horizontal span is written only when colSpan is above 1. writeTableRow then skips
            // the spanned columns.
            if (colSpan > 1)
                builder.Append(StringTable.J1xn0ktl0sW(366328)).Append(Quoted(colSpan)).Append(StringTable.J1xn0ktl0sW(324088));

            if (cell != null)
            {
                // Each enabled border side is written with its style, width × 8 rounded (1.5 gives
                // 12) and colour. Disabled sides are left out.
                Border border = cell.Style.Border;

                // tcBorders
                builder.Append(StringTable.J1xn0ktl0sW(366368));
                if ((border.Lines & BorderLines.Top) != 0)
                {
                    builder.Append(StringTable.J1xn0ktl0sW(366398)).Append(getBorderStyle(border.TopLine)).Append(StringTable.J1xn0ktl0sW(366428)).Append(QuotedRound(8 * border.TopLine.Width)).Append(StringTable.J1xn0ktl0sW(366442)).Append(getHexColor(border.TopLine.Color)).Append(StringTable.J1xn0ktl0sW(324088));
                }
                if ((border.Lines & BorderLines.Left) != 0)
                {
                    builder.Append(StringTable.J1xn0ktl0sW(366488)).Append(getBorderStyle(border.LeftLine)).Append(StringTable.J1xn0ktl0sW(366428)).Append(QuotedRound(8 * border.LeftLine.Width)).Append(StringTable.J1xn0ktl0sW(366442)).Append(getHexColor(border.LeftLine.Color)).Append(StringTable.J1xn0ktl0sW(324088));
                }
                if ((border.Lines & BorderLines.Bottom) != 0)
                {
                    builder.Append(StringTable.J1xn0ktl0sW(366520)).Append(getBorderStyle(border.BottomLine)).Append(StringTable.J1xn0ktl0sW(366428)).Append(QuotedRound(8 * border.BottomLine.Width)).Append(StringTable.J1xn0ktl0sW(366442)).Append(getHexColor(border.BottomLine.Color)).Append(StringTable.J1xn0ktl0sW(324088));
                }
                if ((border.Lines & BorderLines.Right) != 0)
                {
                    builder.Append(StringTable.J1xn0ktl0sW(366556)).Append(getBorderStyle(border.RightLine)).Append(StringTable.J1xn0ktl0sW(366428)).Append(QuotedRound(8 * border.RightLine.Width)).Append(StringTable.J1xn0ktl0sW(366442)).Append(getHexColor(border.RightLine.Color)).Append(StringTable.J1xn0ktl0sW(324088));
                }

                builder.Append(StringTable.J1xn0ktl0sW(366590));

                // shd
                if (rowSpan > 1)
                {
                    // Vertical merges rely on the cell object's span counter, which goes up by one
                    // on every row that reaches the cell. When it reads 0, the start marker is
                    // written; otherwise the continue marker.
                    if (cell.GetSpanCounter() == 0)
                        builder.Append(StringTable.J1xn0ktl0sW(366622));
                    else
                        builder.Append(StringTable.J1xn0ktl0sW(366682));
                    cell.SetSpanCounter(cell.GetSpanCounter() + 1);
                }

                // The text colour is written into the shading markup next to the fill colour.
                string textcolor = getHexColor(cell.Style.TextColor);
                // Solid and glass fills use their colour, and a linear gradient uses its start
                // colour. Transparent colours and other fill types write no shading.
                if (cell.Style.Fill is SolidFill)
                {
                    SolidFill s = cell.Style.Fill as SolidFill;
                    if (s.Color != Color.Transparent)
                        builder.Append(StringTable.J1xn0ktl0sW(366710)).Append(textcolor).Append(StringTable.J1xn0ktl0sW(366772)).Append(getHexColor(s.Color)).Append(StringTable.J1xn0ktl0sW(324088));
                }
                else if (cell.Style.Fill is GlassFill)
                {
                    GlassFill s = cell.Style.Fill as GlassFill;
                    if (s.Color != Color.Transparent)
                        builder.Append(StringTable.J1xn0ktl0sW(366710)).Append(textcolor).Append(StringTable.J1xn0ktl0sW(366772)).Append(getHexColor(s.Color)).Append(StringTable.J1xn0ktl0sW(324088));
                }
                else if (cell.Style.Fill is LinearGradientFill)
                {
                    Color s = (cell.Style.Fill as LinearGradientFill).StartColor;
                    if (s != Color.Transparent)
                        builder.Append(StringTable.J1xn0ktl0sW(366710)).Append(textcolor).Append(StringTable.J1xn0ktl0sW(366772)).Append(getHexColor(s)).Append(StringTable.J1xn0ktl0sW(324088));
                }
                builder.Append(StringTable.J1xn0ktl0sW(366792)).Append(getVertAlign(cell.Style.GetVertAlign())).Append(StringTable.J1xn0ktl0sW(324088));

                // Unrotated cells get no text direction.
                if (cell.Style.Angle != 0)
                {
                    builder.Append(StringTable.J1xn0ktl0sW(366828)).Append(getTextDirection(cell)).Append(StringTable.J1xn0ktl0sW(324088));
                }

                builder.Append(StringTable.J1xn0ktl0sW(366878));
                // tcMar
                builder.Append(StringTable.J1xn0ktl0sW(366900)).Append(Quoted(4 + cell.Style.Padding.Left * 15)).Append(StringTable.J1xn0ktl0sW(330804));
                builder.Append(StringTable.J1xn0ktl0sW(366928)).Append(Quoted(4 + cell.Style.Padding.Right * 15)).Append(StringTable.J1xn0ktl0sW(330804)).Append(StringTable.J1xn0ktl0sW(366958));
            }
            // The counter is not advanced for cells spanning one row. A row-spanning cell reads 1
            // in its first row after the increment above, so content is written there; in later
            // rows it reads 2 or more and an empty paragraph is written instead.
            builder.Append(StringTable.J1xn0ktl0sW(366982));

            if (cell != null && cell.GetSpanCounter() < 2)
            {
                // Cells without a value are written as drawing objects from their picture stream.
                if (cell.IsValueCell())
                {
                    bool hasHTML = false;
                    if (cell.Text != null)
                    {
                        // When the text contains a particular string-table entry, writeText gets
                        // testTable set and inserts raw replacements instead of escaping.
                        if (cell.Text.IndexOf(StringTable.J1xn0ktl0sW(147584)) != -1)
                        {
                            cell.Text = cell.Text;
                            hasHTML = true;
                        }
                    }
                    // Table cells always pass paragraphMode false to the text writer.
                    writeTextObjectParagraphs(cell, builder, false, hasHTML);
                }
                else
                    writeDrawingObject(cell, builder, false);
            }
            else
                builder.Append(getEmptyParagraph(1));

            builder.Append(StringTable.J1xn0ktl0sW(367004));
        }

        /// <summary>
        /// Writes one grid cell on the paragraph route: the cell's shading and margins, then its
        /// content, with no table-cell wrapper, borders or merge markers. The span counter still
        /// advances, so a row-spanning cell's content appears only in its first row. A null cell
        /// writes an empty paragraph of size 1.
        /// </summary>
        private void writeParagraphCell(ExportComponent cell, int cellWidth, int colSpan, int rowSpan, StringBuilder builder)
        {
            if (cell != null)
            {
                if (rowSpan > 1)
                {
                    cell.SetSpanCounter(cell.GetSpanCounter() + 1);
                }

                // Fill colour is chosen as in writeTableCell: the colour of a solid or glass fill,
                // or a gradient's start colour.
                string textcolor = getHexColor(cell.Style.TextColor);
                if (cell.Style.Fill is SolidFill)
                {
                    SolidFill s = cell.Style.Fill as SolidFill;
                    builder.Append(StringTable.J1xn0ktl0sW(366710)).Append(textcolor).Append(StringTable.J1xn0ktl0sW(366772)).Append(getHexColor(s.Color) + StringTable.J1xn0ktl0sW(324088));
                }
                else if (cell.Style.Fill is GlassFill)
                {
                    GlassFill s = cell.Style.Fill as GlassFill;
                    builder.Append(StringTable.J1xn0ktl0sW(366710)).Append(textcolor).Append(StringTable.J1xn0ktl0sW(366772)).Append(getHexColor(s.Color) + StringTable.J1xn0ktl0sW(324088));
                }
                else if (cell.Style.Fill is LinearGradientFill)
                {
                    Color s = (cell.Style.Fill as LinearGradientFill).StartColor;
                    builder.Append(StringTable.J1xn0ktl0sW(366710)).Append(textcolor).Append(StringTable.J1xn0ktl0sW(366772)).Append(getHexColor(s) + StringTable.J1xn0ktl0sW(324088));
                }
                builder.Append(StringTable.J1xn0ktl0sW(367022));
                // tcMar
                builder.Append(StringTable.J1xn0ktl0sW(366900)).Append(Quoted(4 + cell.Style.Padding.Left * 15)).Append(StringTable.J1xn0ktl0sW(330804));
                builder.Append(StringTable.J1xn0ktl0sW(366928)).Append(Quoted(4 + cell.Style.Padding.Right * 15)).Append(StringTable.J1xn0ktl0sW(330804));

                builder.Append(StringTable.J1xn0ktl0sW(367042));
                // Value cells go through writeCellContent, which also handles rich text. Other
                // cells become drawing objects.
                if (cell.GetSpanCounter() < 2)
                {
                    if (cell.IsValueCell())
                        writeCellContent(cell, builder);
                    else
                        writeDrawingObject(cell, builder, true);
                }
            }
            else
                builder.Append(getEmptyParagraph(1));
        }

        /// <summary>
        /// Parses the component's RTF into a document model and appends the converter's DocX markup
        /// to builder. Padding is set to a rectangle with X and Width both 20 × obj.Left and Y and
        /// Height 0; for Left 10, both are 200. Parser and converter are disposed after use.
        /// </summary>
        private void writeRichText(ExportComponent obj, StringBuilder builder)
        {
            using (FastReport.RichTextParser.RTF_DocumentParser parser = new FastReport.RichTextParser.RTF_DocumentParser())
            {
                parser.Load(obj.RichText);
                using (FastReport.Export.OoXML.RTF_ToDocX rtf = new FastReport.Export.OoXML.RTF_ToDocX(parser.Document))
                {
                    Rectangle rect = new Rectangle((int)(20 * obj.Left), 0, (int)(20 * obj.Left), 0);
                    rtf.Padding = rect;
                    builder.Append(rtf.DocX);
                }
            }
        }

        /// <summary>
        /// Chooses how a paragraph-mode cell is written: rich text goes to writeRichText, other
        /// text to writeTextObjectParagraphs with paragraphMode true. testTable is set when the
        /// text contains either of two string-table entries. Null text skips the check and passes
        /// false.
        /// </summary>
        private void writeCellContent(ExportComponent obj, StringBuilder builder)
        {
            if(obj.Text != null)
            {
                bool hasContainer = false;
                if (obj.Text.IndexOf( StringTable.J1xn0ktl0sW(147584) ) != -1 || obj.Text.IndexOf(StringTable.J1xn0ktl0sW(367064)) != -1)
                {
                    obj.Text = obj.Text;
                    hasContainer = true;
                }

                if (!obj.IsRichText)
                    writeTextObjectParagraphs(obj, builder, true, hasContainer);
                else
                    writeRichText(obj, builder);

            }
            else
            {
                if (!obj.IsRichText)
                    writeTextObjectParagraphs(obj, builder, true, false);
                else
                    writeRichText(obj, builder);
            }
        }

        /// <summary>
        /// Writes one grid row. In table mode it emits row properties and one table cell per grid
        /// position, with placeholders for empty positions and at most 63 cells. In paragraph mode
        /// only occupied positions are written, as paragraph cells. When sectionProperties is
        /// given, the row ends with section markup and one column entry per written cell.
        /// Everything is collected in a StringBuilder and written to the stream in a single call.
        /// </summary>
        private void writeTableRow(ExportPage page, int row, Stream stream, bool paragraphMode, string sectionProperties)
        {
            List<int> cellList = new List<int>();
            StringBuilder builder = new StringBuilder(256);
            int cellCount = 0;
            if (!paragraphMode)
            {
                builder.Append(StringTable.J1xn0ktl0sW(330622));

                int rowHeight;

                // The height factor depends on the page's height rule: 14 if the rule equals a
                // particular string-table entry, 14.96 otherwise, and the result is rounded. A row
                // 20 high gives 280 or 299.
                if (page.RowHeightRule == StringTable.J1xn0ktl0sW(226488))
                {
                    rowHeight = (int)Math.Round((page.GetRowY(row + 1) - page.GetRowY(row)) * 14f);
                }
                else
                {
                    rowHeight = (int)Math.Round((page.GetRowY(row + 1) - page.GetRowY(row)) * 14.96f);
                }

                // The rule string itself is written as the attribute value.
                builder.Append(StringTable.J1xn0ktl0sW(330654)).Append(page.RowHeightRule).Append(StringTable.J1xn0ktl0sW(330700)).Append(Quoted(rowHeight)).Append(StringTable.J1xn0ktl0sW(330720));

            }

            // index walks the grid columns. The page's Width counts column edges, so positions run
            // from 0 to Width − 2.
            int index = 0;
            while (index < page.Width - 1)
            {
                // Table mode stops after 63 cells, matching writeTableGrid, which declares at most
                // 63 columns.
                if (cellCount == 63 && !paragraphMode)
                    break;

                // Width of the single column at index, scaled by 15 and rounded. Placeholders use
                // it.
                int cellWidth = (int)Math.Round((page.GetColumnX(index + 1) - page.GetColumnX(index)) * 15, 0);
                // -1 means no component covers this grid position in this row.
                int cellIndex = page.GetCellIndex(index, row);
                if (cellIndex != -1)
                {
                    int x;
                    int y;
                    int colSpan;
                    int rowSpan;
                    // The colSpan and rowSpan reported by the page drive horizontal spans and
                    // vertical merges.
                    page.GetCellBounds(cellIndex, out x, out y, out colSpan, out rowSpan);
                    ExportComponent cell = page.GetComponent(cellIndex);
                    if (paragraphMode)
                    {
                        writeParagraphCell(cell, cellWidth, colSpan, rowSpan, builder);
                    }
                    else
                    {
                        writeTableCell(cell, cellWidth, colSpan, rowSpan, builder);
                        cellCount++;
                    }

                    // Width of all the spanned columns. A cell spanning columns 10 and 15 wide
                    // gives 375. Only occupied positions are recorded.
                    int spanWidth = (int)Math.Round((page.GetColumnX(index + colSpan) - page.GetColumnX(index)) * 15, 0);
                    cellList.Add(spanWidth);
                    index += colSpan;
                }
                else
                {
                    // An uncovered position moves on by one column. Only table mode writes a
                    // placeholder for it.
                    if (!paragraphMode)
                    {
                        writeTableCell(null, cellWidth, 0, 0, builder);
                        cellCount++;
                    }
                    index++;
                }
            }

            // In paragraph mode without sectionProperties, nothing is appended after the cells.
            if (!paragraphMode)
            {
                builder.Append(StringTable.J1xn0ktl0sW(330900));
            }
            else if (sectionProperties != null)
            {
                builder.Append(StringTable.J1xn0ktl0sW(367082));
                builder.Append(sectionProperties);
                // With more than one recorded cell, a column count is written followed by each
                // recorded width. With zero or one, a single fixed entry is written instead.
                if (cellList.Count > 1)
                {
                    builder.AppendFormat(StringTable.J1xn0ktl0sW(367216), cellList.Count);
                    foreach (int width in cellList)
                    {
                        builder.AppendFormat(StringTable.J1xn0ktl0sW(367318), width);
                    }
                    builder.Append(StringTable.J1xn0ktl0sW(367382));
                }
                else
                {
                    builder.Append(StringTable.J1xn0ktl0sW(367404));
                }
                builder.Append(StringTable.J1xn0ktl0sW(367450));
            }
            ExportUtils.Write(stream, builder.ToString());
        }

        /// <summary>
        /// Declares the grid columns: one entry per gap between adjacent column edges, at most 63.
        /// Each width is multiplied by 15, rounded, and formatted with two decimals. Edges at 0, 10
        /// and 25 give 150 and 225.
        /// </summary>
        private void writeTableGrid(ExportPage page, Stream stream)
        {

            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330514));
            for (int i = 1; i < page.Width && i < 64; i++)
            {
                float size = (float)Math.Round((page.GetColumnX(i) - page.GetColumnX(i - 1)) * 15);
                ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330540) + Quoted(ExportUtils.FloatToString(size, 2)) + StringTable.J1xn0ktl0sW(324088));
            }
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330574));
        }

        /// <summary>
        /// Appends a line to the shared buffer. WritePageSetup uses it for section and page-break
        /// markup.
        /// </summary>
        internal void AppendLine(string line)
        {
            bookmark.AppendLine(line);
        }
        /// <summary>
        /// Writes one grid page and, unless suppressSection is set, its section properties. In
        /// table mode the rows are wrapped in a table, preceded by a header line, the drawing block
        /// and the grid; in paragraph mode the rows are written bare. A page that is not last ends
        /// with a section break unless disableSectionBreak is set. The last page writes the
        /// document's final section properties.
        /// </summary>
        internal void WritePageSection(ExportPage page, bool isLastPage, Stream stream, bool paragraphBased, bool suppressSection, bool disableSectionBreak)
        {
            if (!paragraphBased)
            {
                ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(329384));
                writeDrawing(stream, page);
                writeTableGrid(page, stream);
            }
            // Rows 0 to Height − 2 are written, because the page's Height counts row edges.
            for (int index = 0; index < page.Height - 1; index++)
            {
                writeTableRow(page, index, stream, paragraphBased, null);
            }
            if (!paragraphBased)
            {
                ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(330602));
            }

            if (!suppressSection)
            {
                // Sizes are converted as (value × 567 + 4) / 10, using integer division after
                // truncation, so a width of 210 gives 11907. Top and bottom margins use 530
                // instead, so a top margin of 10 gives 530. paragraphBased is passed as the
                // watermark-layout flag.
                PageSetup pageSetup = new PageSetup(page.Landscape,
                    (long)(page.GetPageWidth(0) * 567f + 4) / 10, (long)(page.GetPageHeight(0) * 567f + 4) / 10,
                    (long)(page.GetTopMargin(0) * 530f + 4) / 10, (long)(page.GetBottomMargin(0) * 530f + 4) / 10,
                    (long)(page.GetLeftMargin(0) * 567f + 4) / 10, (long)(page.GetRightMargin(0) * 567f + 4) / 10,
                    paragraphBased, suppressSection);
                // In table mode, pages that are not last get an extra entry between the closed
                // table and the section break.
                if (!isLastPage && !paragraphBased) {
                    ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367504));
                }
                // BuildSectionProperties is called here to test for content and again below to
                // write it. It returns an empty string only for a suppressed setup, and each call
                // also records the setup in currentPageSetup.
                if (!string.IsNullOrEmpty(BuildSectionProperties(pageSetup)))
                {
                    if (!isLastPage)
                    {
                        if (!disableSectionBreak)
                        {
                            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367732));
                            ExportUtils.WriteLine(stream, BuildSectionProperties(pageSetup));
                            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367450));
                        }
                    }
                    else
                    {
                        // the body's last paragraph stands before its final section properties
                        if (!paragraphBased)
                        {
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(328888));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(360570));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(369030));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(369048));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(369108));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(369150));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(328780));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(369196));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(328872));
                            ExportUtils.Write(stream, StringTable.J1xn0ktl0sW(329368));
                        }
                        // The final section properties are written once, after the last page,
                        // between their own opening and closing entries.
                        ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367780));
                        ExportUtils.WriteLine(stream, BuildSectionProperties(pageSetup));
                        ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367804));
                    }
                }
            }
        }
        /// <summary>
        /// Writes a whole grid export as this part's XML. After the header lines, each page is
        /// preceded by an empty bookmark named by its 1-based page number and then passed to
        /// WritePageSection. The stream is stored in the zip under FileName, and the part's
        /// relations are created afterwards, so every relation must be added before that point.
        /// </summary>
        internal void ExportPages(Word2007Export wordExport, List<ExportPage> pages)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(323004));
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(367830));
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(369010));
            int pageNumber = 0;
            foreach (ExportPage page in pages)
            {
                pageNumber++;
                // The page bookmark takes a new counter value as its id, and its start and end are
                // written back to back.
                hyperlinkRelIndex++;
                ExportUtils.WriteLine(memoryStream, string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, pageNumber));
                ExportUtils.WriteLine(memoryStream, string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
                // A page counts as last when it is the final page, or when it is next to last and
                // the final page has no components. With 5 pages and an empty fifth, pages 4 and 5
                // both get the last-page treatment. pages[pageNumber] is the next page because
                // pageNumber is already 1-based.
                WritePageSection(page, pageNumber == pages.Count || (pageNumber + 1 == pages.Count && pages[pageNumber].GetComponentCount() == 0), memoryStream, wordExport.ParagraphBased, false, wordExport.DisableSectionBreak);
            }
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(369224));
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(369246));
            // Rewinds so that AddStream stores the whole document from the first byte.
            memoryStream.Position =  0;
            wordExport.GetZipArchive().AddStream(ExportUtils.NormalizeZipPath(FileName), memoryStream);
            // Called after storing, so relations added while the pages were written are included.
            CreateRelationForPage(wordExport);
        }
        /// <summary>
        /// Builds the section-property markup for one setup and records the setup as
        /// currentPageSetup, even when the result is empty. A suppressed setup yields an empty
        /// string. Otherwise up to two watermark-related entries come first, then page size and
        /// margins. In portrait, the two extra margin values repeat top and bottom; in landscape,
        /// an orientation attribute is added and those two values are fixed at 304. The last margin
        /// value is always 0.
        /// </summary>
        internal string BuildSectionProperties(PageSetup pageSetup)
        {
            StringBuilder builder = new StringBuilder();
            currentPageSetup = pageSetup;
            if (!pageSetup.SuppressSection)
            {
                // An explicit watermark layout writes both entries. Otherwise an enabled watermark
                // on the first prepared page writes the first entry, and the second one only when
                // the export is matrix-based.
                if (pageSetup.UseWatermarkLayout)
                {
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369276));
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369378));
                }
                else if (export.Report.PreparedPages.GetPage(0).Watermark.Enabled)
                {
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369276));
                    // This path needs export to be a Word2007Export.
                    if (((export as Word2007Export)).MatrixBased)
                        builder.AppendLine(StringTable.J1xn0ktl0sW(369378));
                }
                if (!pageSetup.IsLandscape)
                {
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369480) + Quoted(pageSetup.PageWidth) + StringTable.J1xn0ktl0sW(369508) + Quoted(pageSetup.PageHeight) + StringTable.J1xn0ktl0sW(47962));
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369522) + Quoted(pageSetup.TopMargin) + StringTable.J1xn0ktl0sW(329306) + Quoted(pageSetup.RightMargin) + StringTable.J1xn0ktl0sW(369556) + Quoted(pageSetup.BottomMargin) + StringTable.J1xn0ktl0sW(329328) + Quoted(pageSetup.LeftMargin) + StringTable.J1xn0ktl0sW(369580) + Quoted(pageSetup.TopMargin) + StringTable.J1xn0ktl0sW(369604) +
                        Quoted(pageSetup.BottomMargin) + StringTable.J1xn0ktl0sW(369628) + Quoted(0L) + StringTable.J1xn0ktl0sW(47962));
                }
                else
                {
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369480) + Quoted(pageSetup.PageWidth) + StringTable.J1xn0ktl0sW(369508) + Quoted(pageSetup.PageHeight) + StringTable.J1xn0ktl0sW(369652) + Quoted(StringTable.J1xn0ktl0sW(369674)) + StringTable.J1xn0ktl0sW(47962));
                    builder.AppendLine(StringTable.J1xn0ktl0sW(369522) + Quoted(pageSetup.TopMargin) + StringTable.J1xn0ktl0sW(329306) + Quoted(pageSetup.RightMargin) + StringTable.J1xn0ktl0sW(369556) + Quoted(pageSetup.BottomMargin) + StringTable.J1xn0ktl0sW(329328) + Quoted(pageSetup.LeftMargin) + StringTable.J1xn0ktl0sW(369580) +
                        Quoted(304L) + StringTable.J1xn0ktl0sW(369604) + Quoted(304L) + StringTable.J1xn0ktl0sW(369628) + Quoted(0L) + StringTable.J1xn0ktl0sW(47962));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Builds section properties from export-wide page settings instead of a PageSetup, with
        /// the same conversion as WritePageSection, so a width of 210 gives 11907. Paragraph-based
        /// exports always get both watermark-related entries. Unlike BuildSectionProperties, it
        /// leaves currentPageSetup unchanged.
        /// </summary>
        internal string BuildDocumentSectionProperties(Word2007Export wordExport)
        {
            StringBuilder builder = new StringBuilder();
            long width = (long)(wordExport.PageWidth * 567f + 4) / 10, height = (long)(wordExport.PageHeight * 567f + 4) / 10,
                topMargin = (long)(wordExport.TopMargin * 530f + 4) / 10, bottomMargin = (long)(wordExport.BottomMargin * 530f + 4) / 10,
                leftMargin = (long)(wordExport.LeftMargin * 567f + 4) / 10, rightMargin = (long)(wordExport.RightMargin * 567f + 4) / 10;

            if (wordExport.ParagraphBased)
            {
                builder.AppendLine(StringTable.J1xn0ktl0sW(369276));
                builder.AppendLine(StringTable.J1xn0ktl0sW(369378));
            }
            if (!wordExport.Landscape)
            {
                builder.AppendLine(StringTable.J1xn0ktl0sW(369480) + Quoted(width) + StringTable.J1xn0ktl0sW(369508) + Quoted(height) + StringTable.J1xn0ktl0sW(47962));
                builder.AppendLine(StringTable.J1xn0ktl0sW(369522) + Quoted(topMargin) + StringTable.J1xn0ktl0sW(329306) + Quoted(rightMargin) + StringTable.J1xn0ktl0sW(369556) + Quoted(bottomMargin) + StringTable.J1xn0ktl0sW(329328) + Quoted(leftMargin) + StringTable.J1xn0ktl0sW(369580) + Quoted(topMargin) + StringTable.J1xn0ktl0sW(369604) +
                    Quoted(bottomMargin) + StringTable.J1xn0ktl0sW(369628) + Quoted(0L) + StringTable.J1xn0ktl0sW(47962));
            }
            else
            {
                builder.AppendLine(StringTable.J1xn0ktl0sW(369480) + Quoted(width) + StringTable.J1xn0ktl0sW(369508) + Quoted(height) + StringTable.J1xn0ktl0sW(369652) + Quoted(StringTable.J1xn0ktl0sW(369674)) + StringTable.J1xn0ktl0sW(47962));
                builder.AppendLine(StringTable.J1xn0ktl0sW(369522) + Quoted(topMargin) + StringTable.J1xn0ktl0sW(329306) + Quoted(rightMargin) + StringTable.J1xn0ktl0sW(369556) + Quoted(bottomMargin) + StringTable.J1xn0ktl0sW(329328) + Quoted(leftMargin) + StringTable.J1xn0ktl0sW(369580) +
                    Quoted(304L) + StringTable.J1xn0ktl0sW(369604) + Quoted(304L) + StringTable.J1xn0ktl0sW(369628) + Quoted(0L) + StringTable.J1xn0ktl0sW(47962));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Appends an empty bookmark named by pageNumber to the shared buffer, with a fresh counter
        /// value as its id. This is the band-route counterpart of the page bookmarks that
        /// ExportPages writes.
        /// </summary>
        internal void WritePageStart(ReportPage page, int pageNumber, bool isFirst, bool disableSectionBreak)
        {
            hyperlinkRelIndex++;
            bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, pageNumber));
            bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
        }

        /// <summary>
        /// Starts a new report page on the band route; skip suppresses all output. If size, margins
        /// or orientation differ from currentPageSetup, it appends a section break with the new
        /// settings (unless disabled) and a page break (unless noPageBreak), then a closing entry,
        /// and makes the new setup current. If they match, only a page break is appended, unless
        /// noPageBreak is set.
        /// </summary>
        internal void WritePageSetup(ReportPage page, bool skip, bool noPageBreak, bool disableSectionBreak)
        {
            if (!skip)
            {
                // Width and height are in report units and are first divided by Units.Millimeters;
                // margins are used as they are. The rest of the conversion matches
                // WritePageSection.
                PageSetup sectionProps = new PageSetup(page.Landscape,
                    (long)(page.Width * 567.0f / Units.Millimeters + 4) / 10, (long)(page.Height * 567.0f / Units.Millimeters + 4) / 10,
                    (long)(page.TopMargin * 530f + 4) / 10, (long)(page.BottomMargin * 530f + 4) / 10,
                    (long)(page.LeftMargin * 567f + 4) / 10, (long)(page.RightMargin * 567f + 4) / 10,
                    false, false);
                // Struct equality compares every field. Before any setup is recorded, the field
                // holds the default value, so the first page with a non-zero size always starts a
                // new section.
                if (!sectionProps.Equals(currentPageSetup))
                {
                    if (!disableSectionBreak)
                    {
                        this.AppendLine(StringTable.J1xn0ktl0sW(369696));
                        this.AppendLine(this.BuildSectionProperties(sectionProps));
                        this.AppendLine(StringTable.J1xn0ktl0sW(369756));
                    }
                    if (!noPageBreak)
                    {
                        this.AppendLine(StringTable.J1xn0ktl0sW(369798) + Quoted(StringTable.J1xn0ktl0sW(6872)) + StringTable.J1xn0ktl0sW(324088));
                    }
                    this.AppendLine(StringTable.J1xn0ktl0sW(369828));
                    // Updated even when the section break was suppressed, so the next page is
                    // compared with this one.
                    currentPageSetup = sectionProps;
                }
                else
                {
                    if(!noPageBreak)
                        this.AppendLine(StringTable.J1xn0ktl0sW(369854) + Quoted(StringTable.J1xn0ktl0sW(6872)) + StringTable.J1xn0ktl0sW(369906));
                }
            }
        }

        /// <summary>
        /// Appends paragraph properties for one of a frame's paragraphs to the shared buffer:
        /// spacing, optional borders, optional indents, alignment and font size. Non-text
        /// components get a default alignment entry, size 12 and fixed spacing. isFirst and isLast
        /// decide which paragraph receives the top and bottom padding.
        /// </summary>
        internal void WriteParagraphProperties(ReportComponentBase obj, bool isFirst, bool isLast)
        {
            string h = StringTable.J1xn0ktl0sW(369938);
            float fs = 12;
            TextObject textObj = (obj is TextObject) ? obj as TextObject : null;
            if (obj is TextObject)
            {
                switch (textObj.HorzAlign)
                {
                    case HorzAlign.Left: h = StringTable.J1xn0ktl0sW(38966); break;
                    case HorzAlign.Right: h = StringTable.J1xn0ktl0sW(39058); break;
                    case HorzAlign.Center: h = StringTable.J1xn0ktl0sW(328902); break;
                    case HorzAlign.Justify: h = StringTable.J1xn0ktl0sW(328918); break;
                }
                // The text size is doubled, so font size 10 gives 20.
                fs = 2 * (textObj.Font.Size);
            }
            // Fixed line value for this route. writeTextObjectParagraphs uses 238.
            long lineSpacing = 240;
            bookmark.Append(StringTable.J1xn0ktl0sW(369948));
            if (obj is TextObject)
            {
                TextObject textObj2 = obj as TextObject;
                // Bottom padding goes only on the last paragraph and top padding only on the
                // first, converted as × 1440 / ScreenDpi. Padding 2 at 96 gives 30.
                bookmark.Append(isLast ? Quoted(textObj2.Padding.Bottom * 1440 / DrawUtils.ScreenDpi) : Quoted(0L));
                if (isFirst)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(370014) + Quoted(textObj2.Padding.Top * 1440 / DrawUtils.ScreenDpi));
                }
            }
            else
            {
                bookmark.Append(StringTable.J1xn0ktl0sW(370038));
            }
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(329084) + Quoted(lineSpacing) + StringTable.J1xn0ktl0sW(370048));

            // writeFrame clears Border.Lines after drawing a uniform border as the frame stroke,
            // so in that case no paragraph borders are written here.
            if (obj.Border.Lines != BorderLines.None)
            {
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(370092));
                // Format template with three slots: side, width × 8 and colour. A side is written
                // only when it is enabled and its width is above 0; width 0.5 gives 4.
                string bordrt = StringTable.J1xn0ktl0sW(370112);

                if ((obj.Border.Lines & BorderLines.Top) != 0 && obj.Border.TopLine.Width > 0)
                {
                    bookmark.AppendFormat(bordrt, StringTable.J1xn0ktl0sW(366228), (obj.Border.TopLine.Width) * 8, getHexColor(obj.Border.TopLine.Color));
                }
                if ((obj.Border.Lines & BorderLines.Bottom) != 0 && obj.Border.BottomLine.Width > 0)
                {
                    bookmark.AppendFormat(bordrt, StringTable.J1xn0ktl0sW(366238), (obj.Border.BottomLine.Width) * 8, getHexColor(obj.Border.BottomLine.Color));
                }
                if ((obj.Border.Lines & BorderLines.Left) != 0 && obj.Border.LeftLine.Width > 0)
                {
                    bookmark.AppendFormat(bordrt, StringTable.J1xn0ktl0sW(38966), (obj.Border.LeftLine.Width) * 8, getHexColor(obj.Border.LeftLine.Color));
                }
                if ((obj.Border.Lines & BorderLines.Right) != 0 && obj.Border.RightLine.Width > 0)
                {
                    bookmark.AppendFormat(bordrt, StringTable.J1xn0ktl0sW(39058), (obj.Border.RightLine.Width) * 8, getHexColor(obj.Border.RightLine.Color));
                }
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(370232));
            }
            if (obj is TextObject)
            {
                // Padding in report units is converted to millimetres and multiplied by 56.7, so
                // padding equal to one millimetre gives 56.7, rounded when written. Indents are
                // written only when either side is positive.
                float leftPadding = (obj as TextObject).Padding.Left / Units.Millimeters * 56.7f;
                float rightPadding = (obj as TextObject).Padding.Right / Units.Millimeters * 56.7f;
                if (leftPadding > 0 || rightPadding > 0)
                {
                    bookmark.AppendLine(StringTable.J1xn0ktl0sW(362562) + QuotedRound(leftPadding) + StringTable.J1xn0ktl0sW(329306) + QuotedRound(rightPadding) + StringTable.J1xn0ktl0sW(47962));
                }
            }
            // Alignment and font size close the properties. The size appears twice, rounded.
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(370254) + Quoted(h) + StringTable.J1xn0ktl0sW(370282) + QuotedRound(fs) + StringTable.J1xn0ktl0sW(370330) + QuotedRound(fs) + StringTable.J1xn0ktl0sW(370366));
        }
        #region Text methods
        /// <summary>
        /// Appends one text run to the shared buffer, with font, colour, size, style flags and
        /// direction. With testTable set, two string-table substrings are replaced by raw markup
        /// built from the same font, colour and size, and the text is not escaped. Otherwise a
        /// trailing match of a particular string-table entry is cut off and written after the run
        /// text, any other matches are replaced, and the text is escaped. Null text writes nothing.
        /// </summary>
        void writeText(Font font, Color color, string text, bool rel, bool RTL, AdvancedTextRenderer.BaseLine baseLine, float lineheight, bool space, bool testTable)
        {
            // Size as in writeTextObjectParagraphs: a font of 12 × ScreenDpiFX gives 24.
            long size = (long)(font.Size * 2 / DrawUtils.ScreenDpiFX);

            if (text != null)
            {
                bookmark.Append(StringTable.J1xn0ktl0sW(328502));
                // The font name fills four attributes.
                bookmark.Append(StringTable.J1xn0ktl0sW(328530) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(328570) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(328592) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(370406) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(327842));
                switch (baseLine)
                {
                    case AdvancedTextRenderer.BaseLine.Subscript:
                        // Sub- and superscript runs divide the size by 0.6. With ScreenDpiFX 1, a
                        // font of 6 gives 20 instead of 12.
                        size = (long)(font.Size * 2 / DrawUtils.ScreenDpiFX / 0.6);
                        bookmark.Append(StringTable.J1xn0ktl0sW(363282));
                        break;
                    case AdvancedTextRenderer.BaseLine.Superscript:
                        size = (long)(font.Size * 2 / DrawUtils.ScreenDpiFX / 0.6);
                        bookmark.Append(StringTable.J1xn0ktl0sW(363350));
                        break;
                    case AdvancedTextRenderer.BaseLine.Normal:
                        break;
                }
                if (font.Bold == true)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(328608));
                }
                if (font.Italic == true)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(328626));
                }
                if (font.Underline == true)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(328644) + Quoted(StringTable.J1xn0ktl0sW(328670)) + StringTable.J1xn0ktl0sW(47962));
                }
                // Strikeout is written on this path only; writeHtmlParagraphs does not write it.
                if (font.Strikeout == true)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(370434) + Quoted(StringTable.J1xn0ktl0sW(20014)) + StringTable.J1xn0ktl0sW(47962));
                }
                bookmark.Append(StringTable.J1xn0ktl0sW(328686) + getHexColor(color) + StringTable.J1xn0ktl0sW(324088));
                bookmark.Append(StringTable.J1xn0ktl0sW(328720) + Quoted(size) + StringTable.J1xn0ktl0sW(324088));
                bookmark.Append(StringTable.J1xn0ktl0sW(328748) + Quoted(size) + StringTable.J1xn0ktl0sW(324088));

                if (RTL)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(363422));
                }
                bookmark.Append(StringTable.J1xn0ktl0sW(328780));
                // The replacement markup repeats the font name, colour and size computed above.
                // The text is inserted without HtmlStringReplace.
                if (testTable)
                {
                    text = text.Replace(StringTable.J1xn0ktl0sW(367064), StringTable.J1xn0ktl0sW(370470));
                    text = text.Replace(StringTable.J1xn0ktl0sW(147584), StringTable.J1xn0ktl0sW(370790) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(328570) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(328592) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(370406) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(370892) + getHexColor(color) + StringTable.J1xn0ktl0sW(370948) + Quoted(size) + StringTable.J1xn0ktl0sW(370996) + Quoted(size) + StringTable.J1xn0ktl0sW(371048) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(328570) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(328592) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(370406) + Quoted(font.Name) + StringTable.J1xn0ktl0sW(370892) + getHexColor(color) + StringTable.J1xn0ktl0sW(370948) + Quoted(size) + StringTable.J1xn0ktl0sW(370996) + Quoted(size) + StringTable.J1xn0ktl0sW(371368));
                    bookmark.Append(StringTable.J1xn0ktl0sW(371628)).Append(text).Append(StringTable.J1xn0ktl0sW(328856));
                }
                else
                {
                    string sp = "";
                    // A matching suffix is removed from the run text, and its replacement sp is
                    // appended after the text's closing entry instead of inside it.
                    if (text.EndsWith(StringTable.J1xn0ktl0sW(11636)))
                    {
                        text = text.Remove((text.Length - 1));
                        sp = StringTable.J1xn0ktl0sW(371642);
                    }
                    bookmark.Append(StringTable.J1xn0ktl0sW(371628)).Append(HtmlStringReplace(text).Replace(StringTable.J1xn0ktl0sW(11636), StringTable.J1xn0ktl0sW(371662))).Append( StringTable.J1xn0ktl0sW(328856) + sp);
                }
                bookmark.Append(StringTable.J1xn0ktl0sW(328872));
                // space adds an entry after the run, which is used between wrapped lines. rel adds
                // another entry, which is used for HTML-tag runs.
                if (space)
                    bookmark.Append(StringTable.J1xn0ktl0sW(371704));
                if (rel)
                    bookmark.Append(StringTable.J1xn0ktl0sW(371722));
            }
        }
        #endregion

        /// <summary>
        /// Appends the paragraph-closing entry followed by a newline. writeFrame calls this after
        /// each paragraph's runs.
        /// </summary>
        internal void EndParagraph()
        {
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(329368));
        }

        /// <summary>
        /// Appends a tab entry at the rounded position. writeFrame uses it when a paragraph's first
        /// line starts with a tab character.
        /// </summary>
        private void writeTab(float position)
        {
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(371832) + QuotedRound(position) + StringTable.J1xn0ktl0sW(371888));
        }

        /// <summary>
        /// Writes a table as a background frame, then one frame per visible cell, then a second
        /// frame carrying the table border. Cells covered by another cell's span are skipped. Each
        /// remaining cell's Left and Top are overwritten with its offset inside the table, built up
        /// from column widths and row heights, so this call changes the table's cells. The frame is
        /// a temporary TextObject disposed at the end.
        /// </summary>
        private void writeTable(FastReport.Table.TableBase table)
        {
            using (TextObject frame = new TextObject())
            {
                frame.Left = table.AbsLeft;
                frame.Top = table.AbsTop;
                float width = 0;
                // The frame width is the sum of the first row's cell widths, capped at
                // table.Width. A table with no rows gives 0.
                if (table.RowCount != 0)
                {
                    for (int col = 0; col < table.ColumnCount; col++)
                    {
                        width += table[col, 0].Width;
                    }
                }
                frame.Width = width < table.Width ? width : table.Width;
                frame.Height = table.Height;
                frame.Fill = table.Fill;
                frame.Text = "";
                // The background frame is written first, so the cells come after it in the buffer.
                writeFrame(frame, null);
                float left = 0;
                for (int col = 0; col < table.Columns.Count; col++)
                {
                    float top = 0;
                    for (int row = 0; row < table.RowCount; row++)
                    {
                        if (!table.IsInsideSpan(table[col, row]))
                        {
                            FastReport.Table.TableCell cell = table[col, row];
                            // Offsets are relative to the table: the third column of a table whose
                            // first two columns are 30 and 40 wide gets Left 70.
                            cell.Left = left;
                            cell.Top = top;
                            writeFrame(cell, null);
                        }
                        // top advances for every row, including rows whose cell was skipped, so
                        // positions stay aligned to the grid.
                        top += table.Rows[row].Height;
                    }
                    left += table.Columns[col].Width;
                }
                // The closing frame swaps the table fill for a new SolidFill, takes the table
                // border, and is written after all cells.
                frame.Fill = new SolidFill();
                frame.Border = table.Border;
                writeFrame(frame, null);
            }
        }

        /// <summary>
        /// Writes a band's fill and border as an empty frame covering the band. A band with neither
        /// produces nothing.
        /// </summary>
        private void writeBandBackground(BandBase band)
        {
            if (band.HasFill || band.HasBorder)
            {
                using (TextObject frame = new TextObject())
                {
                    frame.Left = band.AbsLeft;
                    frame.Top = band.AbsTop;
                    frame.Width = band.Width;
                    frame.Height = band.Height;
                    frame.Fill = band.Fill;
                    frame.Border = band.Border;
                    frame.Text = "";
                    writeFrame(frame, null);
                }
            }
        }

        /// <summary>
        /// Starts with an empty buffer, an empty image cache and the counter at zero.
        /// </summary>
        public WordXmlExporter(OOExportBase export)
        {
            this.export = export;
            bookmark = new StringBuilder();
            imageParts = new Dictionary<String, ImagePart>();
            hyperlinkRelIndex = 0;
        }

        /// <summary>
        /// Renders a check box picture once for each name and checked state. A repeated key finds
        /// the cached part and appends nothing more.
        /// </summary>
        private void writeCheckBox(CheckBoxObject checkBox)
        {
            ImagePart part;
            string key = checkBox.Name + checkBox.Checked.ToString();
            if (!imageParts.ContainsKey(key))
            {
                part = writePicture(checkBox, StringTable.J1xn0ktl0sW(371912));
                imageParts.Add(key, part);
            }
            else
            {
                part = imageParts[key];
            }
        }

        /// <summary>
        /// Writes the fixed opening lines of the band-route body, before the buffer is flushed.
        /// </summary>
        private void writeBodyStart(MemoryStream stream)
        {
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(371964));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372186));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372296));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372328));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372552));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372616));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372296));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372794));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373002));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373068));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373096));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373140));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373194));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373254));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373284));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373824));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373850));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373946));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(372296));
        }

        /// <summary>
        /// Writes the fixed page-border block that is used when the export has border lines.
        /// </summary>
        private void writePageBorders(MemoryStream stream)
        {
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(373974));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374044));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374168));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374294));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374424));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374552));
        }

        /// <summary>
        /// Writes the document's closing section from currentPageSetup, so it repeats the last
        /// layout recorded by WritePageSetup or BuildSectionProperties. Optional page borders
        /// follow, then two fixed values, 304 and 360.
        /// </summary>
        private void writeFinalSection(Word2007Export wordExport, MemoryStream stream)
        {
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367780));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374584));
            ExportUtils.Write(stream, BuildSectionProperties(currentPageSetup));
            if (wordExport.Border.Lines != BorderLines.None)
            {
                writePageBorders(stream);
            }
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374644) + Quoted(304L) + StringTable.J1xn0ktl0sW(47962));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(374680) + Quoted(360L) + StringTable.J1xn0ktl0sW(47962));
            ExportUtils.WriteLine(stream, StringTable.J1xn0ktl0sW(367804));
        }

        /// <summary>
        /// Appends a rich-text component as a positioned frame whose content is the component's RTF
        /// converted by RTF_ToDocX. PageNumber and Bookmark hyperlinks that have a value add an
        /// internal link. Position and size are appended as the raw AbsLeft, AbsTop, Width and
        /// Height values.
        /// </summary>
        private void writeRichObject(RichObject rich)
        {
            bookmark.Append(StringTable.J1xn0ktl0sW(374730)).Append(StringTable.J1xn0ktl0sW(374816)).Append(Quoted(rich.Name));
            if (rich.Hyperlink.Value != null && rich.Hyperlink.Value.Length > 0)
            {
                if (rich.Hyperlink.Kind == HyperlinkKind.PageNumber || rich.Hyperlink.Kind == HyperlinkKind.Bookmark)
                {
                    bookmark.Append(StringTable.J1xn0ktl0sW(374842)).Append(StringTable.J1xn0ktl0sW(328484) + rich.Hyperlink.Value.Replace(StringTable.J1xn0ktl0sW(5690), "") + StringTable.J1xn0ktl0sW(6402));
                }
            }
            bookmark.Append(StringTable.J1xn0ktl0sW(374856)).Append(rich.AbsLeft).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(374936)).Append(rich.AbsTop).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(374962)).Append(rich.Width).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(374978)).Append(rich.Height).Append(StringTable.J1xn0ktl0sW(374996)).Append(StringTable.J1xn0ktl0sW(375028)).Append(StringTable.J1xn0ktl0sW(375086));
            using (FastReport.RichTextParser.RTF_DocumentParser rtf = new FastReport.RichTextParser.RTF_DocumentParser())
            {
                rtf.Load(rich.Text);
                using (FastReport.Export.OoXML.RTF_ToDocX rObj = new FastReport.Export.OoXML.RTF_ToDocX(rtf.Document))
                {
                    bookmark.Append(rObj.DocX);
                }
            }
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(375120)).AppendLine(StringTable.J1xn0ktl0sW(375180)).Append(StringTable.J1xn0ktl0sW(375202));
        }

        /// <summary>
        /// Appends a positioned frame for a component: name, optional hyperlink, bounds, vertical
        /// alignment, fill, stroke, optional shadow and, for text components, its paragraphs.
        /// fillXml is picture markup from writePicture. When it is null, a non-solid fill is
        /// rendered into a new image part and referenced instead. Text is laid out inside the
        /// padded bounds, by HtmlTextRenderer for HTML paragraphs and by AdvancedTextRenderer
        /// otherwise.
        /// </summary>
        private void writeFrame(ReportComponentBase obj, string fillXml)
        {
            string textAlign = "";
            // Vertical alignment applies only to text components; for others it stays empty.
            if (obj is TextObject)
            {
                switch ((obj as TextObject).VertAlign)
                {
                    case VertAlign.Top: textAlign = StringTable.J1xn0ktl0sW(366228); break;
                    case VertAlign.Center: textAlign = StringTable.J1xn0ktl0sW(34490); break;
                    case VertAlign.Bottom: textAlign = StringTable.J1xn0ktl0sW(366238); break;
                }
            }

            string colorfil = "";
            string sh = "";

            // A visible solid fill becomes a colour attribute. A transparent one writes a no-fill
            // entry, unless picture markup was supplied.
            if (obj.Fill is SolidFill)
            {
                SolidFill s = obj.Fill as SolidFill;
                if (!s.IsTransparent)
                    colorfil = StringTable.J1xn0ktl0sW(375236) + getHexColor(s.Color) + StringTable.J1xn0ktl0sW(5690);
                else
                {
                    if (fillXml == null)
                        sh = StringTable.J1xn0ktl0sW(375260);

                }
            }
            else
            {
                // Picture markup may only be combined with a solid or texture fill; any other fill
                // raises an exception. With a texture fill, the rendered fill image replaces the
                // supplied markup.
                if (fillXml != null && !(obj.Fill is TextureFill))
                    throw new System.Exception(StringTable.J1xn0ktl0sW(375286));
                // The relation id is 20 plus the new counter value, as for every other image part.
                int rid = 20 + ++hyperlinkRelIndex;
                string extension = StringTable.J1xn0ktl0sW(34562);
                ImagePart fillPart = new ImagePart(StringTable.J1xn0ktl0sW(375318) + hyperlinkRelIndex.ToString() + StringTable.J1xn0ktl0sW(6184) + extension);
                fillPart.RenderObject(obj, export, true);
                AddRelation(rid, fillPart);
                fillXml = StringTable.J1xn0ktl0sW(375358) + Quoted(StringTable.J1xn0ktl0sW(375388) + rid.ToString()) + StringTable.J1xn0ktl0sW(375398) + Quoted(hyperlinkRelIndex) + StringTable.J1xn0ktl0sW(375420);
            }

            bookmark.Append(StringTable.J1xn0ktl0sW(375480)).Append(Quoted(obj.Name));
            if (obj.Hyperlink.Value != null && obj.Hyperlink.Value.Length > 0)
            {
                if (obj.Hyperlink.Kind == HyperlinkKind.URL || obj.Hyperlink.Kind == HyperlinkKind.PageNumber || obj.Hyperlink.Kind == HyperlinkKind.Bookmark)
                {
                    // A URL is used as given. Page and bookmark targets get a prefix and lose one
                    // string-table substring. The result is XML-escaped before it is quoted.
                    string link = obj.Hyperlink.Kind == HyperlinkKind.URL ? obj.Hyperlink.Value : StringTable.J1xn0ktl0sW(6190) + obj.Hyperlink.Value.Replace(StringTable.J1xn0ktl0sW(5690), "");
                    bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(375588), Quoted(Converter.ToXml(link))));
                }
            }

            // Bounds are the absolute position and size, appended as raw numbers.
            bookmark.Append(StringTable.J1xn0ktl0sW(374856)).Append(obj.AbsLeft).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(374936)).Append(obj.AbsTop).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(374962)).Append(obj.Width).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(374978)).Append(obj.Height).Append(StringTable.J1xn0ktl0sW(4792)).Append(StringTable.J1xn0ktl0sW(375610)).Append(textAlign).Append(StringTable.J1xn0ktl0sW(298404)).Append(sh).Append(colorfil);
            // A border on all four sides with identical lines becomes a single stroke using the
            // border's colour and width. Otherwise a no-stroke entry is written.
            if (obj.Border.Lines == BorderLines.All && obj.Border.LeftLine.Equals(obj.Border.RightLine) && obj.Border.LeftLine.Equals(obj.Border.TopLine) && obj.Border.LeftLine.Equals(obj.Border.BottomLine))
            {
                bookmark.Append(StringTable.J1xn0ktl0sW(375642)).Append(getHexColor(obj.Border.Color)).Append(StringTable.J1xn0ktl0sW(375696)).Append(obj.Border.Width.ToString()).Append(StringTable.J1xn0ktl0sW(375730));
                // Clears the component's border lines, so WriteParagraphProperties, called later
                // for the same object, does not repeat the border on each paragraph. The change
                // stays on the component after this call.
                obj.Border.Lines = BorderLines.None;
            }
            else
                bookmark.Append(StringTable.J1xn0ktl0sW(375740));

            bookmark.Append(StringTable.J1xn0ktl0sW(47970));
            if (fillXml != null)
            {
                bookmark.AppendLine(fillXml);
            }
            if (obj.Border.Shadow)
            {
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(375768));
            }
            if (obj is TextObject)
            {
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(375028));
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(375086));
                TextObject textObj = obj as TextObject;
                IGraphics graphics = export.Report.MeasureGraphics;
                using (Font font = new Font(textObj.Font.FontFamily, textObj.Font.Size * DrawUtils.ScreenDpiFX, textObj.Font.Style))
                {
                    using (GraphicCache cache = new GraphicCache())
                    {
                        // The text bounds exclude the padding on all four sides.
                        RectangleF textRect = new RectangleF(textObj.AbsLeft + textObj.Padding.Left, textObj.AbsTop + textObj.Padding.Top, textObj.Width - textObj.Padding.Horizontal, textObj.Height - textObj.Padding.Vertical);
                        StringFormat format = textObj.GetStringFormat(cache, 0);
                        // HTML paragraphs get line breaks between their lines.
                        if (textObj.TextRenderType == TextRenderType.HtmlParagraph)
                        {
                            bookmark.Append(writeHtmlParagraphs(textObj.GetHtmlTextRenderer(graphics, 1f, 1f, textRect, format), obj.Hyperlink, obj.Bookmark, true).ToString());
                        }
                        else
                        {
                            Brush brush = cache.GetBrush(textObj.TextColor);
                            AdvancedTextRenderer advTextRenderer = new AdvancedTextRenderer(textObj.Text, graphics, font, brush, null, textRect, format, textObj.HorzAlign, textObj.VertAlign, textObj.LineHeight, textObj.Angle,
                                textObj.FontWidthRatio, textObj.ForceJustify, textObj.Wysiwyg, textObj.HasHtmlTags, true, DrawUtils.ScreenDpiFX, DrawUtils.ScreenDpiFX, textObj.InlineImageCache, false);
                            // A first tab offset of 0 uses 720. Any other value is multiplied by
                            // 16, so 40 gives 640.
                            float tabs = textObj.FirstTabOffset;
                            if (tabs == 0)
                                tabs = 720f;
                            else
                                tabs *= 16;
                            for (int j = 0; j < advTextRenderer.Paragraphs.Count; j++)
                            {
                                AdvancedTextRenderer.Paragraph para = advTextRenderer.Paragraphs[j];
                                // Each paragraph opens with its own properties. The first and last
                                // flags decide where the padding goes.
                                WriteParagraphProperties(textObj, j == 0, j == advTextRenderer.Paragraphs.Count - 1);
                                // Every paragraph gets a separate bookmark start with a fresh id.
                                // Nothing changes the counter before its end marker, so each start
                                // and end share an id.
                                if (textObj.Bookmark != "" && textObj.Bookmark != null)
                                {
                                    hyperlinkRelIndex++;
                                    bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, textObj.Bookmark.Replace(StringTable.J1xn0ktl0sW(5690), "")));
                                }

                                if (advTextRenderer.HtmlTags)
                                {
                                    // Lines[0] is read without checking the count, so each
                                    // paragraph must have at least one line. If the first line
                                    // starts with a tab, a tab stop is written before the runs.
                                    if (para.Lines[0].Text != "" && para.Lines[0].Text[0] == '\t')
                                    {
                                        writeTab(tabs);
                                    }
                                    foreach (AdvancedTextRenderer.Line line in para.Lines)
                                        foreach (AdvancedTextRenderer.Word word in line.Words)
                                            foreach (AdvancedTextRenderer.Run run in word.Runs)
                                            {
                                                using (Font rf = run.GetFont())
                                                {
                                                    writeText(rf, run.Style.Color, run.Text, true, (obj as TextObject).RightToLeft, run.Style.BaseLine, (obj as TextObject).LineHeight, false, false);
                                                }
                                            }
                                }
                                else
                                {
                                    if (para.Lines[0].Text != "" && para.Lines[0].Text[0] == '\t')
                                    {
                                        writeTab(tabs);
                                    }
                                    for (int i = 0; i < para.Lines.Count; i++)
                                    {
                                        AdvancedTextRenderer.Line line = para.Lines[i];
                                        // Same per-line rule as in writeTextObjectParagraphs: a
                                        // separator between wrapped lines, none after the last.
                                        writeText(font, textObj.TextColor, line.Text, false, (obj as TextObject).RightToLeft, AdvancedTextRenderer.BaseLine.Normal, (obj as TextObject).LineHeight, i < para.Lines.Count - 1 && para.Lines.Count > 1, false);
                                    }
                                }

                                if (textObj.Bookmark != "" && textObj.Bookmark != null)
                                {
                                    bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
                                }
                                EndParagraph();
                            }
                        }
                    }
                }
                // Closes the text content opened above. Non-text frames have no content section.
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(375120));
            }
            // Closing entry written for every frame.
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(375870));
        }


        /// <summary>
        /// Renders any component into an image part and writes it as a frame filled with that
        /// picture. If the component has a bookmark, it is written as an empty start/end pair just
        /// before the frame. The returned part is what writeCheckBox caches.
        /// </summary>
        private ImagePart writePicture(ReportComponentBase obj, string prefix)
        {
            // The relation id is 20 plus the new counter value.
            int rid = 20 + ++hyperlinkRelIndex;
            string extension = StringTable.J1xn0ktl0sW(34562);
            ImagePart part = new ImagePart(prefix + hyperlinkRelIndex.ToString() + StringTable.J1xn0ktl0sW(6184) + extension);
            // Renders the whole component into the image part before the relation is added.
            part.RenderObject(obj, export, false);
            AddRelation(rid, part);

            if (obj.Bookmark != null && obj.Bookmark != "")
            {
                hyperlinkRelIndex++;
                bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(360482), hyperlinkRelIndex, obj.Bookmark.Replace(StringTable.J1xn0ktl0sW(5690), "")));
                bookmark.Append(string.Format(StringTable.J1xn0ktl0sW(362420), hyperlinkRelIndex));
            }

            // The markup refers to the relation by id and also uses the counter as it stands. That
            // is the bookmark's id when a bookmark was written.
            string pictureXml = StringTable.J1xn0ktl0sW(375358) + Quoted(StringTable.J1xn0ktl0sW(375388) + rid.ToString()) + StringTable.J1xn0ktl0sW(375398) + Quoted(hyperlinkRelIndex) + StringTable.J1xn0ktl0sW(375420);

            // writeFrame may add a second image part if the component has a texture fill.
            writeFrame(obj, pictureXml);
            return part;
        }

        /// <summary>
        /// Appends a shape as a positioned element, using one template per kind, followed by the
        /// border width and closing entries. Kinds other than the five listed raise an exception.
        /// </summary>
        private void writeShape(ShapeObject shape)
        {
            bookmark.Append(StringTable.J1xn0ktl0sW(375922));
            switch (shape.Shape)
            {
                case ShapeKind.Rectangle:
                    bookmark.AppendLine(StringTable.J1xn0ktl0sW(375952) + shape.AbsLeft + StringTable.J1xn0ktl0sW(376046) + shape.AbsTop + StringTable.J1xn0ktl0sW(376074) + shape.Width + StringTable.J1xn0ktl0sW(376092) + shape.Height + StringTable.J1xn0ktl0sW(6402));
                    break;
                case ShapeKind.Diamond:
                    bookmark.AppendLine(StringTable.J1xn0ktl0sW(376112) + shape.AbsLeft + StringTable.J1xn0ktl0sW(376046) + shape.AbsTop + StringTable.J1xn0ktl0sW(376074) + shape.Width + StringTable.J1xn0ktl0sW(376092) + shape.Height + StringTable.J1xn0ktl0sW(6402));
                    break;
                case ShapeKind.Ellipse:
                    bookmark.AppendLine(StringTable.J1xn0ktl0sW(376244) + shape.AbsLeft + StringTable.J1xn0ktl0sW(376046) + shape.AbsTop + StringTable.J1xn0ktl0sW(376074) + shape.Width + StringTable.J1xn0ktl0sW(376092) + shape.Height + StringTable.J1xn0ktl0sW(6402));
                    break;
                case ShapeKind.RoundRectangle:
                    bookmark.AppendLine(StringTable.J1xn0ktl0sW(376338) + shape.AbsLeft + StringTable.J1xn0ktl0sW(376046) + shape.AbsTop + StringTable.J1xn0ktl0sW(376074) + shape.Width + StringTable.J1xn0ktl0sW(376092) + shape.Height + StringTable.J1xn0ktl0sW(376442));
                    break;
                case ShapeKind.Triangle:
                    bookmark.AppendLine(StringTable.J1xn0ktl0sW(376482) + shape.AbsLeft + StringTable.J1xn0ktl0sW(376046) + shape.AbsTop + StringTable.J1xn0ktl0sW(376074) + shape.Width + StringTable.J1xn0ktl0sW(376092) + shape.Height + StringTable.J1xn0ktl0sW(6402));
                    break;
                default:
                    throw new Exception(StringTable.J1xn0ktl0sW(376614));
            }
            // The border width is appended as a raw number; the border colour is not used here.
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(375696) + shape.Border.Width + StringTable.J1xn0ktl0sW(376662));
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(376678));
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(328872));
        }

        /// <summary>
        /// Appends a line component as a positioned line with its border colour and width, plus
        /// optional start and end caps.
        /// </summary>
        private void writeLine(LineObject line)
        {
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(360570));
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(376700));
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(376720) + line.AbsLeft + StringTable.J1xn0ktl0sW(376046) + line.AbsTop + StringTable.J1xn0ktl0sW(376074) + line.Width + StringTable.J1xn0ktl0sW(376092) + line.Height + StringTable.J1xn0ktl0sW(376854) + getHexColor(line.Border.Color) + StringTable.J1xn0ktl0sW(375696) + line.Border.Width + StringTable.J1xn0ktl0sW(376940));
            string endcap = null;
            string startcap = null;
            // Diamond and Square map to the same value. Any other cap style leaves the value null,
            // and no cap entry is written for it.
            switch (line.StartCap.Style)
            {
                case CapStyle.Arrow: startcap = StringTable.J1xn0ktl0sW(376952); break;
                case CapStyle.Circle: startcap = StringTable.J1xn0ktl0sW(376970); break;
                case CapStyle.Diamond: startcap = StringTable.J1xn0ktl0sW(376982); break;
                case CapStyle.Square: startcap = StringTable.J1xn0ktl0sW(376982); break;
            }
            switch (line.EndCap.Style)
            {
                case CapStyle.Arrow: endcap = StringTable.J1xn0ktl0sW(376952); break;
                case CapStyle.Circle: endcap = StringTable.J1xn0ktl0sW(376970); break;
                case CapStyle.Diamond: endcap = StringTable.J1xn0ktl0sW(376982); break;
                case CapStyle.Square: endcap = StringTable.J1xn0ktl0sW(376982); break;
            }
            if (endcap != null)
            {
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(377000) + Quoted(endcap) + StringTable.J1xn0ktl0sW(47962));
            }
            if (startcap != null)
            {
                bookmark.AppendLine(StringTable.J1xn0ktl0sW(377042) + Quoted(startcap) + StringTable.J1xn0ktl0sW(47962));
            }
            bookmark.AppendLine(StringTable.J1xn0ktl0sW(377088));
        }

        /// <summary>
        /// Writes a band and all its objects into the shared buffer, in the order
        /// ForEachAllConvectedObjects returns them. A texture-filled band is rendered as a picture;
        /// otherwise its fill and border become a background frame. Each object is dispatched by
        /// type: text goes to writeFrame; rich text, tables, lines and shapes go to their own
        /// writers; everything else, including unknown components, goes to writePicture with
        /// different prefixes.
        /// </summary>
        internal void WriteBand(BandBase band)
        {
            if (band.Fill is TextureFill)
            {
                writePicture(band, StringTable.J1xn0ktl0sW(347386));
            }
            else
            {
                writeBandBackground(band);
            }
            foreach (Base c1 in band.ForEachAllConvectedObjects(export))
            {
                ReportComponentBase c = c1 as ReportComponentBase;
                // Items that are not report components are skipped.
                if (c != null)
                {
                    // A texture fill forces picture rendering, whatever the component type.
                    if (c.Fill is TextureFill)
                    {
                        writePicture(c, StringTable.J1xn0ktl0sW(347386));
                    }
                    else
                    {
                        // A cellular text object is replaced by its table form, which writeTable
                        // then writes.
                        if (c is CellularTextObject)
                        {
                            c = (c as CellularTextObject).GetTable();
                        }
                        // Table cells are skipped here because writeTable writes them together
                        // with their table.
                        if (!(c is TableCell))
                        {
                            if (c is TextObject)
                            {
                                writeFrame(c as TextObject, null);
                            }
                            else if (c is PictureObject)
                            {
                                writePicture(c, StringTable.J1xn0ktl0sW(347386));
                            }
                            else if (c is ZipCodeObject)
                            {
                                writePicture(c, StringTable.J1xn0ktl0sW(377142));
                            }
                            else if (c is BarcodeObject)
                            {
                                writePicture(c, StringTable.J1xn0ktl0sW(377192));
                            }
                            else if (c is MSChartObject)
                            {
                                writePicture(c, StringTable.J1xn0ktl0sW(377242));
                            }
                            else if (c is RichObject)
                            {
                                writeRichObject(c as RichObject);
                            }
                            else if (c is TableBase)
                            {
                                writeTable(c as TableBase);
                            }
                            else if (c is BandBase)
                            {
                                writeBandBackground(c as BandBase);
                            }
                            else if (c is LineObject)
                            {
                                writeLine(c as LineObject);
                            }
                            else if (c is ShapeObject)
                            {
                                writeShape(c as ShapeObject);
                            }
                            else if (c is CheckBoxObject)
                            {
                                writePicture(c, StringTable.J1xn0ktl0sW(347386));
                            }
                            else if (c is FastReport.Gauge.GaugeObject)
                            {
                                writePicture(c, StringTable.J1xn0ktl0sW(377292));
                            }
                            else
                            {
                                // Components of unrecognised types are still exported, rendered as
                                // pictures.
                                writePicture(c, StringTable.J1xn0ktl0sW(347386));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the band-route document: header lines, the fixed body start, the whole shared
        /// buffer inside one opening and closing entry, the final section from currentPageSetup,
        /// and the closing lines. It must run after all WriteBand, WritePageStart and
        /// WritePageSetup calls, and it does not clear the buffer. The stream is stored under
        /// FileName, and the relations are created afterwards.
        /// </summary>
        internal void ExportDocument(Word2007Export wordExport)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(323004));
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(367830));
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(369010));
            writeBodyStart(memoryStream);
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(328888));
            // Everything collected on the band route is written out here in one call.
            ExportUtils.WriteLine(memoryStream, bookmark.ToString());
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(329368));
            writeFinalSection(wordExport, memoryStream);
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(369224));
            ExportUtils.WriteLine(memoryStream, StringTable.J1xn0ktl0sW(369246));
            // Rewound before AddStream so the whole stream is stored.
            memoryStream.Position = 0;
            wordExport.GetZipArchive().AddStream(ExportUtils.NormalizeZipPath(FileName), memoryStream);
            CreateRelationForPage(wordExport);
        }

        /// <summary>
        /// Value type holding one section's orientation, page size and margins in the converted
        /// integer units, plus the watermark-layout and suppress flags. It uses default struct
        /// equality, which WritePageSetup relies on to detect a layout change.
        /// </summary>
        internal struct PageSetup
        {
            internal readonly bool IsLandscape;
            internal readonly long PageWidth;
            internal readonly long PageHeight;
            internal readonly long TopMargin;
            internal readonly long BottomMargin;
            internal readonly long LeftMargin;
            internal readonly long RightMargin;
            /// <summary>
            /// When set, BuildSectionProperties writes both watermark-related entries regardless of
            /// the report's watermark.
            /// </summary>
            internal readonly bool UseWatermarkLayout;
            /// <summary>
            /// When set, BuildSectionProperties returns an empty string.
            /// </summary>
            internal readonly bool SuppressSection;

            public PageSetup(bool isLandscape, long pageWidth, long pageHeight, long topMargin, long bottomMargin, long leftMargin, long rightMargin, bool useWatermarkLayout, bool suppressSection)
            {
                this.IsLandscape = isLandscape;
                this.PageWidth = pageWidth;
                this.PageHeight = pageHeight;
                this.TopMargin = topMargin;
                this.BottomMargin = bottomMargin;
                this.LeftMargin = leftMargin;
                this.RightMargin = rightMargin;
                this.UseWatermarkLayout = useWatermarkLayout;
                this.SuppressSection = suppressSection;
            }
        }
    }
}
