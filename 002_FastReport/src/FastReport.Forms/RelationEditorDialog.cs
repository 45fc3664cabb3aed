using System;
using System.Windows.Forms;
using FastReport.Data;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The dialog that edits a relation: its parent and child data sources and the columns that join them.
    /// </summary>
    public class RelationEditorDialog : Form
    {
        private Relation relation;
        private ComboBox cbxParent = new ComboBox();
        private ComboBox cbxChild = new ComboBox();
        private ComboBox cbxParentColumn = new ComboBox();
        private ComboBox cbxChildColumn = new ComboBox();

        private static void FillColumns(ComboBox columns, ComboBox source)
        {
            columns.Items.Clear();
            DataSourceBase ds = source.SelectedItem as DataSourceBase;
            if (ds != null)
                foreach (Column c in ds.Columns)
                    columns.Items.Add(c.Alias);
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
            relation.ParentDataSource = cbxParent.SelectedItem as DataSourceBase;
            relation.ChildDataSource = cbxChild.SelectedItem as DataSourceBase;
            relation.ParentColumns = new string[] { cbxParentColumn.Text };
            relation.ChildColumns = new string[] { cbxChildColumn.Text };
            if (relation.ParentDataSource == null || relation.ChildDataSource == null)
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelationEditorDialog"/> class.
        /// </summary>
        public RelationEditorDialog(Relation relation)
        {
            this.relation = relation;
            MyRes res = new MyRes("Forms,RelationEditor");
            Text = res.Get("");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(344, 158);
            cbxParent.DropDownStyle = cbxChild.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxParent.DisplayMember = cbxChild.DisplayMember = "Alias";
            foreach (Base obj in relation.Report.Dictionary.AllObjects)
            {
                if (obj is DataSourceBase)
                {
                    cbxParent.Items.Add(obj);
                    cbxChild.Items.Add(obj);
                }
            }
            cbxParent.SelectedIndexChanged += delegate { FillColumns(cbxParentColumn, cbxParent); };
            cbxChild.SelectedIndexChanged += delegate { FillColumns(cbxChildColumn, cbxChild); };
            AddRow(res.Get("Parent"), cbxParent, 0);
            AddRow(res.Get("Child"), cbxChild, 1);
            AddRow(res.Get("ParentColumn"), cbxParentColumn, 2);
            AddRow(res.Get("ChildColumn"), cbxChildColumn, 3);

            Button btnOk = new Button();
            btnOk.Text = Res.Get("Buttons,OK");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(176, 124, 75, 23);
            btnOk.Click += BtnOk_Click;
            Button btnCancel = new Button();
            btnCancel.Text = Res.Get("Buttons,Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(257, 124, 75, 23);
            Controls.AddRange(new Control[] { btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
