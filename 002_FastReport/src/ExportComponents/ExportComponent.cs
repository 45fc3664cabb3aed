using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using ExportStyles;
using FastReport;

namespace ExportComponents
{
    /// <summary>
    /// A report object placed in the export matrix: its text and value, its look, its place on the whole
    /// sheet and, for objects that aren't texts, its picture.
    /// </summary>
    public partial class ExportComponent
    {
        private int styleIndex;
        private int spanCounter;
        private string imageHash;

        /// <summary>Gets the object's name.</summary>
        public string Name { get; private set; }

        /// <summary>Gets the text.</summary>
        public string Text { get; internal set; } = "";

        /// <summary>Gets the value: a number or date when the text is one, else null.</summary>
        public object Value { get; private set; }

        /// <summary>Gets the hyperlink.</summary>
        public Hyperlink Hyperlink { get; private set; }

        /// <summary>Gets the address of a URL hyperlink, else "".</summary>
        public string URL
        {
            get { return Hyperlink != null && Hyperlink.Kind == HyperlinkKind.URL ? Hyperlink.Value : ""; }
        }

        /// <summary>Gets the bookmark.</summary>
        public string Bookmark { get; private set; } = "";

        /// <summary>Gets the left edge on the sheet, in pixels.</summary>
        public float Left { get; private set; }

        /// <summary>Gets the top edge on the sheet, in pixels.</summary>
        public float Top { get; private set; }

        /// <summary>Gets the left edge on the sheet, in pixels.</summary>
        public float AbsLeft
        {
            get { return Left; }
        }

        /// <summary>Gets the top edge on the sheet, in pixels.</summary>
        public float AbsTop
        {
            get { return Top; }
        }

        /// <summary>Gets the width in pixels.</summary>
        public float Width { get; private set; }

        /// <summary>Gets the height in pixels.</summary>
        public float Height { get; private set; }

        /// <summary>Gets the look of the cell.</summary>
        public FontSource Style { get; private set; }

        /// <summary>Gets the border.</summary>
        public Border Border
        {
            get { return Style.Border; }
        }

        /// <summary>Gets the fill.</summary>
        public FillBase Fill
        {
            get { return Style.Fill; }
        }

        /// <summary>Gets how the text is drawn.</summary>
        public TextRenderType TextRenderType { get; private set; }

        /// <summary>Gets the distance between tab stops.</summary>
        public float TabWidth { get; private set; } = 58;

        /// <summary>Gets the picture of an object that isn't a text, as PNG; null for texts.</summary>
        public MemoryStream PictureStream { get; private set; }

        /// <summary>Determines whether the cell holds a text or value (else a picture).</summary>
        public bool IsValueCell()
        {
            return PictureStream == null;
        }

        /// <summary>Determines whether the value is a number.</summary>
        public bool IsNumeric()
        {
            return Value is decimal;
        }

        /// <summary>Determines whether the value is a date.</summary>
        public bool IsDateTime()
        {
            return Value is DateTime;
        }

        /// <summary>Returns the index of the cell's look among the page's styles.</summary>
        public int GetStyleIndex()
        {
            return styleIndex;
        }

        /// <summary>Sets the index of the cell's look.</summary>
        public void SetStyleIndex(int value)
        {
            styleIndex = value;
        }

        /// <summary>Returns how many rows of a spanned cell were written so far.</summary>
        public int GetSpanCounter()
        {
            return spanCounter;
        }

        /// <summary>Sets how many rows of a spanned cell were written so far.</summary>
        public void SetSpanCounter(int value)
        {
            spanCounter = value;
        }

        /// <summary>Returns a hash of the picture, the same for equal pictures.</summary>
        public string GetImageHash()
        {
            if (imageHash == null && PictureStream != null)
            {
                using (MD5 md5 = MD5.Create())
                    imageHash = Convert.ToBase64String(md5.ComputeHash(PictureStream.ToArray()));
            }
            return imageHash ?? "";
        }

        /// <summary>
        /// Initializes the component of a prepared object at the given place on the sheet.
        /// </summary>
        public ExportComponent(ReportComponentBase obj, float left, float top)
        {
            Name = obj.Name;
            source = obj;
            Left = left;
            Top = top;
            Width = obj.Width;
            Height = obj.Height;
            Hyperlink = obj.Hyperlink;
            Bookmark = obj.Bookmark;
            Style = new FontSource(obj);
            TextObject text = obj is RichObject ? ((RichObject)obj).ToTextObject() : obj as TextObject;
            if (text != null)
            {
                Text = text.Text;
                TextRenderType = text.TextRenderType;
                TabWidth = text.TabWidth;
                decimal d;
                DateTime date;
                if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
                    Value = d;
                else if (Text.Length > 5 && DateTime.TryParse(Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    Value = date;
            }
            else if (!(obj is TextObjectBase) && obj.Width >= 1 && obj.Height >= 1)
            {
                using (Bitmap bmp = new Bitmap((int)Math.Ceiling(obj.Width), (int)Math.Ceiling(obj.Height)))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.TranslateTransform(-obj.AbsLeft, -obj.AbsTop);
                        using (FastReport.Utils.GraphicCache cache = new FastReport.Utils.GraphicCache())
                            obj.Draw(new FRPaintEventArgs(g, 1, 1, cache));
                    }
                    PictureStream = new MemoryStream();
                    bmp.Save(PictureStream, ImageFormat.Png);
                }
            }
        }
    }
}
