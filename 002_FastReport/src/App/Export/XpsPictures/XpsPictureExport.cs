/*
 * Renders one report component to a PNG and stores it in the XPS zip archive as a package part of
 * relation type Image. RenderImageToStream increments the export's shared picture counter to build
 * a unique part name. It draws the component into a bitmap sized to its rounded width and height,
 * then returns that name for the caller to reference.
 */
using System;
 using System.Drawing;
 using System.Drawing.Imaging;
 using System.Drawing.Drawing2D;
using FastReport;
using FastReport.Utils;

namespace App.Export.XpsPictures
{
    internal class XpsPictureExport : OoXmlPackage.PackagePart
    {
        public override string RelationType() 
        {
            return "Image";
        }

        public override string ContentType() 
        {
            return null;
        }

        private FastReport.ReportComponentBase component;
        private string fileName;

        public override string FileName 
        {
            get { return fileName; }
        }

        internal string RenderImageToStream(FastReport.Export.OoXML.XPSExport export, FastReport.ReportComponentBase obj, bool opaque)
        {
            export.picturesCount++;
            // For example, a third picture from object Picture1 becomes /Pictures/Picture1_3.png,
            // and the counter keeps names distinct when the same object is rendered twice.
            fileName = "/Pictures/" + obj.Name + "_" + export.picturesCount.ToString() + ".png";
            using (Image image = new Bitmap((int)Math.Round(obj.Width), (int)Math.Round(obj.Height)))
            {
                using (Graphics g = Graphics.FromImage(image))
                {
                    using (GraphicCache cache = new GraphicCache())
                    {
                        // The component draws at its page coordinates, so shifting by its absolute
                        // position places it at the bitmap's origin.
                        g.TranslateTransform(-obj.AbsLeft, -obj.AbsTop);
                        if (opaque)
                            g.Clear(Color.Transparent);
                        obj.Draw(new FastReport.FRPaintEventArgs(g, 1.0f, 1.0f, cache));
                        System.IO.MemoryStream imageStream = new System.IO.MemoryStream();
                        (image as Bitmap).SetResolution(96, 96);
                        image.Save(imageStream, ImageFormat.Png);
                        // Rewinds the stream so the archive reads the PNG from its start.
                        imageStream.Position = 0;
                        export.GetZipArchive().AddStream(FastReport.Export.ExportUtils.NormalizeZipPath(fileName), imageStream);
                    }
                }
            }
            return fileName;
        }

        public XpsPictureExport(FastReport.ReportComponentBase obj)
        {
            component = obj;
        }
    }
}
