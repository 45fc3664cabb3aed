using System;
using System.ComponentModel;
using System.IO;
using FastReport.Utils;
using Svg;

namespace FastReport.SVG
{
    /// <summary>
    /// An object that prints an SVG picture.
    /// </summary>
    public class SVGObject : PictureObjectBase
    {
        private string svgString;

        /// <summary>
        /// Gets or sets the SVG text of the picture.
        /// </summary>
        public string SVGString
        {
            get { return svgString; }
            set
            {
                svgString = value;
                // Parsing happens here, so an SVG text that does not parse throws from the setter.
                // Null or empty text leaves no document, and GetImage then returns null.
                SvgDocument = String.IsNullOrEmpty(value) ? null : SvgDocument.FromSvg<SvgDocument>(value);
                // The grayscale copy was built from the old text, so it is dropped here and
                // rebuilt by GetImage when next needed.
                SVGGrayscale = null;
            }
        }

        /// <summary>
        /// Gets the parsed picture.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgDocument SvgDocument { get; private set; }

        /// <summary>
        /// Gets or sets the grayscale copy of the picture shown when <see cref="PictureObjectBase.Grayscale"/> is on.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgDocument SVGGrayscale { get; set; }

        /// <summary>
        /// Returns a copy of the picture with its fill and stroke colors turned to gray.
        /// </summary>
        public SvgDocument GetSVGGrayscale()
        {
            // The text is parsed again rather than the shown document being changed, so the
            // colored picture stays as it is.
            SvgDocument doc = SvgDocument.FromSvg<SvgDocument>(svgString);
            foreach (SvgElement element in doc.Descendants())
            {
                element.Fill = ToGray(element.Fill);
                element.Stroke = ToGray(element.Stroke);
            }
            return doc;
        }

        private static SvgPaintServer ToGray(SvgPaintServer paint)
        {
            SvgColourServer colour = paint as SvgColourServer;
            // Only plain colors are turned to gray; other paint servers and the None, Inherit and
            // NotSet values come back unchanged.
            if (colour == null || paint == SvgPaintServer.None || paint == SvgPaintServer.Inherit || paint == SvgPaintServer.NotSet)
                return paint;
            System.Drawing.Color c = colour.Colour;
            // Weighted sum of the channels, then truncated: pure red (255, 0, 0) gives 76.245, so
            // the gray is 76. The weights add to 1, so the result stays within 0..255.
            int gray = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114);
            return new SvgColourServer(System.Drawing.Color.FromArgb(c.A, gray, gray, gray));
        }

        /// <summary>
        /// Loads the picture from an SVG file.
        /// </summary>
        public void SetSVGByPath(string path)
        {
            SVGString = File.ReadAllText(path);
        }

        /// <summary>
        /// Returns the picture drawn at its own size, or null when there is none.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            if (SvgDocument == null)
                return null;
            if (Grayscale)
            {
                // Built once and kept until SVGString is set again.
                if (SVGGrayscale == null)
                    SVGGrayscale = GetSVGGrayscale();
                return SVGGrayscale.Draw();
            }
            return SvgDocument.Draw();
        }

        /// <summary>
        /// Draws the fill, the border and the picture, sized as <see cref="PictureObjectBase.SizeMode"/> says.
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            base.Draw(e);
            // Draw makes a new image on each call, so it is disposed here once it has been
            // painted.
            using (System.Drawing.Image image = GetImage())
            {
                if (image != null)
                    ObjectPainter.DrawPicture(this, image, ObjectPainter.Scale(AbsBounds, e), e.Graphics, e.ScaleX, e.ScaleY);
            }
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public SVGObject()
        {
            BaseName = "SVG";
        }
    }
}
