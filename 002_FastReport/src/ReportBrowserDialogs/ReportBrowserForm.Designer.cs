using StringTable = Localization4.StringTable;
using Reporting.Controls;

namespace ReportBrowserDialogs
{
    partial class ReportBrowserForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ColumnHeader columnHeaderModify;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private System.Windows.Forms.ColumnHeader columnHeaderSize;
        private System.Windows.Forms.ComboBox comboBoxBoard;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonUpp;
        private System.Windows.Forms.Button bNewProjectFolder;
        private System.Windows.Forms.Button bCopy;
        private System.Windows.Forms.ComboBox comboBoxExtension;
        private HostControl OutPath;
        private Reporting.Controls.Search.SearchTextBox searchBox;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Panel panelMiddle;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button bDelete;
        private System.Windows.Forms.Button bRename;
        private System.Windows.Forms.Panel panelSpacer;

        /// <summary>
        /// Handles Dispose event of the form.
        /// </summary>
        /// <param name="disposing"><b>True</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderModify = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSize = new System.Windows.Forms.ColumnHeader();
            this.buttonUpp = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.bNewProjectFolder = new System.Windows.Forms.Button();
            this.bCopy = new System.Windows.Forms.Button();
            this.comboBoxBoard = new System.Windows.Forms.ComboBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.comboBoxExtension = new System.Windows.Forms.ComboBox();
            this.OutPath = new HostControl();
            this.searchBox = new Reporting.Controls.Search.SearchTextBox();
            this.panelTop = new System.Windows.Forms.Panel();
            this.panelMiddle = new System.Windows.Forms.Panel();
            this.bDelete = new System.Windows.Forms.Button();
            this.bRename = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelSpacer = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.panelMiddle.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Activation = System.Windows.Forms.ItemActivation.TwoClick;
            this.listView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.listView.BackColor = System.Drawing.Color.White;
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName,
            this.columnHeaderModify,
            this.columnHeaderType,
            this.columnHeaderSize});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(0, 80);
            this.listView.Margin = new System.Windows.Forms.Padding(2);
            this.listView.MultiSelect = false;
            this.listView.Name = StringTable.GetString(103650);
            this.listView.Size = new System.Drawing.Size(732, 246);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseClick);
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = StringTable.GetString(21056);
            this.columnHeaderName.Width = 250;
            // 
            // columnHeaderModify
            // 
            this.columnHeaderModify.Text = StringTable.GetString(103686);
            this.columnHeaderModify.Width = 200;
            // 
            // columnHeaderType
            // 
            this.columnHeaderType.Text = StringTable.GetString(82508);
            this.columnHeaderType.Width = 125;
            // 
            // columnHeaderSize
            // 
            this.columnHeaderSize.Text = StringTable.GetString(50994);
            this.columnHeaderSize.Width = 100;
            // 
            // buttonUpp
            // 
            this.buttonUpp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonUpp.Location = new System.Drawing.Point(565, 44);
            this.buttonUpp.Name = StringTable.GetString(103716);
            this.buttonUpp.Size = new System.Drawing.Size(75, 23);
            this.buttonUpp.TabIndex = 16;
            this.buttonUpp.Text = StringTable.GetString(70872);
            this.buttonUpp.Visible = false;
            this.buttonUpp.Click += new System.EventHandler(this.buttonUpp_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOpen.Location = new System.Drawing.Point(565, 44);
            this.buttonOpen.Name = StringTable.GetString(103734);
            this.buttonOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonOpen.TabIndex = 1;
            this.buttonOpen.Text = StringTable.GetString(96176);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(647, 44);
            this.buttonCancel.Name = StringTable.GetString(100044);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = StringTable.GetString(95378);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonUp.BackColor = System.Drawing.SystemColors.Window;
            this.buttonUp.FlatAppearance.BorderSize = 0;
            this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUp.Location = new System.Drawing.Point(5, 12);
            this.buttonUp.Name = StringTable.GetString(103756);
            this.buttonUp.Size = new System.Drawing.Size(26, 26);
            this.buttonUp.TabIndex = 3;
            this.buttonUp.UseVisualStyleBackColor = false;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // bNewProjectFolder
            // 
            this.bNewProjectFolder.AutoSize = true;
            this.bNewProjectFolder.BackColor = System.Drawing.SystemColors.Control;
            this.bNewProjectFolder.Dock = System.Windows.Forms.DockStyle.Left;
            this.bNewProjectFolder.FlatAppearance.BorderSize = 0;
            this.bNewProjectFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bNewProjectFolder.Location = new System.Drawing.Point(52, 2);
            this.bNewProjectFolder.Name = StringTable.GetString(103774);
            this.bNewProjectFolder.Size = new System.Drawing.Size(50, 26);
            this.bNewProjectFolder.TabIndex = 4;
            this.bNewProjectFolder.Text = StringTable.GetString(103808);
            this.bNewProjectFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bNewProjectFolder.UseVisualStyleBackColor = false;
            this.bNewProjectFolder.Click += new System.EventHandler(this.bNewProjectFolder_Click);
            // 
            // bCopy
            // 
            this.bCopy.AutoSize = true;
            this.bCopy.BackColor = System.Drawing.SystemColors.Control;
            this.bCopy.Dock = System.Windows.Forms.DockStyle.Left;
            this.bCopy.FlatAppearance.BorderSize = 0;
            this.bCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bCopy.Location = new System.Drawing.Point(10, 2);
            this.bCopy.Name = StringTable.GetString(103824);
            this.bCopy.Size = new System.Drawing.Size(42, 26);
            this.bCopy.TabIndex = 6;
            this.bCopy.Text = StringTable.GetString(103842);
            this.bCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bCopy.UseVisualStyleBackColor = false;
            this.bCopy.Click += new System.EventHandler(this.bCopy_Click);
            // 
            // comboBoxBoard
            // 
            this.comboBoxBoard.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxBoard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBoard.FormattingEnabled = true;
            this.comboBoxBoard.Location = new System.Drawing.Point(357, 45);
            this.comboBoxBoard.Name = StringTable.GetString(103854);
            this.comboBoxBoard.Size = new System.Drawing.Size(198, 21);
            this.comboBoxBoard.TabIndex = 10;
            this.comboBoxBoard.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxBoard_DrawItem);
            this.comboBoxBoard.SelectedIndexChanged += new System.EventHandler(this.comboBoxBoard_SelectedIndexChanged);
            // 
            // textBoxName
            // 
            this.textBoxName.HideSelection = false;
            this.textBoxName.Location = new System.Drawing.Point(11, 13);
            this.textBoxName.Name = StringTable.GetString(103884);
            this.textBoxName.Size = new System.Drawing.Size(544, 20);
            this.textBoxName.TabIndex = 14;
            this.textBoxName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxName_KeyPress);
            // 
            // comboBoxExtension
            // 
            this.comboBoxExtension.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxExtension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExtension.FormattingEnabled = true;
            this.comboBoxExtension.Location = new System.Drawing.Point(566, 13);
            this.comboBoxExtension.Name = StringTable.GetString(103912);
            this.comboBoxExtension.Size = new System.Drawing.Size(155, 21);
            this.comboBoxExtension.TabIndex = 16;
            this.comboBoxExtension.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxExtension_DrawItem);
            // 
            // OutPath
            // 
            this.OutPath.SetAllowEdit(true);
            this.OutPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.OutPath.BackColor = System.Drawing.SystemColors.Window;
            this.OutPath.Location = new System.Drawing.Point(35, 12);
            this.OutPath.Name = StringTable.GetString(103940);
            this.OutPath.SetPath(StringTable.GetString(45036));
            this.OutPath.Size = new System.Drawing.Size(520, 26);
            this.OutPath.TabIndex = 18;
            this.OutPath.AddItemClickHandler(new System.EventHandler(this.OutPath_ItemClick));
            this.OutPath.AddPathChangedHandler(new System.EventHandler(this.OutPath_PathChanged));
            // 
            // searchBox
            // 
            this.searchBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBox.ButtonText = "Open";
            this.searchBox.SetPlaceholder(null);
            this.searchBox.Image = null;
            this.searchBox.Location = new System.Drawing.Point(566, 12);
            this.searchBox.Name = StringTable.GetString(103956);
            this.searchBox.Size = new System.Drawing.Size(156, 26);
            this.searchBox.TabIndex = 19;
            this.searchBox.Search += new System.EventHandler(this.searchBox_Search);
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.SystemColors.Window;
            this.panelTop.Controls.Add(this.buttonUp);
            this.panelTop.Controls.Add(this.OutPath);
            this.panelTop.Controls.Add(this.searchBox);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = StringTable.GetString(103978);
            this.panelTop.Size = new System.Drawing.Size(732, 50);
            this.panelTop.TabIndex = 20;
            // 
            // panelMiddle
            // 
            this.panelMiddle.Controls.Add(this.bDelete);
            this.panelMiddle.Controls.Add(this.bRename);
            this.panelMiddle.Controls.Add(this.bNewProjectFolder);
            this.panelMiddle.Controls.Add(this.bCopy);
            this.panelMiddle.Controls.Add(this.panelSpacer);
            this.panelMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMiddle.Location = new System.Drawing.Point(0, 50);
            this.panelMiddle.Name = StringTable.GetString(104000);
            this.panelMiddle.Padding = new System.Windows.Forms.Padding(2);
            this.panelMiddle.Size = new System.Drawing.Size(732, 30);
            this.panelMiddle.TabIndex = 21;
            // 
            // bDelete
            // 
            this.bDelete.AutoSize = true;
            this.bDelete.BackColor = System.Drawing.SystemColors.Control;
            this.bDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.bDelete.FlatAppearance.BorderSize = 0;
            this.bDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bDelete.Location = new System.Drawing.Point(159, 2);
            this.bDelete.Name = StringTable.GetString(73714);
            this.bDelete.Size = new System.Drawing.Size(56, 26);
            this.bDelete.TabIndex = 9;
            this.bDelete.Text = StringTable.GetString(73666);
            this.bDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bDelete.UseVisualStyleBackColor = false;
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // bRename
            // 
            this.bRename.AutoSize = true;
            this.bRename.BackColor = System.Drawing.SystemColors.Control;
            this.bRename.Dock = System.Windows.Forms.DockStyle.Left;
            this.bRename.FlatAppearance.BorderSize = 0;
            this.bRename.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bRename.Location = new System.Drawing.Point(102, 2);
            this.bRename.Name = StringTable.GetString(104018);
            this.bRename.Size = new System.Drawing.Size(57, 26);
            this.bRename.TabIndex = 8;
            this.bRename.Text = StringTable.GetString(102270);
            this.bRename.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.bRename.UseVisualStyleBackColor = false;
            this.bRename.Click += new System.EventHandler(this.bRename_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.textBoxName);
            this.panelBottom.Controls.Add(this.comboBoxExtension);
            this.panelBottom.Controls.Add(this.buttonUpp);
            this.panelBottom.Controls.Add(this.buttonOpen);
            this.panelBottom.Controls.Add(this.buttonCancel);
            this.panelBottom.Controls.Add(this.comboBoxBoard);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 326);
            this.panelBottom.Name = StringTable.GetString(104040);
            this.panelBottom.Size = new System.Drawing.Size(732, 78);
            this.panelBottom.TabIndex = 22;
            // 
            // panelSpacer
            // 
            this.panelSpacer.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelSpacer.Location = new System.Drawing.Point(2, 2);
            this.panelSpacer.Name = StringTable.GetString(104060);
            this.panelSpacer.Size = new System.Drawing.Size(8, 26);
            this.panelSpacer.TabIndex = 10;
            // 
            // ReportBrowserForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(732, 404);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelMiddle);
            this.Controls.Add(this.panelTop);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = StringTable.GetString(104082);
            this.SizeChanged += new System.EventHandler(this.ReportBrowserForm_SizeChanged);
            this.panelTop.ResumeLayout(false);
            this.panelMiddle.ResumeLayout(false);
            this.panelMiddle.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
