using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using FastReport;
using FastReport.Export.OoXML;
using FastReport.Utils;

namespace OoXmlPackage
{
    /// <summary>
    /// A PNG picture part of a package.
    /// </summary>
    internal class ImagePart : PackagePart
    {
        private string fileName;

        /// <inheritdoc/>
        public override string FileName
        {
            get { return fileName; }
        }

        /// <inheritdoc/>
        public override string RelationType()
        {
            return "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
        }

        /// <inheritdoc/>
        public override string ContentType()
        {
            return "image/png";
        }

        /// <summary>
        /// Moves the part to another path.
        /// </summary>
        public void SetFileName(string value)
        {
            fileName = value;
        }

        /// <summary>
        /// Returns a name made of the picture's content, the same for the same picture.
        /// </summary>
        public string GetImageName(Bitmap bitmap)
        {
            // The picture is hashed as PNG bytes. The 16-byte MD5 becomes 32 upper-case hex
            // characters once the dashes are removed, so equal pictures get equal names.
            using (MemoryStream stream = new MemoryStream())
            using (MD5 md5 = MD5.Create())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return BitConverter.ToString(md5.ComputeHash(stream.ToArray())).Replace("-", "");
            }
        }

        /// <summary>
        /// Draws the object (only its fill when <paramref name="fillOnly"/>) and stores the picture in the package.
        /// </summary>
        public void RenderObject(ReportComponentBase obj, OOExportBase export, bool fillOnly)
        {
            // The size is rounded up, so a width of 10.2 becomes 11. It is at least 1 by 1 because
            // Bitmap rejects a zero width or height.
            using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(obj.Width)), Math.Max(1, (int)Math.Ceiling(obj.Height))))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (GraphicCache cache = new GraphicCache())
                {
                    if (fillOnly)
                    {
                        // The fill is drawn in the bitmap's own coordinates, from 0,0.
                        using (Brush brush = obj.Fill.CreateBrush(new RectangleF(0, 0, obj.Width, obj.Height)))
                            g.FillRectangle(brush, 0, 0, obj.Width, obj.Height);
                    }
                    else
                    {
                        // Draw paints at the object's absolute position, so the origin is shifted
                        // to place that position at the bitmap's top-left corner.
                        g.TranslateTransform(-obj.AbsLeft, -obj.AbsTop);
                        obj.Draw(new FRPaintEventArgs(g, 1, 1, cache));
                    }
                }
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                // Rewound so the archive reads the PNG from its start.
                stream.Position = 0;
                // Stored under the current FileName, so SetFileName has to be called before this.
                export.GetZipArchive().AddStream(FileName, stream);
            }
        }

        /// <summary>
        /// Initializes a part with the given path.
        /// </summary>
        public ImagePart(string fileName)
        {
            this.fileName = fileName;
        }
    }
}
