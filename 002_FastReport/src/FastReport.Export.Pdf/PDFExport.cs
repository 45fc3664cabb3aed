using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using FastReport.Barcode;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Export.Pdf
{
    /// <summary>
    /// Exports the prepared pages to a PDF file: a page for each prepared page with its texts, lines, shapes, fills,
    /// borders and pictures; fonts standard or embedded, document information, encryption by the standard security
    /// handler, viewer preferences, PDF/A and PDF/X identification and a PKCS#7 detached digital signature.
    /// </summary>
    public class PDFExport : ExportBase
    {
        #region Enums

        /// <summary>The standard the file conforms to.</summary>
        public enum PdfStandard
        {
            /// <summary>Plain PDF.</summary>
            None,

            /// <summary>PDF/A-1a.</summary>
            PdfA_1a,

            /// <summary>PDF/A-1b.</summary>
            PdfA_1b,

            /// <summary>PDF/A-2a.</summary>
            PdfA_2a,

            /// <summary>PDF/A-2b.</summary>
            PdfA_2b,

            /// <summary>PDF/A-2u.</summary>
            PdfA_2u,

            /// <summary>PDF/A-3a.</summary>
            PdfA_3a,

            /// <summary>PDF/A-3b.</summary>
            PdfA_3b,

            /// <summary>PDF/X-4.</summary>
            PdfX_4
        }

        /// <summary>The color space of colors and images.</summary>
        public enum PdfColorSpace
        {
            /// <summary>Shades of gray.</summary>
            Grayscale,

            /// <summary>Red, green and blue.</summary>
            RGB
        }

        /// <summary>The zoom the viewer opens the document with.</summary>
        public enum MagnificationFactor
        {
            /// <summary>The page's width fills the window.</summary>
            FitWidth,

            /// <summary>The page's height fills the window.</summary>
            FitHeight,

            /// <summary>The whole page fits the window.</summary>
            FitBest,

            /// <summary>100%.</summary>
            Actual,

            /// <summary>8.33%.</summary>
            Percent_8,

            /// <summary>12.5%.</summary>
            Percent_12,

            /// <summary>25%.</summary>
            Percent_25,

            /// <summary>50%.</summary>
            Percent_50,

            /// <summary>66.67%.</summary>
            Percent_66,

            /// <summary>75%.</summary>
            Percent_75,

            /// <summary>150%.</summary>
            Percent_150,

            /// <summary>200%.</summary>
            Percent_200,

            /// <summary>400%.</summary>
            Percent_400,

            /// <summary>800%.</summary>
            Percent_800
        }

        /// <summary>How gradient fills are drawn.</summary>
        public enum GradientQualityEnum
        {
            /// <summary>As a picture.</summary>
            Image,

            /// <summary>A quarter of the interpolation points as bands of color.</summary>
            Low,

            /// <summary>Half of the interpolation points as bands of color.</summary>
            Medium,

            /// <summary>All interpolation points as bands of color.</summary>
            High
        }

        /// <summary>The bands of color a gradient is drawn with.</summary>
        public enum GradientInterpolationPointsEnum
        {
            /// <summary>1.</summary>
            P1 = 1,

            /// <summary>2.</summary>
            P2 = 2,

            /// <summary>4.</summary>
            P4 = 4,

            /// <summary>8.</summary>
            P8 = 8,

            /// <summary>16.</summary>
            P16 = 16,

            /// <summary>32.</summary>
            P32 = 32,

            /// <summary>64.</summary>
            P64 = 64,

            /// <summary>128.</summary>
            P128 = 128
        }

        /// <summary>How curves are drawn: as Bezier curves, or as polygons of so many points.</summary>
        public enum CurvesInterpolationEnum
        {
            /// <summary>Bezier curves.</summary>
            Curves = 0,

            /// <summary>16 points.</summary>
            P16 = 16,

            /// <summary>32 points.</summary>
            P32 = 32,

            /// <summary>64 points.</summary>
            P64 = 64,

            /// <summary>128 points.</summary>
            P128 = 128
        }

        #endregion

        private class FontEntry
        {
            public string Name;
            public int Number;
            public PdfFontFile File;
            public string BaseFont;
            public SortedDictionary<ushort, char> Used = new SortedDictionary<ushort, char>();
        }

        // the surface a barcode draws on: its bars and modules become filled rectangles of the page, its text a text of the page
        private class BarcodeCanvas : GdiGraphics, IDisposable
        {
            private PDFExport export;
            // the content's length after the last filled rectangle, and its colour
            private int filledEnd = -1;
            private string filledColor;

            // the rectangle in page pixels, through the transform set by ScaleTransform and TranslateTransform
            private RectangleF Transform(float x, float y, float width, float height)
            {
                PointF[] p = { new PointF(x, y), new PointF(x + width, y + height) };
                using (System.Drawing.Drawing2D.Matrix m = Graphics.Transform)
                    m.TransformPoints(p);
                return RectangleF.FromLTRB(p[0].X, p[0].Y, p[1].X, p[1].Y);
            }

            public override void FillRectangle(Brush brush, RectangleF rect)
            {
                FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
            }

            public override void FillRectangle(Brush brush, float x, float y, float width, float height)
            {
                // bars and modules of one colour in one path, filled at once, so that no seam shows where they meet
                string color = export.ColorOp(((SolidBrush)brush).Color, false);
                if (export.content.Length == filledEnd && color == filledColor)
                    export.content.Length -= 2;
                else
                    export.content.Append(color);
                export.content.Append(export.Rect(Transform(x, y, width, height))).Append("f\n");
                filledEnd = export.content.Length;
                filledColor = color;
            }

            public override void DrawRectangle(Pen pen, float x, float y, float width, float height)
            {
                DrawLines(pen, new PointF[] { new PointF(x, y), new PointF(x + width, y), new PointF(x + width, y + height), new PointF(x, y + height), new PointF(x, y) });
            }

            // the pen's color and width and the points' path
            private string Stroke(Pen pen, PointF[] points)
            {
                StringBuilder path = new StringBuilder(export.ColorOp(pen.Color, true) + F(pen.Width * 0.75f) + " w ");
                for (int i = 0; i < points.Length; i++)
                {
                    RectangleF p = Transform(points[i].X, points[i].Y, 0, 0);
                    path.Append(export.P(p.X, p.Y)).Append(i == 0 ? "m " : "l ");
                }
                return path.ToString();
            }

            public override void FillAndDrawPolygon(Pen pen, Brush brush, PointF[] points)
            {
                export.content.Append(export.ColorOp(((SolidBrush)brush).Color, false)).Append(Stroke(pen, points)).Append("h B\n");
            }

            public override void DrawLines(Pen pen, PointF[] points)
            {
                export.content.Append(Stroke(pen, points)).Append("S\n");
            }

            public override void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
            {
                RectangleF r = Transform(layoutRectangle.X, layoutRectangle.Y, layoutRectangle.Width, layoutRectangle.Height);
                using (TextObject t = new TextObject() { Text = text, Font = font, TextFill = new SolidFill(((SolidBrush)brush).Color), Padding = new System.Windows.Forms.Padding(0) })
                    export.AddText(t, r);
            }

            public void Dispose()
            {
                Graphics.Dispose();
            }

            // the transforms are kept by the graphics of a one-pixel bitmap
            public BarcodeCanvas(PDFExport export) : base(Graphics.FromImage(new Bitmap(1, 1)))
            {
                this.export = export;
            }
        }

        private const int SignatureSize = 8192;
        private static readonly byte[] Padding = { 0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
            0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A };
        private static readonly float[] Zooms = { 0.0833f, 0.125f, 0.25f, 0.5f, 0.6667f, 0.75f, 1.5f, 2, 4, 8 };
        private static readonly Encoding WinAnsi = Encoding.GetEncoding(1252);
        private MemoryStream pdf;
        private List<long> xref;
        private List<int> pages;
        private Dictionary<string, FontEntry> fonts;
        private StringBuilder xobjects;
        private StringBuilder extGStates;
        private List<string> outlines;
        private byte[] fileId;
        private byte[] key;
        private string encryptDict;
        private int resources;
        private int signatureField;
        private int signatureDict;
        private long byteRangePos;
        private long contentsPos;
        private StringBuilder content;
        private float pageHeight;
        private float originX;
        private float originY;

        #region Properties

        /// <summary>Gets or sets the standard the file conforms to.</summary>
        public PdfStandard PdfCompliance { get; set; }

        /// <summary>Gets or sets whether the TrueType files of the fonts are embedded.</summary>
        public bool EmbeddingFonts { get; set; } = true;

        /// <summary>Gets or sets whether the pages' fills are drawn.</summary>
        public bool Background { get; set; } = true;

        /// <summary>Gets or sets whether texts are drawn as the outlines of their glyphs.</summary>
        public bool TextInCurves { get; set; }

        /// <summary>Gets or sets the color space.</summary>
        public PdfColorSpace ColorSpace { get; set; } = PdfColorSpace.RGB;

        /// <summary>Gets or sets whether pictures keep their own pixels (else they are drawn at the page's resolution).</summary>
        public bool ImagesOriginalResolution { get; set; }

        /// <summary>Gets or sets whether pictures are drawn at 300 dpi for printing (else 96 dpi).</summary>
        public bool PrintOptimized { get; set; }

        /// <summary>Gets or sets whether pictures are JPEG-compressed.</summary>
        public bool JpegCompression { get; set; }

        /// <summary>Gets or sets the JPEG quality (0..100).</summary>
        public int JpegQuality { get; set; } = 90;

        /// <summary>Gets or sets whether the viewer builds the appearance of form fields (Acrobat forms).</summary>
        public bool InteractiveForms { get; set; }

        /// <summary>Gets or sets the document's title.</summary>
        public string Title { get; set; } = "";

        /// <summary>Gets or sets the document's author.</summary>
        public string Author { get; set; } = "";

        /// <summary>Gets or sets the document's subject.</summary>
        public string Subject { get; set; } = "";

        /// <summary>Gets or sets the document's keywords.</summary>
        public string Keywords { get; set; } = "";

        /// <summary>Gets or sets the application that created the document.</summary>
        public string Creator { get; set; } = "FastReport";

        /// <summary>Gets or sets the application that wrote the PDF.</summary>
        public string Producer { get; set; } = "FastReport";

        /// <summary>Gets or sets the owner password (it allows everything).</summary>
        public string OwnerPassword { get; set; } = "";

        /// <summary>Gets or sets the user password (it opens the document).</summary>
        public string UserPassword { get; set; } = "";

        /// <summary>Gets or sets whether an encrypted document may be printed.</summary>
        public bool AllowPrint { get; set; } = true;

        /// <summary>Gets or sets whether an encrypted document may be modified.</summary>
        public bool AllowModify { get; set; } = true;

        /// <summary>Gets or sets whether text and graphics of an encrypted document may be copied.</summary>
        public bool AllowCopy { get; set; } = true;

        /// <summary>Gets or sets whether annotations of an encrypted document may be added or changed.</summary>
        public bool AllowAnnotate { get; set; } = true;

        /// <summary>Gets or sets whether the print dialog opens with the document.</summary>
        public bool ShowPrintDialog { get; set; }

        /// <summary>Gets or sets whether the viewer hides its toolbar.</summary>
        public bool HideToolbar { get; set; }

        /// <summary>Gets or sets whether the viewer hides its menu bar.</summary>
        public bool HideMenubar { get; set; }

        /// <summary>Gets or sets whether the viewer hides its window controls.</summary>
        public bool HideWindowUI { get; set; }

        /// <summary>Gets or sets whether the viewer's window fits the first page.</summary>
        public bool FitWindow { get; set; }

        /// <summary>Gets or sets whether the viewer's window is centered on the screen.</summary>
        public bool CenterWindow { get; set; }

        /// <summary>Gets or sets whether the print dialog may scale the pages.</summary>
        public bool PrintScaling { get; set; } = true;

        /// <summary>Gets or sets whether the objects' bookmarks make the document's outline.</summary>
        public bool Outline { get; set; } = true;

        /// <summary>Gets or sets the zoom the document opens with.</summary>
        public MagnificationFactor DefaultZoom { get; set; } = MagnificationFactor.Actual;

        /// <summary>Gets or sets how gradients are drawn.</summary>
        public GradientQualityEnum GradientQuality { get; set; } = GradientQualityEnum.Medium;

        /// <summary>Gets or sets the bands of color of a gradient.</summary>
        public GradientInterpolationPointsEnum GradientInterpolationPoints { get; set; } = GradientInterpolationPointsEnum.P128;

        /// <summary>Gets or sets how curved shapes are drawn.</summary>
        public CurvesInterpolationEnum CurvesInterpolation { get; set; }

        /// <summary>Gets or sets how the curves of texts in curves are drawn.</summary>
        public CurvesInterpolationEnum CurvesInterpolationText { get; set; }

        /// <summary>Gets or sets whether SVG objects are drawn as pictures (they always are: there is no vector form of them here).</summary>
        public bool SvgAsPicture { get; set; }

        /// <summary>Gets or sets whether the document is signed.</summary>
        public bool IsDigitalSignEnable { get; set; }

        /// <summary>Gets or sets where the document was signed.</summary>
        public string DigitalSignLocation { get; set; } = "";

        /// <summary>Gets or sets why the document was signed.</summary>
        public string DigitalSignReason { get; set; } = "";

        /// <summary>Gets or sets how to reach the signer.</summary>
        public string DigitalSignContactInfo { get; set; } = "";

        /// <summary>Gets or sets the certificate file (PKCS#12) with the signer's key.</summary>
        public string DigitalSignCertificatePath { get; set; } = "";

        /// <summary>Gets or sets the certificate file's password.</summary>
        public string DigitalSignCertificatePassword { get; set; } = "";

        /// <summary>Gets or sets whether the certificate's password is saved with the export's options.</summary>
        public bool SaveDigitalSignCertificatePassword { get; set; }

        #endregion

        private bool ShouldSerializeDigitalSignCertificatePassword()
        {
            return SaveDigitalSignCertificatePassword;
        }

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return Res.Get("Export,Pdf,File");
        }

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (PDFExportForm form = new PDFExportForm())
                return form.ShowDialog(this);
        }

        #region Writing objects

        private void Write(string s)
        {
            byte[] b = WinAnsi.GetBytes(s);
            pdf.Write(b, 0, b.Length);
        }

        private int Reserve()
        {
            xref.Add(0);
            return xref.Count;
        }

        private void Begin(int n)
        {
            xref[n - 1] = pdf.Position;
            Write(n + " 0 obj\n");
        }

        private int WriteObject(int n, string dict)
        {
            if (n == 0)
                n = Reserve();
            Begin(n);
            Write(dict + "\nendobj\n");
            return n;
        }

        private int WriteStream(int n, string dict, byte[] data, bool compress)
        {
            if (n == 0)
                n = Reserve();
            if (compress)
            {
                data = Deflate(data);
                dict += " /Filter /FlateDecode";
            }
            if (key != null)
                data = RC4(ObjectKey(n), data);
            Begin(n);
            Write("<< " + dict + " /Length " + data.Length + " >>\nstream\n");
            pdf.Write(data, 0, data.Length);
            Write("\nendstream\nendobj\n");
            return n;
        }

        private static string Ref(int n)
        {
            return n + " 0 R";
        }

        private static string Hex(byte[] b)
        {
            StringBuilder sb = new StringBuilder(b.Length * 2);
            foreach (byte x in b)
                sb.Append(x.ToString("X2"));
            return sb.ToString();
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private string Str(string s, int n)
        {
            bool ascii = true;
            foreach (char c in s)
                ascii &= c < 128;
            if (key == null && ascii)
                return "(" + Escape(s) + ")";
            byte[] b = ascii ? Encoding.ASCII.GetBytes(s) : Concat(new byte[] { 0xFE, 0xFF }, Encoding.BigEndianUnicode.GetBytes(s));
            if (key != null)
                b = RC4(ObjectKey(n), b);
            return "<" + Hex(b) + ">";
        }

        private static byte[] Concat(params byte[][] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] p in parts)
                ms.Write(p, 0, p.Length);
            return ms.ToArray();
        }

        private static byte[] Deflate(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ms.WriteByte(0x78);
                ms.WriteByte(0x9C);
                using (DeflateStream d = new DeflateStream(ms, CompressionMode.Compress, true))
                    d.Write(data, 0, data.Length);
                uint a = 1, b = 0;
                foreach (byte x in data)
                {
                    a = (a + x) % 65521;
                    b = (b + a) % 65521;
                }
                uint adler = (b << 16) | a;
                ms.Write(new byte[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                return ms.ToArray();
            }
        }

        #endregion

        #region Encryption

        private static byte[] RC4(byte[] k, byte[] data)
        {
            byte[] s = new byte[256];
            for (int i = 0; i < 256; i++)
                s[i] = (byte)i;
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + s[i] + k[i % k.Length]) & 255;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
            }
            byte[] result = new byte[data.Length];
            for (int n = 0, i = 0, j = 0; n < data.Length; n++)
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;
                byte t = s[i]; s[i] = s[j]; s[j] = t;
                result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 255]);
            }
            return result;
        }

        private static byte[] MD5Hash(byte[] data)
        {
            using (MD5 md5 = MD5.Create())
                return md5.ComputeHash(data);
        }

        private byte[] ObjectKey(int n)
        {
            return MD5Hash(Concat(key, new byte[] { (byte)n, (byte)(n >> 8), (byte)(n >> 16), 0, 0 }));
        }

        private static byte[] Pad(string password)
        {
            byte[] p = WinAnsi.GetBytes(password);
            byte[] result = new byte[32];
            int length = Math.Min(32, p.Length);
            Array.Copy(p, result, length);
            Array.Copy(Padding, 0, result, length, 32 - length);
            return result;
        }

        private static byte[] RC4Rounds(byte[] k, byte[] data)
        {
            data = RC4(k, data);
            for (int i = 1; i <= 19; i++)
            {
                byte[] ki = new byte[k.Length];
                for (int j = 0; j < k.Length; j++)
                    ki[j] = (byte)(k[j] ^ i);
                data = RC4(ki, data);
            }
            return data;
        }

        // the standard security handler, revision 3 with a 128-bit RC4 key
        private void PrepareEncryption()
        {
            int p = unchecked((int)0xFFFFF0C0);
            if (AllowPrint)
                p |= 4 | 2048;
            if (AllowModify)
                p |= 8 | 1024;
            if (AllowCopy)
                p |= 16 | 512;
            if (AllowAnnotate)
                p |= 32 | 256;
            byte[] user = Pad(UserPassword);
            byte[] ownerKey = MD5Hash(Pad(OwnerPassword == "" ? UserPassword : OwnerPassword));
            for (int i = 0; i < 50; i++)
                ownerKey = MD5Hash(ownerKey);
            byte[] o = RC4Rounds(ownerKey, user);
            key = MD5Hash(Concat(user, o, BitConverter.GetBytes(p), fileId));
            for (int i = 0; i < 50; i++)
                key = MD5Hash(key);
            byte[] u = Concat(RC4Rounds(key, MD5Hash(Concat(Padding, fileId))), new byte[16]);
            encryptDict = "<< /Filter /Standard /V 2 /R 3 /Length 128 /O <" + Hex(o) + "> /U <" + Hex(u) + "> /P " + p + " >>";
        }

        #endregion

        #region Page content

        private static string F(float value)
        {
            return ExportUtils.FloatToString(value, 2);
        }

        private string X(float px)
        {
            return F((originX + px) * 0.75f);
        }

        private string Y(float px)
        {
            return F(pageHeight - (originY + px) * 0.75f);
        }

        private string P(float x, float y)
        {
            return X(x) + " " + Y(y) + " ";
        }

        private string Rect(RectangleF r)
        {
            // the width and height between the rounded edges, so that adjacent rectangles meet
            double left = Math.Round((originX + r.Left) * 0.75f, 2), bottom = Math.Round(pageHeight - (originY + r.Bottom) * 0.75f, 2);
            return ExportUtils.FloatToString(left) + " " + ExportUtils.FloatToString(bottom) + " " + ExportUtils.FloatToString(Math.Round((originX + r.Right) * 0.75f, 2) - left) + " " +
                ExportUtils.FloatToString(Math.Round(pageHeight - (originY + r.Top) * 0.75f, 2) - bottom) + " re ";
        }

        private string ColorOp(Color c, bool stroke)
        {
            if (ColorSpace == PdfColorSpace.Grayscale)
                return ExportUtils.FloatToString((c.R * 0.299 + c.G * 0.587 + c.B * 0.114) / 255, 3) + (stroke ? " G " : " g ");
            return ExportUtils.ColorToRGBString(c) + (stroke ? " RG " : " rg ");
        }

        private void AddFill(FillBase fill, RectangleF r)
        {
            LinearGradientFill gradient = fill as LinearGradientFill;
            if (gradient != null && GradientQuality == GradientQualityEnum.Image)
            {
                using (Bitmap bmp = new Bitmap(Math.Max(1, (int)r.Width), Math.Max(1, (int)r.Height)))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (Brush brush = fill.CreateBrush(new RectangleF(0, 0, bmp.Width, bmp.Height)))
                        g.FillRectangle(brush, 0, 0, bmp.Width, bmp.Height);
                    AddImage(bmp, r);
                }
            }
            else if (gradient != null)
            {
                int bands = Math.Max(1, (int)GradientInterpolationPoints / (GradientQuality == GradientQualityEnum.Low ? 4 : GradientQuality == GradientQualityEnum.Medium ? 2 : 1));
                bool vertical = gradient.Angle % 180 == 90;
                for (int i = 0; i < bands; i++)
                {
                    float t = (i + 0.5f) / bands;
                    Color c = Color.FromArgb((int)(gradient.StartColor.R + (gradient.EndColor.R - gradient.StartColor.R) * t),
                        (int)(gradient.StartColor.G + (gradient.EndColor.G - gradient.StartColor.G) * t),
                        (int)(gradient.StartColor.B + (gradient.EndColor.B - gradient.StartColor.B) * t));
                    RectangleF band = vertical ? new RectangleF(r.Left, r.Top + r.Height * i / bands, r.Width, r.Height / bands) :
                        new RectangleF(r.Left + r.Width * i / bands, r.Top, r.Width / bands, r.Height);
                    content.Append(ColorOp(c, false)).Append(Rect(band)).Append("f\n");
                }
            }
            else
            {
                Color c = ExportUtils.GetFillColor(fill);
                if (c.A > 0)
                    content.Append(ColorOp(c, false)).Append(Rect(r)).Append("f\n");
            }
        }

        private string LineStyleOp(BorderLine line)
        {
            string dash = line.Style == LineStyle.Dash ? "[6 3]" : line.Style == LineStyle.Dot ? "[1 2]" : line.Style == LineStyle.DashDot ? "[6 2 1 2]" :
                line.Style == LineStyle.DashDotDot ? "[6 2 1 2 1 2]" : "[]";
            return ColorOp(line.Color, true) + F(line.Width * 0.75f) + " w " + dash + " 0 d ";
        }

        private void AddBorder(Border border, RectangleF r)
        {
            if ((border.Lines & BorderLines.Top) != 0)
                content.Append(LineStyleOp(border.TopLine)).Append(P(r.Left, r.Top)).Append("m ").Append(P(r.Right, r.Top)).Append("l S\n");
            if ((border.Lines & BorderLines.Bottom) != 0)
                content.Append(LineStyleOp(border.BottomLine)).Append(P(r.Left, r.Bottom)).Append("m ").Append(P(r.Right, r.Bottom)).Append("l S\n");
            if ((border.Lines & BorderLines.Left) != 0)
                content.Append(LineStyleOp(border.LeftLine)).Append(P(r.Left, r.Top)).Append("m ").Append(P(r.Left, r.Bottom)).Append("l S\n");
            if ((border.Lines & BorderLines.Right) != 0)
                content.Append(LineStyleOp(border.RightLine)).Append(P(r.Right, r.Top)).Append("m ").Append(P(r.Right, r.Bottom)).Append("l S\n");
        }

        private string ShapePath(ShapeObject shape, RectangleF r)
        {
            float cx = r.Left + r.Width / 2;
            float cy = r.Top + r.Height / 2;
            switch (shape.Shape)
            {
                case ShapeKind.Ellipse:
                    StringBuilder sb = new StringBuilder();
                    if (CurvesInterpolation != CurvesInterpolationEnum.Curves)
                    {
                        int n = (int)CurvesInterpolation;
                        for (int i = 0; i < n; i++)
                        {
                            double a = 2 * Math.PI * i / n;
                            sb.Append(P(cx + (float)Math.Cos(a) * r.Width / 2, cy + (float)Math.Sin(a) * r.Height / 2)).Append(i == 0 ? "m " : "l ");
                        }
                        return sb.Append("h ").ToString();
                    }
                    float kx = r.Width / 2 * 0.5523f;
                    float ky = r.Height / 2 * 0.5523f;
                    sb.Append(P(r.Left, cy)).Append("m ");
                    sb.Append(P(r.Left, cy - ky)).Append(P(cx - kx, r.Top)).Append(P(cx, r.Top)).Append("c ");
                    sb.Append(P(cx + kx, r.Top)).Append(P(r.Right, cy - ky)).Append(P(r.Right, cy)).Append("c ");
                    sb.Append(P(r.Right, cy + ky)).Append(P(cx + kx, r.Bottom)).Append(P(cx, r.Bottom)).Append("c ");
                    sb.Append(P(cx - kx, r.Bottom)).Append(P(r.Left, cy + ky)).Append(P(r.Left, cy)).Append("c h ");
                    return sb.ToString();
                case ShapeKind.RoundRectangle:
                    float c = shape.Curve > 0 ? shape.Curve : Math.Min(r.Width, r.Height) / 4;
                    float k = c * 0.4477f;
                    return P(r.Left + c, r.Top) + "m " + P(r.Right - c, r.Top) + "l " + P(r.Right - k, r.Top) + P(r.Right, r.Top + k) + P(r.Right, r.Top + c) + "c " +
                        P(r.Right, r.Bottom - c) + "l " + P(r.Right, r.Bottom - k) + P(r.Right - k, r.Bottom) + P(r.Right - c, r.Bottom) + "c " +
                        P(r.Left + c, r.Bottom) + "l " + P(r.Left + k, r.Bottom) + P(r.Left, r.Bottom - k) + P(r.Left, r.Bottom - c) + "c " +
                        P(r.Left, r.Top + c) + "l " + P(r.Left, r.Top + k) + P(r.Left + k, r.Top) + P(r.Left + c, r.Top) + "c h ";
                case ShapeKind.Triangle:
                    return P(cx, r.Top) + "m " + P(r.Right, r.Bottom) + "l " + P(r.Left, r.Bottom) + "l h ";
                case ShapeKind.Diamond:
                    return P(cx, r.Top) + "m " + P(r.Right, cy) + "l " + P(cx, r.Bottom) + "l " + P(r.Left, cy) + "l h ";
                default:
                    return Rect(r);
            }
        }

        private void AddImage(Image image, RectangleF r)
        {
            using (Bitmap bmp = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                }
                bool gray = ColorSpace == PdfColorSpace.Grayscale;
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                byte[] pixels = new byte[data.Stride * bmp.Height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                MemoryStream raw = new MemoryStream();
                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        int i = y * data.Stride + x * 3;
                        if (gray)
                        {
                            byte v = (byte)((pixels[i + 2] * 299 + pixels[i + 1] * 587 + pixels[i] * 114) / 1000);
                            pixels[i] = pixels[i + 1] = pixels[i + 2] = v;
                            raw.WriteByte(v);
                        }
                        else
                        {
                            raw.WriteByte(pixels[i + 2]);
                            raw.WriteByte(pixels[i + 1]);
                            raw.WriteByte(pixels[i]);
                        }
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
                bmp.UnlockBits(data);
                string dict = "/Type /XObject /Subtype /Image /Width " + bmp.Width + " /Height " + bmp.Height + " /BitsPerComponent 8";
                byte[] alpha = Transparency ? Alpha(image) : null;
                if (alpha != null)
                    dict += " /SMask " + Ref(WriteStream(0, dict + " /ColorSpace /DeviceGray /Matte " + (gray ? "[1]" : "[1 1 1]"), alpha, true));
                int n;
                if (JpegCompression)
                {
                    using (MemoryStream jpeg = new MemoryStream())
                    {
                        ExportUtils.SaveJpeg(bmp, jpeg, JpegQuality);
                        n = WriteStream(0, dict + " /ColorSpace /DeviceRGB /Filter /DCTDecode", jpeg.ToArray(), false);
                    }
                }
                else
                    n = WriteStream(0, dict + (gray ? " /ColorSpace /DeviceGray" : " /ColorSpace /DeviceRGB"), raw.ToArray(), true);
                xobjects.Append("/Im" + n + " " + Ref(n) + " ");
                content.Append("q ").Append(F(r.Width * 0.75f)).Append(" 0 0 ").Append(F(r.Height * 0.75f)).Append(" ").Append(X(r.Left)).Append(" ")
                    .Append(Y(r.Bottom)).Append(" cm /Im").Append(n).Append(" Do Q\n");
            }
        }

        // PDF/A-1 allows no transparency
        private bool Transparency
        {
            get { return PdfCompliance != PdfStandard.PdfA_1a && PdfCompliance != PdfStandard.PdfA_1b; }
        }

        // the alpha of each pixel of a picture that has transparent pixels, else null
        private static byte[] Alpha(Image image)
        {
            if (!Image.IsAlphaPixelFormat(image.PixelFormat))
                return null;
            using (Bitmap bmp = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.DrawImage(image, 0, 0, image.Width, image.Height);
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] pixels = new byte[data.Stride * bmp.Height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                bmp.UnlockBits(data);
                byte[] alpha = new byte[bmp.Width * bmp.Height];
                bool transparent = false;
                for (int i = 0; i < alpha.Length; i++)
                {
                    alpha[i] = pixels[i / bmp.Width * data.Stride + i % bmp.Width * 4 + 3];
                    transparent |= alpha[i] < 255;
                }
                return transparent ? alpha : null;
            }
        }

        // draws the object as a picture: for pictures and objects that have no vector form here (barcodes, SVG...)
        private void AddObjectImage(ReportComponentBase c, RectangleF r)
        {
            float scale = PrintOptimized ? 300f / 96 : 1;
            // a pixel more at the right and bottom: objects draw their frames on the far edges of their bounds too
            using (Bitmap bmp = new Bitmap((int)Math.Ceiling((Math.Max(0, r.Width) + 1) * scale), (int)Math.Ceiling((Math.Max(0, r.Height) + 1) * scale)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (GraphicCache cache = new GraphicCache())
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(-r.Left * scale, -r.Top * scale);
                    c.Draw(new FRPaintEventArgs(g, scale, scale, cache));
                }
                AddImage(bmp, new RectangleF(r.Left, r.Top, bmp.Width / scale, bmp.Height / scale));
            }
        }

        // draws the barcode's bars in the page, so they keep their widths; one that can't be encoded draws as a picture with the reason
        private void AddBarcode(BarcodeObject barcode, RectangleF r)
        {
            int length = content.Length;
            try
            {
                barcode.UpdateAutoSize();
                using (BarcodeCanvas canvas = new BarcodeCanvas(this))
                    barcode.Barcode.DrawBarcode(canvas, barcode.AbsBounds);
            }
            catch (Exception)
            {
                content.Length = length;
                AddObjectImage(barcode, r);
            }
        }

        private static float Measure(string s, Font font)
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
                return g.MeasureString(s, font, PointF.Empty, StringFormat.GenericTypographic).Width;
        }

        private FontEntry GetFont(Font font)
        {
            string name = font.Name + "|" + font.Bold + "|" + font.Italic;
            FontEntry entry;
            if (fonts.TryGetValue(name, out entry))
                return entry;
            entry = new FontEntry();
            entry.Name = "F" + (fonts.Count + 1);
            entry.Number = Reserve();
            if (EmbeddingFonts || PdfCompliance != PdfStandard.None)
            {
                try
                {
                    entry.File = PdfFontFile.FromFont(font);
                }
                catch (FileNotFoundException)
                {
                    // no TrueType file: a standard font stands in
                }
            }
            if (entry.File != null)
                entry.BaseFont = entry.File.PostScriptName;
            else
            {
                string family = font.FontFamily.Name.ToLowerInvariant();
                string b = family.Contains("courier") || family.Contains("mono") ? "Courier" : family.Contains("times") || (family.Contains("serif") && !family.Contains("sans")) ? "Times" : "Helvetica";
                string style = b == "Times" ? (font.Bold ? (font.Italic ? "-BoldItalic" : "-Bold") : font.Italic ? "-Italic" : "-Roman") :
                    font.Bold ? (font.Italic ? "-BoldOblique" : "-Bold") : font.Italic ? "-Oblique" : "";
                entry.BaseFont = b + style;
            }
            fonts[name] = entry;
            return entry;
        }

        private string TextString(FontEntry font, string s)
        {
            if (font.File == null)
            {
                StringBuilder sb = new StringBuilder("(");
                foreach (byte b in WinAnsi.GetBytes(s))
                {
                    if (b == '(' || b == ')' || b == '\\')
                        sb.Append('\\').Append((char)b);
                    else if (b < 32 || b > 126)
                        sb.Append('\\').Append(Convert.ToString(b, 8).PadLeft(3, '0'));
                    else
                        sb.Append((char)b);
                }
                return sb.Append(")").ToString();
            }
            StringBuilder hex = new StringBuilder("<");
            foreach (char c in s)
            {
                ushort glyph = font.File.GetGlyph(c);
                if (!font.Used.ContainsKey(glyph))
                    font.Used[glyph] = c;
                hex.Append(glyph.ToString("X4"));
            }
            return hex.Append(">").ToString();
        }

        private List<string> WrapLines(TextObject text, float width)
        {
            List<string> lines = new List<string>();
            foreach (string paragraph in text.Text.Replace("\r", "").Split('\n'))
            {
                if (!text.WordWrap || Measure(paragraph, text.Font) <= width)
                {
                    lines.Add(paragraph);
                    continue;
                }
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line == "" ? word : line + " " + word;
                    if (line != "" && Measure(candidate, text.Font) > width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                        line = candidate;
                }
                lines.Add(line);
            }
            return lines;
        }

        private void AddText(TextObject text, RectangleF r)
        {
            string turn = "";
            if (text.Angle != 0)
            {
                // turned clockwise about the box's centre, as the page view draws it
                float cx = (originX + r.Left + r.Width / 2) * 0.75f;
                float cy = pageHeight - (originY + r.Top + r.Height / 2) * 0.75f;
                double angle = -text.Angle * Math.PI / 180;
                float cos = (float)Math.Cos(angle);
                float sin = (float)Math.Sin(angle);
                turn = ExportUtils.FloatToString(cos, 4) + " " + ExportUtils.FloatToString(sin, 4) + " " + ExportUtils.FloatToString(-sin, 4) + " " +
                    ExportUtils.FloatToString(cos, 4) + " " + F(cx - cx * cos + cy * sin) + " " + F(cy - cx * sin - cy * cos) + " cm ";
                if (Math.Abs(sin) > Math.Abs(cos))
                    r = new RectangleF(r.Left + (r.Width - r.Height) / 2, r.Top + (r.Height - r.Width) / 2, r.Height, r.Width);
            }
            RectangleF inner = new RectangleF(r.Left + text.Padding.Left, r.Top + text.Padding.Top, r.Width - text.Padding.Horizontal, r.Height - text.Padding.Vertical);
            Color color = ExportUtils.GetFillColor(text.TextFill);
            content.Append("q ").Append(turn);
            if (text.Clip)
                content.Append(Rect(r)).Append("W n ");
            if (TextInCurves)
            {
                using (GraphicsPath path = new GraphicsPath())
                using (StringFormat format = new StringFormat(StringFormat.GenericTypographic))
                {
                    format.Alignment = text.HorzAlign == HorzAlign.Center ? StringAlignment.Center : text.HorzAlign == HorzAlign.Right ? StringAlignment.Far : StringAlignment.Near;
                    format.LineAlignment = text.VertAlign == VertAlign.Center ? StringAlignment.Center : text.VertAlign == VertAlign.Bottom ? StringAlignment.Far : StringAlignment.Near;
                    if (!text.WordWrap)
                        format.FormatFlags |= StringFormatFlags.NoWrap;
                    path.AddString(text.Text, text.Font.FontFamily, (int)text.Font.Style, text.Font.SizeInPoints * 96 / 72, inner, format);
                    if (CurvesInterpolationText != CurvesInterpolationEnum.Curves)
                        path.Flatten(null, 16f / (int)CurvesInterpolationText);
                    content.Append(ColorOp(color, false));
                    if (path.PointCount > 0)
                    {
                        PointF[] points = path.PathPoints;
                        byte[] types = path.PathTypes;
                        for (int i = 0; i < points.Length; i++)
                        {
                            int type = types[i] & 7;
                            if (type == 0)
                                content.Append(P(points[i].X, points[i].Y)).Append("m ");
                            else if (type == 3 && i + 2 < points.Length)
                            {
                                content.Append(P(points[i].X, points[i].Y)).Append(P(points[i + 1].X, points[i + 1].Y)).Append(P(points[i + 2].X, points[i + 2].Y)).Append("c ");
                                i += 2;
                            }
                            else
                                content.Append(P(points[i].X, points[i].Y)).Append("l ");
                            if ((types[i] & 0x80) != 0)
                                content.Append("h ");
                        }
                        content.Append("f\n");
                    }
                }
                content.Append("Q\n");
                return;
            }
            FontEntry font = GetFont(text.Font);
            FontFamily family = text.Font.FontFamily;
            float lineHeight = text.LineHeight > 0 ? text.LineHeight : text.Font.GetHeight(96);
            float ascent = text.Font.SizeInPoints * 96 / 72 * family.GetCellAscent(text.Font.Style) / family.GetEmHeight(text.Font.Style);
            List<string> lines = WrapLines(text, inner.Width);
            float top = inner.Top;
            if (text.VertAlign == VertAlign.Center)
                top += (inner.Height - lines.Count * lineHeight) / 2;
            else if (text.VertAlign == VertAlign.Bottom)
                top += inner.Height - lines.Count * lineHeight;
            content.Append("BT /").Append(font.Name).Append(" ").Append(F(text.Font.SizeInPoints)).Append(" Tf ").Append(ColorOp(color, false)).Append("\n");
            for (int i = 0; i < lines.Count; i++)
            {
                float left = inner.Left;
                if (text.HorzAlign == HorzAlign.Center)
                    left += (inner.Width - Measure(lines[i], text.Font)) / 2;
                else if (text.HorzAlign == HorzAlign.Right)
                    left += inner.Width - Measure(lines[i], text.Font);
                content.Append("1 0 0 1 ").Append(P(left, top + i * lineHeight + ascent)).Append("Tm ").Append(TextString(font, lines[i])).Append(" Tj\n");
            }
            content.Append("ET Q\n");
        }

        private void AddObject(ReportComponentBase c)
        {
            if (c is RichObject)
                c = ((RichObject)c).ToTextObject();
            if (c is CellularTextObject)
            {
                foreach (FastReport.Table.TableRow row in ((CellularTextObject)c).GetTable().Rows)
                {
                    for (int i = 0; i < row.Count; i++)
                        AddObject(row[i]);
                }
                return;
            }
            RectangleF r = c.AbsBounds;
            if (c is LineObject)
            {
                content.Append(LineStyleOp(c.Border.TopLine)).Append(P(r.Left, r.Top)).Append("m ").Append(P(r.Right, r.Bottom)).Append("l S\n");
                return;
            }
            if (c is ShapeObject)
            {
                Color fill = ExportUtils.GetFillColor(c.Fill);
                content.Append(LineStyleOp(c.Border.TopLine));
                if (fill.A > 0)
                    content.Append(ColorOp(fill, false));
                content.Append(ShapePath((ShapeObject)c, r)).Append(fill.A > 0 ? "B\n" : "S\n");
                return;
            }
            if (c is PictureObject && ImagesOriginalResolution && ((PictureObject)c).Image != null)
            {
                AddFill(c.Fill, r);
                AddImage(((PictureObject)c).Image, r);
            }
            else if (c is TextObject)
            {
                AddFill(c.Fill, r);
                AddText((TextObject)c, r);
            }
            else if (c.GetType() == typeof(ReportComponentBase) || c is BandBase)
                AddFill(c.Fill, r);
            else if (c is BarcodeObject && !String.IsNullOrEmpty(((BarcodeObject)c).Text))
            {
                AddFill(c.Fill, r);
                AddBarcode((BarcodeObject)c, r);
            }
            else
                AddObjectImage(c, r);
            AddBorder(c.Border, r);
        }

        #endregion

        /// <inheritdoc/>
        protected override void Start()
        {
            pdf = new MemoryStream();
            xref = new List<long>();
            pages = new List<int>();
            fonts = new Dictionary<string, FontEntry>();
            xobjects = new StringBuilder();
            extGStates = new StringBuilder();
            outlines = new List<string>();
            key = null;
            fileId = MD5Hash(Encoding.UTF8.GetBytes(Guid.NewGuid().ToString() + DateTime.Now.Ticks));
            if (PdfCompliance == PdfStandard.None && (UserPassword != "" || OwnerPassword != ""))
                PrepareEncryption();
            bool pdfA1 = PdfCompliance == PdfStandard.PdfA_1a || PdfCompliance == PdfStandard.PdfA_1b;
            Write(pdfA1 ? "%PDF-1.4\n" : "%PDF-1.7\n");
            pdf.Write(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' }, 0, 6);
            Reserve();
            Reserve();
            resources = Reserve();
            bool sign = IsDigitalSignEnable && DigitalSignCertificatePath != "";
            signatureField = sign ? Reserve() : 0;
            signatureDict = sign ? Reserve() : 0;
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            content = new StringBuilder();
            float width = ExportUtils.GetPageWidth(page) * Units.Millimeters;
            float height = ExportUtils.GetPageHeight(page) * Units.Millimeters;
            pageHeight = height * 0.75f;
            originX = page.LeftMargin * Units.Millimeters;
            originY = page.TopMargin * Units.Millimeters;
            RectangleF paper = new RectangleF(-originX, -originY, width, height);
            if (Background)
                AddFill(page.Fill, paper);
            AddWatermark(page, paper, false);
            foreach (Base obj in page.AllObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || !c.Visible || !c.Exportable)
                    continue;
                AddObject(c);
                if (Outline && c.Bookmark != "")
                    outlines.Add(pages.Count + "\n" + Y(c.AbsTop) + "\n" + c.Bookmark);
            }
            AddBorder(page.Border, paper);
            AddWatermark(page, paper, true);
            int contents = WriteStream(0, "", WinAnsi.GetBytes(content.ToString()), true);
            string box = "[0 0 " + F(width * 0.75f) + " " + F(pageHeight) + "]";
            pages.Add(WriteObject(0, "<< /Type /Page /Parent 2 0 R /MediaBox " + box + (PdfCompliance == PdfStandard.PdfX_4 ? " /TrimBox " + box : "") +
                " /Resources " + Ref(resources) + " /Contents " + Ref(contents) +
                (signatureField != 0 && pages.Count == 0 ? " /Annots [" + Ref(signatureField) + "]" : "") + " >>"));
        }

        // the page's watermark, its picture and its text: those on top of the objects, or those under them
        private void AddWatermark(ReportPage page, RectangleF paper, bool onTop)
        {
            Watermark watermark = page.Watermark;
            if (!watermark.Enabled)
                return;
            if (watermark.Image != null && watermark.ShowImageOnTop == onTop)
            {
                using (Bitmap bmp = new Bitmap((int)paper.Width, (int)paper.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    using (GraphicCache cache = new GraphicCache())
                        watermark.DrawImage(new FRPaintEventArgs(g, 1, 1, cache), new RectangleF(0, 0, bmp.Width, bmp.Height), page.Report, true);
                    // PDF/A-1 has no soft mask: only the part of the page that the picture covers, so the page shows around it
                    byte[] opacity = Transparency ? null : Alpha(bmp);
                    int[] covered = opacity == null ? null : Enumerable.Range(0, opacity.Length).Where(i => opacity[i] > 0).ToArray();
                    if (covered == null)
                        AddImage(bmp, paper);
                    else if (covered.Length > 0)
                    {
                        Rectangle part = Rectangle.FromLTRB(covered.Min(i => i % bmp.Width), covered[0] / bmp.Width, covered.Max(i => i % bmp.Width) + 1, covered.Last() / bmp.Width + 1);
                        using (Bitmap picture = bmp.Clone(part, bmp.PixelFormat))
                            AddImage(picture, new RectangleF(paper.X + part.X, paper.Y + part.Y, part.Width, part.Height));
                    }
                }
            }
            TextObject text = watermark.GetTextObject();
            if (text == null || watermark.ShowTextOnTop != onTop)
                return;
            if (watermark.TextRotation == WatermarkTextRotation.Vertical)
                text.Angle = 270;
            else if (watermark.TextRotation == WatermarkTextRotation.ForwardDiagonal)
                text.Angle = 360 - (int)(Math.Atan(paper.Height / paper.Width) * 180 / Math.PI);
            else if (watermark.TextRotation == WatermarkTextRotation.BackwardDiagonal)
                text.Angle = (int)(Math.Atan(paper.Height / paper.Width) * 180 / Math.PI);
            // the text fill's alpha as the opacity of an ExtGState
            int alpha = Transparency ? ExportUtils.GetFillColor(text.TextFill).A : 255;
            string state = "/GS" + alpha;
            if (!extGStates.ToString().Contains(state + " "))
                extGStates.Append(state + " << /ca " + F(alpha / 255f) + " >> ");
            content.Append("q " + state + " gs\n");
            AddText(text, paper);
            content.Append("Q\n");
        }

        private void WriteFont(FontEntry font)
        {
            if (font.File == null)
            {
                WriteObject(font.Number, "<< /Type /Font /Subtype /Type1 /BaseFont /" + font.BaseFont + " /Encoding /WinAnsiEncoding >>");
                return;
            }
            PdfFontFile file = font.File;
            int fontFile = WriteStream(0, "/Length1 " + file.Data.Length, file.Data, true);
            int em = file.UnitsPerEm;
            int descriptor = WriteObject(0, "<< /Type /FontDescriptor /FontName /" + font.BaseFont + " /Flags 32 /FontBBox [" + file.BBox[0] * 1000 / em + " " +
                file.BBox[1] * 1000 / em + " " + file.BBox[2] * 1000 / em + " " + file.BBox[3] * 1000 / em + "] /ItalicAngle 0 /Ascent " + file.Ascent * 1000 / em +
                " /Descent " + file.Descent * 1000 / em + " /CapHeight " + file.Ascent * 1000 / em + " /StemV 80 /FontFile2 " + Ref(fontFile) + " >>");
            StringBuilder widths = new StringBuilder();
            StringBuilder cmap = new StringBuilder();
            int count = 0;
            foreach (KeyValuePair<ushort, char> glyph in font.Used)
            {
                widths.Append(glyph.Key).Append(" [").Append(file.GetWidth(glyph.Key)).Append("] ");
                if (count % 100 == 0)
                    cmap.Append(count > 0 ? "endbfchar\n" : "").Append(Math.Min(100, font.Used.Count - count)).Append(" beginbfchar\n");
                cmap.Append("<").Append(glyph.Key.ToString("X4")).Append("> <").Append(((int)glyph.Value).ToString("X4")).Append(">\n");
                count++;
            }
            if (count > 0)
                cmap.Append("endbfchar\n");
            int cidFont = Reserve();
            WriteObject(cidFont, "<< /Type /Font /Subtype /CIDFontType2 /BaseFont /" + font.BaseFont + " /CIDSystemInfo << /Registry " + Str("Adobe", cidFont) +
                " /Ordering " + Str("Identity", cidFont) + " /Supplement 0 >> /FontDescriptor " + Ref(descriptor) + " /CIDToGIDMap /Identity /DW 1000 /W [" + widths + "] >>");
            int toUnicode = WriteStream(0, "", WinAnsi.GetBytes("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n" +
                "/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n" + cmap +
                "endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n"), true);
            WriteObject(font.Number, "<< /Type /Font /Subtype /Type0 /BaseFont /" + font.BaseFont + " /Encoding /Identity-H /DescendantFonts [" + Ref(cidFont) +
                "] /ToUnicode " + Ref(toUnicode) + " >>");
        }

        private string WriteOutlines()
        {
            if (outlines.Count == 0)
                return "";
            int root = Reserve();
            int first = xref.Count + 1;
            for (int i = 0; i < outlines.Count; i++)
            {
                string[] item = outlines[i].Split(new char[] { '\n' }, 3);
                int n = first + i;
                Reserve();
                WriteObject(n, "<< /Title " + Str(item[2], n) + " /Parent " + Ref(root) + (i > 0 ? " /Prev " + Ref(n - 1) : "") +
                    (i < outlines.Count - 1 ? " /Next " + Ref(n + 1) : "") + " /Dest [" + Ref(pages[int.Parse(item[0])]) + " /XYZ 0 " + item[1] + " 0] >>");
            }
            WriteObject(root, "<< /Type /Outlines /First " + Ref(first) + " /Last " + Ref(first + outlines.Count - 1) + " /Count " + outlines.Count + " >>");
            return " /Outlines " + Ref(root) + (Outline ? " /PageMode /UseOutlines" : "");
        }

        private string WriteMetadata()
        {
            string name = PdfCompliance.ToString();
            bool pdfX = PdfCompliance == PdfStandard.PdfX_4;
            string xmp = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n" +
                "<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n" +
                (pdfX ? "<rdf:Description rdf:about=\"\" xmlns:pdfxid=\"http://www.npes.org/pdfx/ns/id/\"><pdfxid:GTS_PDFXVersion>PDF/X-4</pdfxid:GTS_PDFXVersion></rdf:Description>\n" :
                "<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"><pdfaid:part>" + name[5] + "</pdfaid:part><pdfaid:conformance>" +
                char.ToUpper(name[6]) + "</pdfaid:conformance></rdf:Description>\n") +
                "<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">" +
                System.Security.SecurityElement.Escape(Title) + "</rdf:li></rdf:Alt></dc:title><dc:creator><rdf:Seq><rdf:li>" + System.Security.SecurityElement.Escape(Author) +
                "</rdf:li></rdf:Seq></dc:creator></rdf:Description>\n<rdf:Description rdf:about=\"\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\"><pdf:Producer>" +
                System.Security.SecurityElement.Escape(Producer) + "</pdf:Producer></rdf:Description>\n</rdf:RDF>\n</x:xmpmeta>\n<?xpacket end=\"w\"?>";
            int metadata = WriteStream(0, "/Type /Metadata /Subtype /XML", Encoding.UTF8.GetBytes(xmp), false);
            return " /Metadata " + Ref(metadata) + " /OutputIntents [<< /Type /OutputIntent /S " + (pdfX ? "/GTS_PDFX" : "/GTS_PDFA1") +
                " /OutputConditionIdentifier (sRGB IEC61966-2.1) /RegistryName (http://www.color.org) /Info (sRGB IEC61966-2.1) >>]";
        }

        private string OpenAction()
        {
            string page = Ref(pages[0]);
            switch (DefaultZoom)
            {
                case MagnificationFactor.FitWidth:
                    return " /OpenAction [" + page + " /FitH null]";
                case MagnificationFactor.FitHeight:
                    return " /OpenAction [" + page + " /FitV null]";
                case MagnificationFactor.FitBest:
                    return " /OpenAction [" + page + " /Fit]";
                default:
                    float zoom = DefaultZoom == MagnificationFactor.Actual ? 1 : Zooms[(int)DefaultZoom - (int)MagnificationFactor.Percent_8];
                    return " /OpenAction [" + page + " /XYZ null null " + F(zoom) + "]";
            }
        }

        /// <inheritdoc/>
        protected override void Finish()
        {
            foreach (FontEntry font in fonts.Values)
                WriteFont(font);
            StringBuilder fontList = new StringBuilder();
            foreach (FontEntry font in fonts.Values)
                fontList.Append("/" + font.Name + " " + Ref(font.Number) + " ");
            WriteObject(resources, "<< /ProcSet [/PDF /Text /ImageB /ImageC] /Font << " + fontList + ">> /XObject << " + xobjects + ">> /ExtGState << " + extGStates + ">> >>");
            StringBuilder kids = new StringBuilder();
            foreach (int page in pages)
                kids.Append(Ref(page)).Append(" ");
            WriteObject(2, "<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
            int info = Reserve();
            string date = "D:" + DateTime.Now.ToString("yyyyMMddHHmmss");
            WriteObject(info, "<< /Title " + Str(Title, info) + " /Author " + Str(Author, info) + " /Subject " + Str(Subject, info) + " /Keywords " + Str(Keywords, info) +
                " /Creator " + Str(Creator, info) + " /Producer " + Str(Producer, info) + " /CreationDate " + Str(date, info) +
                (PdfCompliance == PdfStandard.PdfX_4 ? " /GTS_PDFXVersion " + Str("PDF/X-4", info) + " /Trapped /False" : "") + " >>");
            StringBuilder catalog = new StringBuilder("<< /Type /Catalog /Pages 2 0 R");
            catalog.Append(WriteOutlines()).Append(OpenAction());
            catalog.Append(" /ViewerPreferences << /HideToolbar " + HideToolbar.ToString().ToLower() + " /HideMenubar " + HideMenubar.ToString().ToLower() +
                " /HideWindowUI " + HideWindowUI.ToString().ToLower() + " /FitWindow " + FitWindow.ToString().ToLower() + " /CenterWindow " +
                CenterWindow.ToString().ToLower() + (PrintScaling ? "" : " /PrintScaling /None") + " >>");
            if (ShowPrintDialog)
            {
                int js = Reserve();
                WriteObject(js, "<< /S /JavaScript /JS " + Str("this.print({bUI: true});", js) + " >>");
                catalog.Append(" /Names << /JavaScript << /Names [" + Str("print", 1) + " " + Ref(js) + "] >> >>");
            }
            if (PdfCompliance != PdfStandard.None)
                catalog.Append(WriteMetadata());
            if (signatureField != 0)
            {
                WriteObject(signatureField, "<< /Type /Annot /Subtype /Widget /FT /Sig /F 132 /Rect [0 0 0 0] /T " + Str("Signature1", signatureField) +
                    " /V " + Ref(signatureDict) + " /P " + Ref(pages[0]) + " >>");
                Begin(signatureDict);
                Write("<< /Type /Sig /Filter /Adobe.PPKLite /SubFilter /adbe.pkcs7.detached /Name " + Str(Author, signatureDict) +
                    " /Reason " + Str(DigitalSignReason, signatureDict) + " /Location " + Str(DigitalSignLocation, signatureDict) +
                    " /ContactInfo " + Str(DigitalSignContactInfo, signatureDict) + " /M " + Str(date, signatureDict) + " /ByteRange ");
                byteRangePos = pdf.Position;
                Write("[0 0000000000 0000000000 0000000000] /Contents ");
                contentsPos = pdf.Position;
                Write("<" + new string('0', SignatureSize * 2) + "> >>\nendobj\n");
                catalog.Append(" /AcroForm << /Fields [" + Ref(signatureField) + "] /SigFlags 3" + (InteractiveForms ? " /NeedAppearances true" : "") + " >>");
            }
            else if (InteractiveForms)
                catalog.Append(" /AcroForm << /Fields [] /NeedAppearances true >>");
            WriteObject(1, catalog.Append(" >>").ToString());
            int encrypt = 0;
            if (key != null)
            {
                byte[] k = key;
                key = null;
                encrypt = WriteObject(0, encryptDict);
                key = k;
            }
            long start = pdf.Position;
            Write("xref\n0 " + (xref.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in xref)
                Write(offset.ToString("D10") + " 00000 n \n");
            Write("trailer\n<< /Size " + (xref.Count + 1) + " /Root 1 0 R /Info " + Ref(info) + " /ID [<" + Hex(fileId) + "> <" + Hex(fileId) + ">]" +
                (encrypt != 0 ? " /Encrypt " + Ref(encrypt) : "") + " >>\nstartxref\n" + start + "\n%%EOF\n");
            byte[] bytes = pdf.ToArray();
            if (signatureField != 0)
                Sign(bytes);
            Stream.Write(bytes, 0, bytes.Length);
        }

        private void Sign(byte[] bytes)
        {
            int end = (int)contentsPos + 2 + SignatureSize * 2;
            byte[] range = WinAnsi.GetBytes(String.Format("[0 {0,10} {1,10} {2,10}]", contentsPos, end, bytes.Length - end));
            Array.Copy(range, 0, bytes, byteRangePos, range.Length);
            byte[] data = new byte[contentsPos + bytes.Length - end];
            Array.Copy(bytes, data, contentsPos);
            Array.Copy(bytes, end, data, contentsPos, bytes.Length - end);
            using (X509Certificate2 certificate = new X509Certificate2(DigitalSignCertificatePath, DigitalSignCertificatePassword))
            {
                SignedCms cms = new SignedCms(new ContentInfo(data), true);
                CmsSigner signer = new CmsSigner(certificate);
                signer.IncludeOption = X509IncludeOption.EndCertOnly;
                signer.DigestAlgorithm = new System.Security.Cryptography.Oid("2.16.840.1.101.3.4.2.1");
                cms.ComputeSignature(signer, true);
                byte[] signature = WinAnsi.GetBytes(Hex(cms.Encode()));
                if (signature.Length > SignatureSize * 2)
                    throw new InvalidOperationException("The signature is larger than its place in the file.");
                Array.Copy(signature, 0, bytes, contentsPos + 1, signature.Length);
            }
        }
    }
}
