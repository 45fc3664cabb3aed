using System;
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Design;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The dialog that edits a total: its name, function, expression and bands.
    /// </summary>
    public class TotalEditorDialog : Form
    {
        private Total total;
        private TextBox tbName = new TextBox();
        private ComboBox cbxFunction = new ComboBox();
        private TextBox tbExpression = new TextBox();
        private ComboBox cbxEvaluator = new ComboBox();
        private ComboBox cbxPrintOn = new ComboBox();

        /// <summary>
        /// Gets or sets the edited total.
        /// </summary>
        public Total Total
        {
            get { return total; }
            set
            {
                total = value;
                tbName.Text = total.Name;
                cbxFunction.SelectedItem = total.TotalType;
                tbExpression.Text = total.Expression;
                cbxEvaluator.SelectedItem = total.Evaluator;
                cbxPrintOn.SelectedItem = total.PrintOn;
            }
        }

        private void AddRow(string label, Control control, int row)
        {
            Label lbl = new Label();
            lbl.Text = label;
            lbl.SetBounds(8, 12 + row * 28, 100, 20);
            control.SetBounds(112, 10 + row * 28, 220, 20);
            Controls.AddRange(new Control[] { lbl, control });
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            total.Name = tbName.Text;
            total.TotalType = (TotalType)cbxFunction.SelectedItem;
            total.Expression = tbExpression.Text;
            total.Evaluator = cbxEvaluator.SelectedItem as DataBand;
            total.PrintOn = cbxPrintOn.SelectedItem as BandBase;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TotalEditorDialog"/> class with a new total.
        /// </summary>
        public TotalEditorDialog(Designer designer)
        {
            MyRes res = new MyRes("Forms,TotalEditor");
            Text = res.Get("");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(344, 186);
            cbxFunction.DropDownStyle = cbxEvaluator.DropDownStyle = cbxPrintOn.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (TotalType t in Enum.GetValues(typeof(TotalType)))
                cbxFunction.Items.Add(t);
            cbxEvaluator.DisplayMember = cbxPrintOn.DisplayMember = "Name";
            Report report = designer.ActiveReport;
            foreach (Base obj in report.AllObjects)
            {
                if (obj is DataBand)
                    cbxEvaluator.Items.Add(obj);
                if (obj is BandBase)
                    cbxPrintOn.Items.Add(obj);
            }
            AddRow(res.Get("Name"), tbName, 0);
            AddRow(res.Get("Function"), cbxFunction, 1);
            AddRow(res.Get("Expression"), tbExpression, 2);
            AddRow(res.Get("Evaluator"), cbxEvaluator, 3);
            AddRow(res.Get("PrintOn"), cbxPrintOn, 4);

            Button btnOk = new Button();
            btnOk.Text = Res.Get("Buttons,OK");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(176, 152, 75, 23);
            btnOk.Click += BtnOk_Click;
            Button btnCancel = new Button();
            btnCancel.Text = Res.Get("Buttons,Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(257, 152, 75, 23);
            Controls.AddRange(new Control[] { btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Total newTotal = new Total();
            newTotal.Name = report.Dictionary.CreateUniqueName("Total");
            Total = newTotal;
        }
    }
}
