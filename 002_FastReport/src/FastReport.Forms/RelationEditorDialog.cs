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
        private DataRelationEditor.RelationEditorPanel columns = new DataRelationEditor.RelationEditorPanel();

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
            relation.ParentColumns = columns.ParentColumns;
            relation.ChildColumns = columns.ChildColumns;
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
            ClientSize = new System.Drawing.Size(445, 250);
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
            cbxParent.SelectedIndexChanged += delegate { columns.ParentDataSource = cbxParent.SelectedItem as DataSourceBase; };
            cbxChild.SelectedIndexChanged += delegate { columns.ChildDataSource = cbxChild.SelectedItem as DataSourceBase; };
            AddRow(res.Get("Parent"), cbxParent, 0);
            AddRow(res.Get("Child"), cbxChild, 1);
            Label lblColumns = new Label();
            lblColumns.Text = res.Get("ParentColumn") + " / " + res.Get("ChildColumn");
            lblColumns.SetBounds(8, 68, 420, 20);
            columns.Location = new System.Drawing.Point(8, 88);
            Controls.AddRange(new Control[] { lblColumns, columns });
            cbxParent.SelectedItem = relation.ParentDataSource;
            cbxChild.SelectedItem = relation.ChildDataSource;
            for (int i = 0; relation.ParentColumns != null && i < relation.ParentColumns.Length; i++)
                columns.AddRelation(relation.ParentColumns[i], relation.ChildColumns[i]);
            columns.EnsureRow();

            Button btnOk = new Button();
            btnOk.Text = Res.Get("Buttons,OK");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(277, 216, 75, 23);
            btnOk.Click += BtnOk_Click;
            Button btnCancel = new Button();
            btnCancel.Text = Res.Get("Buttons,Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(358, 216, 75, 23);
            Controls.AddRange(new Control[] { btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
