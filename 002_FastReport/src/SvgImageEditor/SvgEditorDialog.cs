using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.SVG;
using FastReport.Utils;
using Svg;

namespace SvgImageEditor
{
    /// <summary>
    /// Cuts an SVG picture: the part kept is a rectangle of the picture's view box.
    /// </summary>
    internal class SvgEditorDialog : BaseDialogForm
    {
        private readonly SVGObject svg;
        private readonly NumericUpDown[] bounds = new NumericUpDown[4];
        private readonly string[] names = { "Left", "Top", "Width", "Height" };

        /// <summary>
        /// Returns a copy of the object holding the cut picture.
        /// </summary>
        public SVGObject GetSvg()
        {
            SvgDocument doc = SvgDocument.FromSvg<SvgDocument>(svg.SVGString);
            doc.ViewBox = new SvgViewBox((float)bounds[0].Value, (float)bounds[1].Value, (float)bounds[2].Value, (float)bounds[3].Value);
            doc.Width = new SvgUnit((float)bounds[2].Value);
            doc.Height = new SvgUnit((float)bounds[3].Value);
            SVGObject result = (SVGObject)svg.Clone();
            result.SVGString = doc.GetXML();
            return result;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Components,Svg,ImageSelect");
            Text = res.Get("Cut");
            for (int i = 0; i < 4; i++)
                Controls["lbl" + names[i]].Text = res.Get(names[i]);
        }

        /// <summary>
        /// Creates the dialog for the object's picture.
        /// </summary>
        public SvgEditorDialog(SVGObject svg)
        {
            this.svg = svg;
            SizeF size = svg.SvgDocument.GetDimensions();
            SvgViewBox box = svg.SvgDocument.ViewBox;
            float[] values = box.Width > 0 ? new float[] { box.MinX, box.MinY, box.Width, box.Height } : new float[] { 0, 0, size.Width, size.Height };
            for (int i = 0; i < 4; i++)
            {
                Label label = new Label { Name = "lbl" + names[i], Location = new Point(12, 15 + i * 28), AutoSize = true };
                bounds[i] = new NumericUpDown { Location = new Point(100, 12 + i * 28), Width = 100, DecimalPlaces = 2, Minimum = -100000, Maximum = 100000, Value = (decimal)values[i] };
                Controls.Add(label);
                Controls.Add(bounds[i]);
            }
            ClientSize = new Size(260, 160);
            btnOk.Location = new Point(92, 125);
            btnCancel.Location = new Point(173, 125);
            Localize();
        }
    }
}
