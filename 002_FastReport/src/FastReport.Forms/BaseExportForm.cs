using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Controls;
using FastReport.Export;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The base of the exports' option forms: the page range, "open after export" and the pages of options
    /// that each export adds.
    /// </summary>
    public class BaseExportForm : BaseDialogForm
    {
        /// <summary>The pages of options.</summary>
        protected PageControl pcPages;

        /// <summary>The first page: the page range and the export's options.</summary>
        protected PageControlPage panPages;

        /// <summary>The group of the page range.</summary>
        protected GroupBox gbPageRange;

        /// <summary>Exports all pages.</summary>
        protected RadioButton rbAll;

        /// <summary>Exports the page shown.</summary>
        protected RadioButton rbCurrent;

        /// <summary>Exports the pages listed.</summary>
        protected RadioButton rbNumbers;

        /// <summary>The pages listed.</summary>
        protected TextBox tbNumbers;

        /// <summary>How to list pages.</summary>
        protected Label lblHint;

        /// <summary>Opens the file once written.</summary>
        protected CheckBox cbOpenAfter;

        /// <summary>Exports the pages of all preview tabs.</summary>
        protected CheckBox cbExportAllTabs;

        /// <summary>
        /// Gets or sets whether "open after export" is shown.
        /// </summary>
        public bool OpenAfterVisible
        {
            get { return cbOpenAfter.Visible; }
            set { cbOpenAfter.Visible = value; }
        }

        /// <summary>
        /// Gets the export whose options the form edits.
        /// </summary>
        public ExportBase Export { get; private set; }

        /// <summary>
        /// Shows the export's options.
        /// </summary>
        public virtual void Init(ExportBase export)
        {
            if (!Localized)
                Localize();
            Export = export;
            rbAll.Checked = export.PageRange == PageRange.All;
            rbCurrent.Checked = export.PageRange == PageRange.Current;
            rbNumbers.Checked = export.PageRange == PageRange.PageNumbers;
            tbNumbers.Text = export.PageNumbers;
            cbOpenAfter.Checked = export.OpenAfterExport;
            cbOpenAfter.Visible = export.AllowOpenAfter;
            cbExportAllTabs.Checked = export.ExportAllTabs;
        }

        /// <summary>
        /// Gives the export the options the user set.
        /// </summary>
        protected virtual void Done()
        {
            Export.PageRange = rbCurrent.Checked ? PageRange.Current : rbNumbers.Checked ? PageRange.PageNumbers : PageRange.All;
            Export.PageNumbers = tbNumbers.Text;
            Export.OpenAfterExport = cbOpenAfter.Checked;
            Export.ExportAllTabs = cbExportAllTabs.Checked;
        }

        /// <inheritdoc/>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == DialogResult.OK)
                Done();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,PrinterSetup");
            gbPageRange.Text = res.Get("PageRange");
            rbAll.Text = res.Get("All");
            rbCurrent.Text = res.Get("Current");
            rbNumbers.Text = res.Get("Numbers");
            lblHint.Text = res.Get("Hint");
            panPages.Text = res.Get("PageRange");
            cbOpenAfter.Text = Res.Get("Export,Misc,OpenAfterExport");
            cbExportAllTabs.Text = Res.Get("Export,Misc,ExportAllTabs");
        }

        /// <summary>
        /// Shows the form for the export; returns false when the user cancels.
        /// </summary>
        public bool ShowDialog(ExportBase export)
        {
            Init(export);
            return ShowDialog() == DialogResult.OK;
        }

        private void TbNumbers_TextChanged(object sender, EventArgs e)
        {
            rbNumbers.Checked = true;
        }

        /// <summary>
        /// Initializes the form.
        /// </summary>
        public BaseExportForm()
        {
            pcPages = new PageControl();
            panPages = new PageControlPage();
            gbPageRange = new GroupBox();
            rbAll = new RadioButton() { Location = new Point(12, 20), AutoSize = true, Checked = true };
            rbCurrent = new RadioButton() { Location = new Point(12, 44), AutoSize = true };
            rbNumbers = new RadioButton() { Location = new Point(12, 68), AutoSize = true };
            tbNumbers = new TextBox() { Location = new Point(100, 66), Width = 140 };
            tbNumbers.TextChanged += TbNumbers_TextChanged;
            lblHint = new Label() { Location = new Point(12, 96), Size = new Size(236, 40) };
            gbPageRange.Controls.AddRange(new Control[] { rbAll, rbCurrent, rbNumbers, tbNumbers, lblHint });
            gbPageRange.Dock = DockStyle.Top;
            gbPageRange.Height = 141;
            panPages.Controls.Add(gbPageRange);
            pcPages.Controls.Add(panPages);
            cbOpenAfter = new CheckBox() { AutoSize = true };
            cbExportAllTabs = new CheckBox() { AutoSize = true };
            Controls.Add(pcPages);
            Controls.Add(cbOpenAfter);
            Controls.Add(cbExportAllTabs);
            ClientSize = new Size(284, 355);
        }
    }
}
