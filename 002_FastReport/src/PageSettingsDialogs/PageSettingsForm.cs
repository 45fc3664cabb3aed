using System.Drawing;
using System.Windows.Forms;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;

namespace PageSettingsDialogs
{
    /// <summary>
    /// The page settings of a prepared page: paper size, orientation and margins, for this page or all pages.
    /// </summary>
    internal class PageSettingsForm : BaseDialogForm
    {
        private ReportPage page;
        private NumericUpDown[] values = new NumericUpDown[6];
        private Label[] labels = new Label[6];
        private CheckBox cbLandscape = new CheckBox();
        private CheckBox cbApplyToAll = new CheckBox();

        /// <summary>
        /// Gets or sets the page edited.
        /// </summary>
        public ReportPage Page
        {
            get { return page; }
            set
            {
                page = value;
                float[] v = { page.PaperWidth, page.PaperHeight, page.LeftMargin, page.TopMargin, page.RightMargin, page.BottomMargin };
                for (int i = 0; i < v.Length; i++)
                    values[i].Value = (decimal)v[i];
                cbLandscape.Checked = page.Landscape;
            }
        }

        /// <summary>
        /// Gets whether the settings go to all pages of the report.
        /// </summary>
        public bool ApplyToAll
        {
            get { return cbApplyToAll.Checked; }
        }

        /// <summary>
        /// Enables or disables "apply to all pages".
        /// </summary>
        public void SetApplyToAllEnabled(bool value)
        {
            cbApplyToAll.Enabled = value;
        }

        private void CbLandscape_CheckedChanged(object sender, System.EventArgs e)
        {
            // turning the paper swaps its width and height
            if (cbLandscape.Checked != (values[0].Value > values[1].Value))
            {
                decimal w = values[0].Value;
                values[0].Value = values[1].Value;
                values[1].Value = w;
            }
        }

        /// <inheritdoc/>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult != DialogResult.OK)
                return;
            page.PaperWidth = (float)values[0].Value;
            page.PaperHeight = (float)values[1].Value;
            page.LeftMargin = (float)values[2].Value;
            page.TopMargin = (float)values[3].Value;
            page.RightMargin = (float)values[4].Value;
            page.BottomMargin = (float)values[5].Value;
            page.Landscape = cbLandscape.Checked;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,PageSetup");
            Text = res.Get("");
            string[] names = { "Width", "Height", "Left", "Top", "Right", "Bottom" };
            for (int i = 0; i < names.Length; i++)
                labels[i].Text = res.Get(names[i]);
            cbLandscape.Text = res.Get("Landscape");
            cbApplyToAll.Text = res.Get("ApplyToAll");
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public PageSettingsForm()
        {
            for (int i = 0; i < values.Length; i++)
            {
                labels[i] = new Label() { Location = new Point(12, 15 + i * 28), Width = 100 };
                values[i] = new NumericUpDown() { Name = "nud" + i, Location = new Point(120, 12 + i * 28), Width = 80, DecimalPlaces = 1, Maximum = 10000 };
                Controls.Add(labels[i]);
                Controls.Add(values[i]);
            }
            cbLandscape.Name = "cbLandscape";
            cbLandscape.Location = new Point(12, 184);
            cbLandscape.AutoSize = true;
            cbLandscape.CheckedChanged += CbLandscape_CheckedChanged;
            cbApplyToAll.Location = new Point(12, 208);
            cbApplyToAll.AutoSize = true;
            Controls.Add(cbLandscape);
            Controls.Add(cbApplyToAll);
            btnOk.Location = new Point(56, 240);
            btnCancel.Location = new Point(137, 240);
            ClientSize = new Size(224, 275);
        }
    }
}
