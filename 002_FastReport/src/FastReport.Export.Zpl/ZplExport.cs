using System;
using System.Drawing;
using System.Text;
using FastReport.Barcode;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Export.Zpl
{
    /// <summary>
    /// Exports the prepared pages as labels in the Zebra Programming Language: one ^XA ... ^XZ label a page,
    /// texts at their places (^FO, ^A0, ^FB, ^FD), lines and boxes (^GB, ^GE), barcodes (^BC, ^BQ)
    /// and pictures as bitmaps (^GFA).
    /// </summary>
    public class ZplExport : ExportBase
    {
        /// <summary>
        /// The printer's resolution in dots a millimeter (and the dots an inch).
        /// </summary>
        public enum ZplDensity
        {
            /// <summary>6 dots/mm, 152 dpi.</summary>
            d6_dpmm_152_dpi = 6,

            /// <summary>8 dots/mm, 203 dpi.</summary>
            d8_dpmm_203_dpi = 8,

            /// <summary>12 dots/mm, 300 dpi.</summary>
            d12_dpmm_300_dpi = 12,

            /// <summary>24 dots/mm, 600 dpi.</summary>
            d24_dpmm_600_dpi = 24
        }

        /// <summary>
        /// The language level written.
        /// </summary>
        public enum ZplVersions
        {
            /// <summary>ZPL: plain field data, ^ and ~ left out of texts.</summary>
            ZPL,

            /// <summary>ZPL II: UTF-8 texts (^CI28) with ^ and ~ hex-escaped (^FH).</summary>
            ZPL2
        }

        private StringBuilder label;

        /// <summary>
        /// Gets or sets the printer's resolution.
        /// </summary>
        public ZplDensity Density { get; set; } = ZplDensity.d8_dpmm_203_dpi;

        /// <summary>
        /// Gets or sets the language level.
        /// </summary>
        public ZplVersions Version { get; set; } = ZplVersions.ZPL2;

        /// <summary>
        /// Gets or sets whether pictures are sent as bitmaps (they are left out otherwise).
        /// </summary>
        public bool PrintAsBitmap { get; set; } = true;

        /// <summary>
        /// Gets or sets the scale of the fonts.
        /// </summary>
        public float FontScale { get; set; } = 1;

        /// <inheritdoc/>
        protected override string GetFileFilter()
        {
            return Res.Get("Export,Zpl,File");
        }

        /// <inheritdoc/>
        public override bool ShowDialog()
        {
            using (ZplExportForm form = new ZplExportForm())
                return form.ShowDialog(this);
        }

        private int Dots(float pixels)
        {
            return (int)Math.Round(pixels / Units.Millimeters * (int)Density);
        }

        private void Add(string format, params object[] args)
        {
            label.Append(String.Format(System.Globalization.CultureInfo.InvariantCulture, format, args));
        }

        private string FieldData(string text)
        {
            text = text.Replace("\r\n", "\n");
            if (Version == ZplVersions.ZPL2)
                text = text.Replace("_", "_5F").Replace("^", "_5E").Replace("~", "_7E");
            else
                text = text.Replace("^", "").Replace("~", "");
            return (Version == ZplVersions.ZPL2 ? "^FH" : "") + "^FD" + text.Replace("\n", "\\&") + "^FS";
        }

        /// <inheritdoc/>
        protected override void ExportPageBegin(ReportPage page)
        {
            label = new StringBuilder();
            float left = page.LeftMargin * Units.Millimeters;
            float top = page.TopMargin * Units.Millimeters;
            Add("^XA\r\n^PW{0}\r\n^LL{1}\r\n", Dots(ExportUtils.GetPageWidth(page) * Units.Millimeters), Dots(ExportUtils.GetPageHeight(page) * Units.Millimeters));
            if (Version == ZplVersions.ZPL2)
                Add("^CI28\r\n");
            foreach (Base obj in page.AllObjects)
            {
                ReportComponentBase c = obj as ReportComponentBase;
                if (c == null || c is BandBase || !c.Visible || !c.Exportable)
                    continue;
                if (c is RichObject)
                    c = ((RichObject)c).ToTextObject();
                int x = Dots(c.AbsLeft + left);
                int y = Dots(c.AbsTop + top);
                int w = Dots(c.Width);
                int h = Dots(c.Height);
                int thickness = Math.Max(1, Dots(c.Border.Width));
                if (c is LineObject)
                {
                    Add("^FO{0},{1}^GB{2},{3},{4}^FS\r\n", Math.Min(x, x + w), Math.Min(y, y + h), Math.Max(Math.Abs(w), thickness), Math.Max(Math.Abs(h), thickness), thickness);
                    continue;
                }
                if (c is ShapeObject)
                {
                    if (((ShapeObject)c).Shape == ShapeKind.Ellipse)
                        Add("^FO{0},{1}^GE{2},{3},{4}^FS\r\n", x, y, w, h, thickness);
                    else
                        Add("^FO{0},{1}^GB{2},{3},{4}^FS\r\n", x, y, w, h, thickness);
                    continue;
                }
                if (c is TextObject && ((TextObject)c).Text != "")
                {
                    TextObject text = (TextObject)c;
                    int size = Math.Max(1, (int)Math.Round(text.Font.SizeInPoints * 25.4f / 72 * (int)Density * FontScale));
                    string align = text.HorzAlign == HorzAlign.Center ? "C" : text.HorzAlign == HorzAlign.Right ? "R" : text.HorzAlign == HorzAlign.Justify ? "J" : "L";
                    Add("^FO{0},{1}^A0N,{2},{2}^FB{3},{4},0,{5}", x, y, size, w, Math.Max(1, h / size), align);
                    label.Append(FieldData(text.Text)).Append("\r\n");
                }
                else if (c is BarcodeObject)
                {
                    BarcodeObject barcode = (BarcodeObject)c;
                    if (barcode.Barcode is Barcode2DBase)
                        Add("^FO{0},{1}^BQN,2,{2}", x, y, Math.Max(1, Math.Min(10, w / 30)));
                    else
                        Add("^FO{0},{1}^BY{2}^BCN,{3},{4},N,N", x, y, Math.Max(1, (int)Density / 4), h, barcode.ShowText ? "Y" : "N");
                    label.Append(FieldData((barcode.Barcode is Barcode2DBase ? "QA," : "") + barcode.Text)).Append("\r\n");
                }
                else if (c is PictureObject && PrintAsBitmap && w > 0 && h > 0)
                    AddBitmap(c, x, y, w, h);
                if (c.Border.Lines == BorderLines.All)
                    Add("^FO{0},{1}^GB{2},{3},{4}^FS\r\n", x, y, w, h, thickness);
                else
                {
                    if ((c.Border.Lines & BorderLines.Top) != 0)
                        Add("^FO{0},{1}^GB{2},{3},{3}^FS\r\n", x, y, w, thickness);
                    if ((c.Border.Lines & BorderLines.Bottom) != 0)
                        Add("^FO{0},{1}^GB{2},{3},{3}^FS\r\n", x, y + h - thickness, w, thickness);
                    if ((c.Border.Lines & BorderLines.Left) != 0)
                        Add("^FO{0},{1}^GB{2},{3},{2}^FS\r\n", x, y, thickness, h);
                    if ((c.Border.Lines & BorderLines.Right) != 0)
                        Add("^FO{0},{1}^GB{2},{3},{2}^FS\r\n", x + w - thickness, y, thickness, h);
                }
            }
            Add("^XZ\r\n");
            ExportUtils.Write(Stream, label.ToString());
        }

        private void AddBitmap(ReportComponentBase c, int x, int y, int w, int h)
        {
            float scale = (int)Density * 1f / Units.Millimeters;
            int bytesPerRow = (w + 7) / 8;
            StringBuilder hex = new StringBuilder();
            using (Bitmap bitmap = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (GraphicCache cache = new GraphicCache())
                {
                    g.Clear(Color.White);
                    g.TranslateTransform(-c.AbsLeft * scale, -c.AbsTop * scale);
                    ObjectPainter.Draw(c, new FRPaintEventArgs(g, scale, scale, cache));
                }
                for (int row = 0; row < h; row++)
                {
                    for (int b = 0; b < bytesPerRow; b++)
                    {
                        int value = 0;
                        for (int bit = 0; bit < 8; bit++)
                        {
                            int px = b * 8 + bit;
                            if (px < w && bitmap.GetPixel(px, row).GetBrightness() < 0.5f)
                                value |= 0x80 >> bit;
                        }
                        hex.Append(ExportUtils.HexEncode((byte)value));
                    }
                }
            }
            Add("^FO{0},{1}^GFA,{2},{2},{3},{4}^FS\r\n", x, y, bytesPerRow * h, bytesPerRow, hex);
        }
    }
}
