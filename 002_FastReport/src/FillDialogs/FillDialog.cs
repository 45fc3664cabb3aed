using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;

namespace FillDialogs
{
    /// <summary>
    /// Picks a fill: a solid color with its transparency.
    /// </summary>
    public class FillDialog : BaseDialogForm
    {
        private Panel sample = new Panel();
        private Button btnColor = new Button();
        private TrackBar tbAlpha = new TrackBar();
        /// <summary>
        /// The setter always stores this colour opaque; the fill's alpha is held by tbAlpha
        /// instead.
        /// </summary>
        private Color color;

        /// <summary>
        /// Gets or sets the fill.
        /// </summary>
        public FillBase Fill
        {
            // This is always a SolidFill, even if another kind of fill was assigned. For example,
            // alpha 128 with red gives half-transparent red.
            get { return new SolidFill(Color.FromArgb(tbAlpha.Value, color)); }
            set
            {
                // A fill that is not solid is reduced to a single colour.
                Color c = value is SolidFill ? ((SolidFill)value).Color : FastReport.Export.ExportUtils.GetColor(value);
                // The sample panel shows the colour opaque, so the track bar is the only place
                // transparency is set.
                color = Color.FromArgb(255, c);
                // This always fits, since the track bar runs from 0 to 255.
                tbAlpha.Value = c.A;
                sample.BackColor = color;
            }
        }

        private void BtnColor_Click(object sender, System.EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = color;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    color = dialog.Color;
                    sample.BackColor = color;
                }
            }
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,Fill");
            btnColor.Text = Res.Get("Forms,Fill,Color");
        }

        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        public FillDialog()
        {
            sample.Location = new Point(12, 12);
            sample.Size = new Size(60, 23);
            sample.BorderStyle = BorderStyle.FixedSingle;
            btnColor.Location = new Point(80, 12);
            btnColor.Width = 100;
            btnColor.Click += BtnColor_Click;
            tbAlpha.Location = new Point(12, 44);
            tbAlpha.Width = 168;
            // This matches the 0-255 range of a colour's alpha byte.
            tbAlpha.Maximum = 255;
            tbAlpha.TickFrequency = 32;
            Controls.Add(sample);
            Controls.Add(btnColor);
            Controls.Add(tbAlpha);
            btnOk.Location = new Point(24, 100);
            btnCancel.Location = new Point(105, 100);
            ClientSize = new Size(192, 135);
        }
    }
}
