using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using FastReport.Export.Text;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// Chooses how the text export is printed: the pages, the printer, its type with the commands sent, and the copies.
    /// </summary>
    public class PrintSetupForm : BaseExportForm
    {
        private TextExport export;
        private GroupBox gbPrinter;
        private ComboBox cbPrinter;
        private ComboBox cbPrinterType;
        private CheckedListBox lbCommands;
        private NumericUpDown nmCopies;
        private Label lblCopies;

        /// <summary>
        /// Sets the page printed when the current page is chosen (1-based, as text).
        /// </summary>
        public void SetPage(string page)
        {
            export.CurPage = int.Parse(page);
        }

        private void CbPrinterType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbCommands.Items.Clear();
            if (cbPrinterType.SelectedIndex < 0)
                return;
            foreach (TextExportPrinterCommand command in export.PrinterTypes[cbPrinterType.SelectedIndex].Commands)
                lbCommands.Items.Add(command.Name, command.Active);
        }

        /// <inheritdoc/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (TextExportPrinterType type in export.PrinterTypes)
                cbPrinterType.Items.Add(type.Name);
            cbPrinterType.SelectedIndex = export.PrinterType >= 0 && export.PrinterType < cbPrinterType.Items.Count ? export.PrinterType : cbPrinterType.Items.Count > 0 ? 0 : -1;
            nmCopies.Value = Math.Max(1, export.Copies);
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            MyRes res = new MyRes("Forms,PrinterSetup");
            Text = res.Get("");
            gbPrinter.Text = res.Get("Printer");
            lblCopies.Text = res.Get("Copies");
        }

        /// <inheritdoc/>
        protected override void Done()
        {
            base.Done();
            export.PrinterName = cbPrinter.Text;
            export.PrinterType = cbPrinterType.SelectedIndex;
            export.Copies = (int)nmCopies.Value;
            if (export.PrinterType >= 0)
            {
                for (int i = 0; i < lbCommands.Items.Count; i++)
                    export.PrinterTypes[export.PrinterType].Commands[i].Active = lbCommands.GetItemChecked(i);
            }
        }

        /// <summary>
        /// Initializes the form for the export.
        /// </summary>
        public PrintSetupForm(TextExport export)
        {
            this.export = export;
            Init(export);
            gbPrinter = new GroupBox() { Location = new Point(8, 150), Size = new Size(260, 200) };
            cbPrinter = new ComboBox() { Location = new Point(12, 20), Width = 236 };
            foreach (string printer in PrinterSettings.InstalledPrinters)
                cbPrinter.Items.Add(printer);
            cbPrinter.Text = export.PrinterName;
            cbPrinterType = new ComboBox() { Location = new Point(12, 48), Width = 236, DropDownStyle = ComboBoxStyle.DropDownList };
            cbPrinterType.SelectedIndexChanged += CbPrinterType_SelectedIndexChanged;
            lbCommands = new CheckedListBox() { Location = new Point(12, 76), Size = new Size(236, 84), CheckOnClick = true };
            lblCopies = new Label() { Location = new Point(12, 170), AutoSize = true };
            nmCopies = new NumericUpDown() { Location = new Point(148, 168), Width = 100, Minimum = 1, Maximum = 999 };
            gbPrinter.Controls.AddRange(new Control[] { cbPrinter, cbPrinterType, lbCommands, lblCopies, nmCopies });
            gbPageRange.Dock = DockStyle.None;
            gbPageRange.SetBounds(8, 4, 260, 141);
            panPages.Controls.Add(gbPrinter);
            pcPages.SetBounds(0, 0, 284, 360);
            panPages.Size = pcPages.Size;
            cbOpenAfter.Visible = false;
            cbExportAllTabs.Visible = false;
            btnOk.Location = new Point(113, 368);
            btnCancel.Location = new Point(193, 368);
            ClientSize = new Size(284, 400);
        }
    }
}
