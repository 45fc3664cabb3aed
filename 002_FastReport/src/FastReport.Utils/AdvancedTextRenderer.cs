using System;
using System.Collections.Generic;
using System.Drawing;

namespace FastReport.Utils
{
    /// <summary>
    /// Lays a text out in a rectangle: paragraphs split at line breaks, lines wrapped at word boundaries to the width,
    /// words placed by the alignment, each with its position, for exports that write text word by word.
    /// </summary>
    public class AdvancedTextRenderer
    {
        private Font font;
        private Brush brush;

        /// <summary>Gets the paragraphs.</summary>
        public List<Paragraph> Paragraphs { get; private set; } = new List<Paragraph>();

        /// <summary>Gets whether the text's HTML tags are honoured (each word then holds its styled runs).</summary>
        public bool HtmlTags { get; private set; }

        /// <summary>The vertical position of a run's text.</summary>
        public enum BaseLine
        {
            /// <summary>On the line.</summary>
            Normal,
            /// <summary>Raised.</summary>
            Superscript,
            /// <summary>Lowered.</summary>
            Subscript
        }

        /// <summary>The look of a run.</summary>
        public class StyleDescriptor
        {
            /// <summary>Gets the run's color.</summary>
            public Color Color { get; internal set; }

            /// <summary>Gets the run's vertical position.</summary>
            public BaseLine BaseLine { get; internal set; }
        }

        /// <summary>A piece of a word in one style.</summary>
        public class Run
        {
            private Font font;

            /// <summary>Gets the text.</summary>
            public string Text { get; internal set; }

            /// <summary>Gets the left edge.</summary>
            public float Left { get; internal set; }

            /// <summary>Gets the top edge.</summary>
            public float Top { get; internal set; }

            /// <summary>Gets the width.</summary>
            public float Width { get; internal set; }

            /// <summary>Gets the style.</summary>
            public StyleDescriptor Style { get; internal set; }

            /// <summary>Returns a new font of the run; the caller disposes it.</summary>
            public Font GetFont()
            {
                return new Font(font.FontFamily, font.Size, font.Style);
            }

            internal Run(Font font)
            {
                this.font = font;
            }
        }

        /// <summary>A word and the space before the next.</summary>
        public class Word
        {
            /// <summary>Gets the text.</summary>
            public string Text { get; internal set; }

            /// <summary>Gets the left edge.</summary>
            public float Left { get; internal set; }

            /// <summary>Gets the top edge.</summary>
            public float Top { get; internal set; }

            /// <summary>Gets the width.</summary>
            public float Width { get; internal set; }

            /// <summary>Gets the styled runs.</summary>
            public List<Run> Runs { get; private set; } = new List<Run>();
        }

        /// <summary>A line of a paragraph.</summary>
        public class Line
        {
            /// <summary>Gets the words.</summary>
            public List<Word> Words { get; private set; } = new List<Word>();

            /// <summary>Gets the line's text.</summary>
            public string Text { get; internal set; } = "";
        }

        /// <summary>A paragraph of the text.</summary>
        public class Paragraph
        {
            /// <summary>Gets the lines.</summary>
            public List<Line> Lines { get; private set; } = new List<Line>();

            /// <summary>Gets the paragraph's text.</summary>
            public string Text { get; internal set; } = "";
        }

        private void Layout(string text, Graphics g, RectangleF rect, StringFormat format, HorzAlign horzAlign, VertAlign vertAlign, float lineHeight, float scale)
        {
            float spaceWidth = g.MeasureString("a a", font, 10000, StringFormat.GenericTypographic).Width - g.MeasureString("aa", font, 10000, StringFormat.GenericTypographic).Width;
            if (lineHeight <= 0)
                lineHeight = font.GetHeight(g);
            List<Line> lines = new List<Line>();
            List<float> widths = new List<float>();
            foreach (string paraText in text.Replace("\r\n", "\n").Split('\n'))
            {
                Paragraph para = new Paragraph() { Text = paraText };
                Paragraphs.Add(para);
                Line line = new Line();
                float x = 0;
                foreach (string wordText in paraText.Split(' '))
                {
                    float width = wordText == "" ? 0 : g.MeasureString(wordText, font, 10000, StringFormat.GenericTypographic).Width;
                    if (line.Words.Count > 0 && x + width > rect.Width && rect.Width > 0)
                    {
                        para.Lines.Add(line);
                        widths.Add(x - spaceWidth);
                        line = new Line();
                        x = 0;
                    }
                    Word word = new Word() { Text = wordText, Left = x, Width = width };
                    line.Words.Add(word);
                    line.Text += (line.Text == "" && line.Words.Count == 1 ? "" : " ") + wordText;
                    x += width + spaceWidth;
                }
                para.Lines.Add(line);
                widths.Add(x - spaceWidth);
                lines.AddRange(para.Lines);
            }
            float totalHeight = lines.Count * lineHeight;
            float top = rect.Top;
            if (vertAlign == VertAlign.Center)
                top += (rect.Height - totalHeight) / 2;
            else if (vertAlign == VertAlign.Bottom)
                top += rect.Height - totalHeight;
            for (int i = 0; i < lines.Count; i++)
            {
                float left = rect.Left;
                if (horzAlign == HorzAlign.Center)
                    left += (rect.Width - widths[i]) / 2;
                else if (horzAlign == HorzAlign.Right)
                    left += rect.Width - widths[i];
                foreach (Word word in lines[i].Words)
                {
                    word.Left += left;
                    word.Top = top + i * lineHeight;
                    Run run = new Run(font) { Text = word.Text, Left = word.Left, Top = word.Top, Width = word.Width };
                    run.Style = new StyleDescriptor() { Color = brush is SolidBrush ? ((SolidBrush)brush).Color : Color.Black };
                    word.Runs.Add(run);
                }
            }
        }

        /// <summary>
        /// Lays the text out.
        /// </summary>
        public AdvancedTextRenderer(string text, IGraphics g, Font font, Brush brush, Pen outlinePen,
            RectangleF rect, StringFormat format, HorzAlign horzAlign, VertAlign vertAlign,
            float lineHeight, float angle, float widthRatio, bool forceJustify, bool wysiwyg, bool htmlTags, bool pdfMode,
            float scale, float fontScale, InlineImageCache cache, bool isPrinting)
        {
            this.font = font;
            this.brush = brush;
            Layout(text ?? "", g.Graphics, rect, format, horzAlign, vertAlign, lineHeight, scale);
        }
    }
}
