using System;
using System.ComponentModel;
using System.Drawing;
using FastReport.Utils;

namespace FastReport.Barcode
{
    /// <summary>
    /// An object that prints a barcode of its text, a data column or an expression.
    /// </summary>
    public class BarcodeObject : ReportComponentBase
    {
        /// <summary>
        /// Gets or sets the barcode kind.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public BarcodeBase Barcode { get; set; } = new Barcode128();

        /// <summary>
        /// Gets or sets the data encoded.
        /// </summary>
        public string Text { get; set; } = "12345678";

        /// <summary>
        /// Gets or sets the data column that gives the data.
        /// </summary>
        public string DataColumn { get; set; } = "";

        /// <summary>
        /// Gets or sets the expression that gives the data.
        /// </summary>
        public string Expression { get; set; } = "";

        /// <summary>
        /// Gets or sets whether expressions in brackets in the text are calculated.
        /// </summary>
        public bool AllowExpressions { get; set; }

        /// <summary>
        /// Gets or sets the brackets of expressions, as "open,close".
        /// </summary>
        public string Brackets { get; set; } = "[,]";

        /// <summary>
        /// Gets or sets whether the data is printed under the bars.
        /// </summary>
        public bool ShowText { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the object's size fits the barcode.
        /// </summary>
        public bool AutoSize { get; set; } = true;

        /// <summary>
        /// Gets or sets the rotation, in degrees.
        /// </summary>
        public int Angle { get; set; }

        /// <summary>
        /// Gets or sets the zoom of the bars.
        /// </summary>
        public float Zoom { get; set; } = 1;

        /// <summary>
        /// Gets or sets whether nothing is printed when there is no data.
        /// </summary>
        public bool HideIfNoData { get; set; } = true;

        /// <summary>
        /// Gets or sets the text printed when there is no data.
        /// </summary>
        public string NoDataText { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the barcode's symbology.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SymbologyName
        {
            get { return Barcode.Name; }
            // This assigns whatever the catalog creates for the name, replacing the current
            // Barcode object.
            set { Barcode = BarcodeSymbologies.SymbologyCatalog.Create(value); }
        }

        /// <summary>
        /// Gives the barcode the data and, when <see cref="AutoSize"/> is set, fits the object's width to its bars.
        /// </summary>
        public void UpdateAutoSize()
        {
            // The barcode draws its own copy of the data and the ShowText flag, so both are pushed
            // before the pattern is read here and before each draw.
            Barcode.Text = Text;
            Barcode.ShowText = ShowText;
            int modules = 0;
            foreach (char c in Barcode.GetPattern())
                modules += c - '0';
            // The width is 1.25 units per module times Zoom, so 80 modules give 100 at Zoom 1 and
            // 200 at Zoom 2. A symbology with an empty pattern keeps the current width.
            if (AutoSize && modules > 0)
                Width = modules * 1.25f * Zoom;
        }

        /// <summary>
        /// Draws the fill, the border and the barcode of the data (or the no-data text, or why it can't be encoded).
        /// </summary>
        public override void Draw(FRPaintEventArgs e)
        {
            // Data that can't be encoded must not stop the fill and border from being drawn. The
            // catch around the barcode drawing below shows the exception's message instead.
            try
            {
                UpdateAutoSize();
            }
            catch (FormatException)
            {
                // drawn below with the reason the data can't be encoded
            }
            base.Draw(e);
            GdiGraphics g = new GdiGraphics(e.Graphics);
            // The state is saved so that Restore undoes the scale set next, also after a caught
            // exception.
            IGraphicsState state = g.Save();
            g.ScaleTransform(e.ScaleX, e.ScaleY);
            try
            {
                // Null or empty data shows NoDataText in red rather than drawing an empty pattern.
                if (String.IsNullOrEmpty(Text))
                    g.DrawString(NoDataText, DrawUtils.DefaultReportFont, Brushes.Red, AbsBounds);
                else
                    Barcode.DrawBarcode(g, AbsBounds);
            }
            catch (Exception ex)
            {
                g.DrawString(ex.Message, DrawUtils.DefaultReportFont, Brushes.Red, AbsBounds);
            }
            g.Restore(state);
        }

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public BarcodeObject()
        {
            BaseName = "Barcode";
        }

        /// <inheritdoc/>
        public override ContextMenuBase GetContextMenu()
        {
            // This needs the object to belong to a report.
            return new BarcodeDesigner.BarcodeContextMenu(Report.Designer);
        }

        /// <inheritdoc/>
        public override SmartTagBase GetSmartTag()
        {
            return new BarcodeSmartTags.BarcodeDataColumnSmartTag(this);
        }
    }
}
