using System;
using System.Drawing;
using FastReport.Utils;
using QRCoder;

namespace FastReport.Barcode
{
    /// <summary>
    /// The QR code.
    /// </summary>
    public class BarcodeQR : Barcode2DBase
    {
        /// <summary>
        /// Gets or sets the error correction level.
        /// </summary>
        public QRCodeErrorCorrection ErrorCorrection { get; set; } = QRCodeErrorCorrection.L;

        /// <summary>
        /// Gets or sets whether a quiet zone is drawn around the code.
        /// </summary>
        public bool QuietZone { get; set; } = true;

        /// <summary>
        /// Draws the modules of the data's QR code (made by QRCoder) as a square in the rectangle's top left corner.
        /// </summary>
        public override void DrawBarcode(IGraphics g, RectangleF rect)
        {
            QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), ErrorCorrection.ToString());
            using (QRCodeData data = QRCodeGenerator.GenerateQrCode(Text, level))
            using (Brush brush = new SolidBrush(Color))
            {
                // QRCoder's matrix holds a quiet zone of 4 modules around the code
                int skip = QuietZone ? 0 : 4;
                int count = data.ModuleMatrix.Count - skip * 2;
                float size = Math.Min(rect.Width, rect.Height) / count;
                for (int y = 0; y < count; y++)
                {
                    for (int x = 0; x < count; x++)
                    {
                        if (data.ModuleMatrix[y + skip][x + skip])
                            g.FillRectangle(brush, rect.Left + x * size, rect.Top + y * size, size, size);
                    }
                }
            }
        }
    }
}
