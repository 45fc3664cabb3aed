using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using FastReport.Utils;
using Rtf = FastReport.RichTextParser;

namespace FastReport
{
    /// <summary>
    /// An object that prints RTF text.
    /// </summary>
    public class RichObject : TextObjectBase
    {
        /// <summary>
        /// Gets or sets the data column that gives the text.
        /// </summary>
        [Editor(typeof(FastReport.TypeEditors.DataColumnEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets a value indicating whether the rich text is converted to text objects in the preview.
        /// </summary>
        public bool ConvertRichText { get; set; }

        // the paragraphs of the RTF, those of table cells in their order
        private static void AddParagraphs(Rtf.RichObjectSequence sequence, List<Rtf.Paragraph> list)
        {
            foreach (Rtf.RichObject obj in sequence.objects)
            {
                if (obj.type == Rtf.RichObject.Type.Paragraph)
                    list.Add(obj.pargraph);
                else if (obj.type == Rtf.RichObject.Type.Table)
                {
                    foreach (Rtf.TableRow row in obj.table.rows)
                        foreach (Rtf.RichObjectSequence cell in row.cells)
                            AddParagraphs(cell, list);
                }
            }
        }

        private List<Rtf.Paragraph> GetParagraphs(out Rtf.RichDocument document)
        {
            List<Rtf.Paragraph> result = new List<Rtf.Paragraph>();
            using (Rtf.RTF_DocumentParser parser = new Rtf.RTF_DocumentParser())
            {
                parser.Load(Text);
                document = parser.Document;
            }
            foreach (Rtf.Page page in document.pages)
                AddParagraphs(page.sequence, result);
            return result;
        }

        /// <summary>
        /// Draws the object: its fill and border, and the runs of the rich text's paragraphs in their fonts and colors,
        /// a paragraph a line, wrapped at the object's width.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            Rtf.RichDocument document;
            List<Rtf.Paragraph> paragraphs = GetParagraphs(out document);
            Graphics g = e.Graphics;
            RectangleF rect = new RectangleF((AbsLeft + Padding.Left) * e.ScaleX, (AbsTop + Padding.Top) * e.ScaleY,
                (Width - Padding.Horizontal) * e.ScaleX, (Height - Padding.Vertical) * e.ScaleY);
            GraphicsState state = g.Save();
            g.IntersectClip(rect);
            using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                float y = rect.Top;
                float lineHeight = 0;
                foreach (Rtf.Paragraph paragraph in paragraphs)
                {
                    float x = rect.Left;
                    foreach (Rtf.Run run in paragraph.runs)
                    {
                        Rtf.RunFormat f = run.format;
                        string name = f.font_idx < document.font_list.Count && document.font_list[(int)f.font_idx].FontName != "" ?
                            document.font_list[(int)f.font_idx].FontName : DrawUtils.DefaultReportFont.Name;
                        FontStyle style = (f.bold ? FontStyle.Bold : 0) | (f.italic ? FontStyle.Italic : 0) | (f.underline ? FontStyle.Underline : 0);
                        using (Font font = new Font(name, f.font_size / 2f * e.ScaleY, style))
                        {
                            lineHeight = font.GetHeight(g);
                            // words with their spaces; a line break starts a new line
                            foreach (string part in Regex.Split(run.text, @"(?<= )|(?=\n)"))
                            {
                                string word = part.TrimStart('\n');
                                float width = g.MeasureString(word, font, PointF.Empty, format).Width;
                                if (word != part || (x + width > rect.Right && x > rect.Left))
                                {
                                    x = rect.Left;
                                    y += lineHeight;
                                }
                                g.DrawString(word, font, e.Cache.GetBrush(f.color), x, y, format);
                                x += width;
                            }
                        }
                    }
                    y += lineHeight;
                }
            }
            g.Restore(state);
        }

        /// <summary>
        /// Returns a text object in this object's place (its border and fill) holding the rich text's plain text:
        /// a paragraph a line. The exports that write texts themselves write it.
        /// </summary>
        public TextObject ToTextObject()
        {
            Rtf.RichDocument document;
            List<string> lines = new List<string>();
            foreach (Rtf.Paragraph paragraph in GetParagraphs(out document))
                lines.Add(String.Concat(paragraph.runs.ConvertAll(run => run.text)));
            TextObject result = new TextObject();
            result.Name = Name;
            result.Bounds = AbsBounds;
            result.Border = Border.Clone();
            result.Fill = Fill.Clone();
            result.Padding = Padding;
            result.Text = String.Join("\r\n", lines);
            return result;
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public RichObject()
        {
            BaseName = "Rich";
        }
    }
}
