using System;
using System.ComponentModel;
using System.IO;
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
                SvgDocument = String.IsNullOrEmpty(value) ? null : SvgDocument.FromSvg<SvgDocument>(value);
            }
        }

        /// <summary>
        /// Gets the parsed picture.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SvgDocument SvgDocument { get; private set; }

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
            return SvgDocument == null ? null : SvgDocument.Draw();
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
