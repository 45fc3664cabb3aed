using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport.Barcode
{
    /// <summary>
    /// The base of the barcode kinds of a <see cref="BarcodeObject"/>.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class BarcodeBase : IFRSerializable
    {
        /// <summary>
        /// Gets or sets the color of the bars.
        /// </summary>
        public Color Color { get; set; } = Color.Black;

        /// <summary>
        /// Gets the name of the symbology.
        /// </summary>
        public string Name
        {
            // The name is looked up in the symbology catalog from this instance each time; it is
            // not stored on the barcode.
            get { return BarcodeSymbologies.SymbologyCatalog.GetName(this); }
        }

        /// <summary>Gets or sets the data drawn, set by <see cref="BarcodeObject.UpdateAutoSize"/>.</summary>
        internal string Text { get; set; } = "";

        /// <summary>Gets or sets whether the data is printed under the bars.</summary>
        internal bool ShowText { get; set; } = true;

        /// <summary>
        /// Returns the widths (in modules) of the bars and spaces of the data, starting with a bar; "" when it cannot be drawn as bars.
        /// </summary>
        internal virtual string GetPattern()
        {
            return "";
        }

        /// <summary>
        /// Draws the bars of the data over the rectangle's width, and the data under them.
        /// </summary>
        public virtual void DrawBarcode(IGraphics g, RectangleF rect)
        {
            string pattern = GetPattern();
            // This is the total number of modules, since each character is a width digit. With an
            // empty pattern it stays 0 and the loop below never runs, so nothing is divided by it.
            int modules = 0;
            foreach (char c in pattern)
                modules += c - '0';
            // With text shown, the bottom quarter holds it: a height of 40 gives 30 for the bars
            // and 10 for the text.
            float textHeight = ShowText ? rect.Height / 4 : 0;
            float barHeight = rect.Height - textHeight;
            using (Brush brush = new SolidBrush(Color))
            {
                float x = rect.Left;
                for (int i = 0; i < pattern.Length; i++)
                {
                    // Each element gets its share of the width. Pattern "2112" is 6 modules, so at
                    // width 60 the widths are 20, 10, 10 and 20.
                    float width = rect.Width * (pattern[i] - '0') / modules;
                    // Even positions are bars; odd positions are spaces that are only stepped
                    // over.
                    if (i % 2 == 0)
                        g.FillRectangle(brush, x, rect.Top, width, barHeight);
                    x += width;
                }
                if (ShowText)
                    g.DrawString(Text, DrawUtils.DefaultReportFont, brush, new RectangleF(rect.Left, rect.Top + barHeight, rect.Width, textHeight));
            }
        }

        /// <inheritdoc/>
        public void Serialize(FRWriter writer)
        {
            writer.WriteProperties(this);
        }

        /// <inheritdoc/>
        public void Deserialize(FRReader reader)
        {
            reader.ReadProperties(this);
        }
    }
}
