/*
 * Provides the options page that edits the designer's tab and indentation settings. The
 * constructor keeps the dialog editor, builds the controls, then localizes them. Init copies the
 * shared LayoutOptions into the controls, and Done writes them back only when the dialog closes
 * with OK. After saving, it commits the editor and rebuilds the active report tab.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EditorOptionsPages
{
    class TabSettingsPage: FastReport.Forms.DesignerOptionsPage
    {
        private DialogPageDesigner.DialogEditor editor;
        private CheckBox chkUseSpaces;
        private NumericUpDown nmTabSize;
        private Label lblTabSize;
        private CheckBox chkEnable;

        private void InitializeComponent()
        {
            this.chkUseSpaces = new CheckBox();
            this.nmTabSize = new NumericUpDown();
            this.lblTabSize = new Label();
            this.chkEnable = new CheckBox();
            this.OptionsTabs.SuspendLayout();
            this.GeneralTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmTabSize)).BeginInit();
            this.SuspendLayout();
            // 
            // GeneralTab
            // 
            this.GeneralTab.Controls.Add(this.nmTabSize);
            this.GeneralTab.Controls.Add(this.lblTabSize);
            this.GeneralTab.Controls.Add(this.chkUseSpaces);
            this.GeneralTab.Controls.Add(this.chkEnable);
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new Point(16, 16);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new Size(130, 17);
            this.chkEnable.TabIndex = 1;
            this.chkEnable.Text = "enable";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // chkUseSpaces
            // 
            this.chkUseSpaces.AutoSize = true;
            this.chkUseSpaces.Location = new Point(16, 40);
            this.chkUseSpaces.Name = "chkUseSpaces";
            this.chkUseSpaces.Size = new Size(130, 17);
            this.chkUseSpaces.TabIndex = 1;
            this.chkUseSpaces.Text = "Use spaces instead of tabs";
            this.chkUseSpaces.UseVisualStyleBackColor = true;
            // 
            // nmTabSize
            // 
            this.nmTabSize.Location = new Point(199, 64);
            this.nmTabSize.Maximum = new decimal(new int[] {
																16,
																0,
																0,
																0});
            this.nmTabSize.Minimum = new decimal(new int[] {
																1,
																0,
																0,
																0});
            this.nmTabSize.Name = "nmTabSize";
            this.nmTabSize.Size = new Size(76, 21);
            this.nmTabSize.TabIndex = 5;
            this.nmTabSize.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
            // 
            // lblTabSize
            // 
            this.lblTabSize.AutoSize = true;
            this.lblTabSize.Location = new Point(16, 66);
            this.lblTabSize.Name = "lblTabSize";
            this.lblTabSize.Size = new Size(50, 13);
            this.lblTabSize.TabIndex = 4;
            this.lblTabSize.Text = "Tab size";
            // 
            // TabSettingsPage
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(389, 313);
            this.Name = "EditorControlOptions";
            this.OptionsTabs.ResumeLayout(false);
            this.GeneralTab.ResumeLayout(false);
            this.GeneralTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmTabSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void ApplyLocalization()
        {
            // res supplies this page's own strings, while Res.Get supplies shared designer
            // strings.
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("QtYIqpNo2S2Dlsl9s4M.Languages.ELmWFdieWfrwi2EV5bM");
            this.Text = FastReport.Utils.Res.Get("Tabs.EditorControl");
            this.GeneralTab.Text = FastReport.Utils.Res.Get("Tabs.EditorControl");
            this.chkEnable.Text = FastReport.Utils.Res.Get("Common.Enabled");
            this.chkUseSpaces.Text = res.Get("UseSpaces");
            this.lblTabSize.Text = res.Get("TabSize");
        }

        public override void Init()
        {
            this.chkUseSpaces.Checked = ReportDesignerUI.LayoutOptions.UseSpaces;
            // nmTabSize accepts only 1 to 16, so a stored TabSize outside that range makes this
            // assignment throw.
            this.nmTabSize.Value = ReportDesignerUI.LayoutOptions.TabSize;
            this.chkEnable.Checked = ReportDesignerUI.LayoutOptions.Enable;
        }

        public override void Done(DialogResult result)
        {
            // Cancel or any other result leaves LayoutOptions unchanged.
            if (result == DialogResult.OK)
            {
                ReportDesignerUI.LayoutOptions.UseSpaces = this.chkUseSpaces.Checked;
                ReportDesignerUI.LayoutOptions.Enable = this.chkEnable.Checked;
                // The spinner holds a decimal, so it is cast to the int that TabSize stores.
                ReportDesignerUI.LayoutOptions.TabSize = ((int)(this.nmTabSize.Value));
                this.editor.CommitChanges();
                // The rebuild runs only after the new option values are stored, and it is given
                // the active tab's current page index.
                this.editor.Designer.GetActiveReportTab().RebuildTabs(this.editor.Designer.GetActiveReportTab().GetPageIndex());
            }
        }

        public TabSettingsPage(DialogPageDesigner.DialogEditor g)
        {
            this.editor = g;
            this.InitializeComponent();
            this.ApplyLocalization();
        }
    }
}
