using System.Drawing;
using System.Windows.Forms;
using FastReport.Export;
using FastReport.Export.Hpgl;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The options form of the HPGL export: the pages, how figures are filled and whether each page goes to its own file.
    /// </summary>
    public class HpglExportForm : BaseExportForm
    {
        private GroupBox gbOptions;
        private Label lblFillMode;
        private ComboBox cbxFillMode;
        private CheckBox cbSeparateFiles;

        /// <inheritdoc/>
        public override void Init(ExportBase export)
        {
            base.Init(export);
            HpglExport hpgl = (HpglExport)export;
            cbxFillMode.SelectedIndex = (int)hpgl.FillMode;
            cbSeparateFiles.Checked = hpgl.HasMultipleFiles;
        }

        /// <inheritdoc/>
        protected override void Done()
        {
            base.Done();
            HpglExport hpgl = (HpglExport)Export;
            hpgl.FillMode = (HpglFillMode)cbxFillMode.SelectedIndex;
            hpgl.HasMultipleFiles = cbSeparateFiles.Checked;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Export,Hpgl");
            Text = res.Get("");
            gbOptions.Text = res.Get("Options");
            lblFillMode.Text = res.Get("FillMode");
            cbxFillMode.Items[0] = res.Get("Native");
            cbxFillMode.Items[1] = res.Get("Border");
            cbSeparateFiles.Text = res.Get("SeparateFiles");
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public HpglExportForm()
        {
            gbOptions = new GroupBox() { Location = new Point(8, 151), Size = new Size(260, 76) };
            lblFillMode = new Label() { Location = new Point(12, 22), AutoSize = true };
            cbxFillMode = new ComboBox() { Name = "cbxFillMode", Location = new Point(120, 19), Width = 128, DropDownStyle = ComboBoxStyle.DropDownList };
            cbxFillMode.Items.AddRange(new object[] { "Native", "Border" });
            cbSeparateFiles = new CheckBox() { Name = "cbSeparateFiles", Location = new Point(12, 48), AutoSize = true };
            gbOptions.Controls.AddRange(new Control[] { lblFillMode, cbxFillMode, cbSeparateFiles });
            gbPageRange.Dock = DockStyle.None;
            gbPageRange.Location = new Point(8, 4);
            gbPageRange.Width = 260;
            panPages.Controls.Add(gbOptions);
        }
    }
}
