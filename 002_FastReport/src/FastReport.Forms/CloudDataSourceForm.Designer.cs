using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Forms
{
    partial class CloudDataSourceForm
    {
        private void InitializeComponent()
        {
            this.labelConnections  = new System.Windows.Forms.Label();
            this.labelEmpty      = new System.Windows.Forms.Label();
            this.listSource      = new System.Windows.Forms.ListView();
            this.columnName      = new System.Windows.Forms.ColumnHeader();
            this.ConnectionString= new System.Windows.Forms.ColumnHeader();
            this.Status          = new System.Windows.Forms.ColumnHeader();
            this.ComboBox        = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor    = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location  = new System.Drawing.Point(228, 315);
            this.btnOk.Size      = new System.Drawing.Size(64, 21);
            this.btnOk.Enabled   = false;
            this.btnOk.Click += (s, e) => OnOk(s, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor   = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(304, 315);
            this.btnCancel.Size     = new System.Drawing.Size(64, 21);
            // 
            // labelConnections
            // 
            this.labelConnections.Anchor= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelConnections.AutoSize = true;
            this.labelConnections.Location = new System.Drawing.Point(20, 14);
            this.labelConnections.MaximumSize = new System.Drawing.Size(348, 40);
            this.labelConnections.Name = "labelConnections";
            this.labelConnections.Size = new System.Drawing.Size(270, 20);
            this.labelConnections.TabIndex = 1;
            this.labelConnections.Text = @"Available data connection";
            // 
            // ComboBox
            // 
            this.ComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ComboBox.Location = new System.Drawing.Point(20, 315);
            this.ComboBox.Size     = new System.Drawing.Size(175, 5);
            this.ComboBox.SelectedValueChanged += this.OnSelect;
            this.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // labelEmpty
            // 
            this.labelEmpty.Anchor    = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelEmpty.AutoSize  = true;
            this.labelEmpty.Location  = new System.Drawing.Point(20, 55);
            this.labelEmpty.MaximumSize = new System.Drawing.Size(240, 0);
            this.labelEmpty.Name      = "labelEmpty";
            this.labelEmpty.Size      = new System.Drawing.Size(269, 190);
            this.labelEmpty.TabIndex  = 3;
            this.labelEmpty.Text      = @"Empty";
            this.labelEmpty.Visible   = false;
            // 
            // listSource
            // 
            this.listSource.Anchor       = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listSource.HideSelection= false;
            this.listSource.Location     = new System.Drawing.Point(20, 45);
            this.listSource.Name         = "listConections";
            this.listSource.Size         = new System.Drawing.Size(348, 260);
            this.listSource.TabIndex     = 2;
            this.listSource.FullRowSelect= true;
            this.listSource.UseCompatibleStateImageBehavior = false;
            this.listSource.MouseClick  += this.OnItemClick;
            this.listSource.Columns.AddRange(new ColumnHeader[] {this.columnName,
                    this.ConnectionString, this.Status});
            this.listSource.View         = View.Details;
            // 
            // columnName
            // 
            this.columnName.Text  = @"Connection name";
            this.columnName.Width = 128;
            // 
            // ConnectionString
            // 
            this.ConnectionString.Text  = @"Connection string";
            this.ConnectionString.Width = 90;
            // 
            // Status
            // 
            this.Status.Text  = @"Status";
            this.Status.Width = 90;
            // 
            // CloudDataSourceForm
            // 
            this.AutoScaleMode   = System.Windows.Forms.AutoScaleMode.Font;
            this.MinimumSize     = new System.Drawing.Size(378, 355);
            this.Size            = new System.Drawing.Size(408, 385);
            this.MaximumSize     = new System.Drawing.Size(458, 435);
            this.Controls.Add(this.listSource);
            this.Controls.Add(this.labelConnections);
            this.Controls.Add(this.labelEmpty);
            this.Controls.Add(this.ComboBox);
            this.Name            = "CloudDataSourceForm";
            this.Text            = @"Select data source";
            this.StartPosition   = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.labelConnections, 0);
            this.Controls.SetChildIndex(this.listSource, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
