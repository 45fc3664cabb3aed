using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace FastReport.Utils
{
    /// <summary>
    /// Reads a text with simple HTML tags (b, i, u, s, sub, sup, font, br, img) into paragraphs, lines and styled runs.
    /// </summary>
    public class HtmlTextRenderer : IDisposable
    {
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
            /// <summary>Gets the font family.</summary>
            public FontFamily Font { get; internal set; }

            /// <summary>Gets the size in points.</summary>
            public float Size { get; internal set; }

            /// <summary>Gets the font style.</summary>
            public FontStyle FontStyle { get; internal set; }

            /// <summary>Gets the color.</summary>
            public Color Color { get; internal set; }

            /// <summary>Gets the background color (transparent when none).</summary>
            public Color BackgroundColor { get; internal set; }

            /// <summary>Gets the vertical position.</summary>
            public BaseLine BaseLine { get; internal set; }

            internal StyleDescriptor Clone()
            {
                // Shallow copy: the FontFamily object is shared, and a new style replaces it
                // rather than changing it.
                return (StyleDescriptor)MemberwiseClone();
            }
        }

        /// <summary>A piece of a word.</summary>
        public abstract class Run
        {
            /// <summary>Gets the style.</summary>
            public StyleDescriptor Style { get; internal set; }
        }

        /// <summary>A run of text.</summary>
        public class RunText : Run
        {
            /// <summary>Gets the text.</summary>
            public string Text { get; internal set; }
        }

        /// <summary>An inline picture.</summary>
        public class RunImage : Run
        {
            internal Image Image;

            /// <summary>Returns a copy of the picture and its size.</summary>
            public Bitmap GetBitmap(out float width, out float height)
            {
                // The size is in the picture's pixels. A copy is returned so the caller can
                // dispose it without touching the cached picture.
                width = Image.Width;
                height = Image.Height;
                return new Bitmap(Image);
            }
        }

        /// <summary>A word: its runs.</summary>
        public class Word
        {
            /// <summary>Gets the runs.</summary>
            public List<Run> Runs { get; private set; } = new List<Run>();
        }

        /// <summary>A line: its words.</summary>
        public class Line
        {
            /// <summary>Gets the words.</summary>
            public List<Word> Words { get; private set; } = new List<Word>();
        }

        /// <summary>A paragraph: its lines.</summary>
        public class Paragraph
        {
            /// <summary>Gets the lines.</summary>
            public List<Line> Lines { get; private set; } = new List<Line>();
        }

        /// <summary>Gets the paragraphs.</summary>
        public List<Paragraph> Paragraphs { get; private set; } = new List<Paragraph>();

        /// <summary>Gets the horizontal alignment.</summary>
        public HorzAlign HorzAlign { get; private set; }

        /// <summary>Gets the rectangle the text is shown in.</summary>
        public RectangleF DisplayRect { get; private set; }

        /// <summary>Gets the paragraph settings.</summary>
        public ParagraphFormat ParagraphFormat { get; private set; }

        /// <summary>Gets the tab stops' distances.</summary>
        public float[] TabPositions { get; private set; }

        /// <summary>Gets whether the text runs right to left.</summary>
        public bool RightToLeft { get; private set; }

        private static Color ParseColor(string value, Color color)
        {
            try
            {
                // "#" plus hex digits is read as RGB with the alpha forced to opaque, so "#FF0000"
                // gives opaque red. Other values are read as color names. Text that fails to parse
                // keeps the current color.
                return value.StartsWith("#") ? Color.FromArgb(int.Parse(value.Substring(1), NumberStyles.HexNumber) | unchecked((int)0xFF000000)) : Color.FromName(value);
            }
            catch (Exception)
            {
                return color;
            }
        }

        private void Parse(string text, StyleDescriptor initial, InlineImageCache cache)
        {
            // Holds the style in force before each opening tag. A closing tag pops one style
            // whatever its name, so styles unwind by nesting order, not by tag name.
            Stack<StyleDescriptor> styles = new Stack<StyleDescriptor>();
            StyleDescriptor style = initial;
            // A paragraph, line and word always exist, so text before any break has somewhere to
            // go.
            Paragraph para = new Paragraph();
            Paragraphs.Add(para);
            Line line = new Line();
            para.Lines.Add(line);
            Word word = new Word();
            line.Words.Add(word);
            // The alternatives are: a tag (slash, name, attributes), a newline, plain text, or a
            // lone "<" that starts no tag. Text is not split at spaces, so a line holds a single
            // word until a "\n" or a br.
            foreach (Match m in Regex.Matches(text.Replace("\r\n", "\n"), @"<(/?)(\w+)([^>]*)>|\n|[^<\n]+|<"))
            {
                // Text and a lone "<" become runs with their HTML entities decoded, so "&lt;"
                // turns into "<".
                string v = m.Value;
                // A newline starts a new paragraph. The style stays as it is, so open tags carry
                // over.
                if (v == "\n")
                {
                    para = new Paragraph();
                    Paragraphs.Add(para);
                    line = new Line();
                    para.Lines.Add(line);
                    word = new Word();
                    line.Words.Add(word);
                }
                else if (!m.Groups[2].Success || v == "<")
                    word.Runs.Add(new RunText() { Text = System.Net.WebUtility.HtmlDecode(v), Style = style });
                else
                {
                    string tag = m.Groups[2].Value.ToLowerInvariant();
                    // This is checked before br and img, so a closing br or img tag also pops a
                    // style. Closing tags beyond those opened are ignored.
                    if (m.Groups[1].Value == "/")
                    {
                        if (styles.Count > 0)
                            style = styles.Pop();
                        continue;
                    }
                    string attrs = m.Groups[3].Value;
                    // A br starts a new line in the same paragraph and pushes no style.
                    if (tag == "br")
                    {
                        line = new Line();
                        para.Lines.Add(line);
                        word = new Word();
                        line.Words.Add(word);
                        continue;
                    }
                    if (tag == "img")
                    {
                        Match src = Regex.Match(attrs, "src=\"([^\"]*)\"");
                        Image image;
                        // A picture is shown only when the cache holds its exact src. Any other
                        // img is dropped.
                        if (src.Success && cache != null && cache.Images.TryGetValue(src.Groups[1].Value, out image))
                            word.Runs.Add(new RunImage() { Image = image, Style = style });
                        continue;
                    }
                    // Every other opening tag pushes, unknown ones included, so its closing tag
                    // restores the style before it. The copy keeps the style of earlier runs
                    // unchanged.
                    styles.Push(style);
                    style = style.Clone();
                    switch (tag)
                    {
                        case "b": style.FontStyle |= FontStyle.Bold; break;
                        case "i": style.FontStyle |= FontStyle.Italic; break;
                        case "u": style.FontStyle |= FontStyle.Underline; break;
                        case "s": style.FontStyle |= FontStyle.Strikeout; break;
                        case "sub": style.BaseLine = BaseLine.Subscript; break;
                        case "sup": style.BaseLine = BaseLine.Superscript; break;
                        case "font":
                            Match color = Regex.Match(attrs, "color=\"([^\"]*)\"");
                            if (color.Success)
                                style.Color = ParseColor(color.Groups[1].Value, style.Color);
                            Match face = Regex.Match(attrs, "face=\"([^\"]*)\"");
                            if (face.Success)
                            {
                                try
                                {
                                    // An unknown font face throws ArgumentException, and the
                                    // current family is kept.
                                    style.Font = new FontFamily(face.Groups[1].Value);
                                }
                                catch (ArgumentException)
                                {
                                }
                            }
                            // Only digits and dots are matched. The value is read with the
                            // invariant culture, so "10.5" means the same in every locale.
                            Match size = Regex.Match(attrs, "size=\"([0-9.]+)\"");
                            if (size.Success)
                                style.Size = float.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the text.
        /// </summary>
        public HtmlTextRenderer(string text, IGraphics g, FontFamily font, float size, FontStyle style, Color color, Color underlineColor,
            RectangleF rect, bool underlines, StringFormat format, HorzAlign horzAlign, VertAlign vertAlign, ParagraphFormat paragraphFormat,
            bool forceJustify, float scale, float fontScale, InlineImageCache cache, bool isPrinting, bool isDifferentTabPositions)
        {
            HorzAlign = horzAlign;
            DisplayRect = rect;
            // A null paragraph format is replaced by a default one.
            ParagraphFormat = paragraphFormat ?? new ParagraphFormat();
            float firstTab;
            TabPositions = format.GetTabStops(out firstTab);
            RightToLeft = (format.FormatFlags & StringFormatFlags.DirectionRightToLeft) != 0;
            // Every run starts from this style: no background and the normal base line.
            StyleDescriptor initial = new StyleDescriptor() { Font = font, Size = size, FontStyle = style, Color = color, BackgroundColor = Color.Transparent };
            Parse(text ?? "", initial, cache);
        }

        /// <summary>
        /// Frees the renderer.
        /// </summary>
        public void Dispose()
        {
            // Only the lists are cleared. Pictures in image runs stay owned by the cache.
            Paragraphs.Clear();
        }
    }
}
