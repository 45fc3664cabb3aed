/*
 * Provides a dialog that collects free text through a multiline text box, which callers read or
 * preset through InnerText. Only the OK button shows, because Cancel is hidden.
 */
using System.Drawing;
using System.Windows.Forms;
using FastReport.Utils;
using System.ComponentModel;

namespace FastReport.Forms
{
    public class MessageBoxWithEditorForm : BaseDialogForm
    {
        private IContainer components;
        private System.Windows.Forms.TextBox inputText;
        private Label lblPrompt;
    
        /// <summary>
        /// Reads and writes the text box directly, so the value is whatever the user last typed.
        /// </summary>
        public string InnerText
        {
            get { return inputText.Text; }
            set { inputText.Text = value; }
        }
    
        public MessageBoxWithEditorForm()
        {
            InitializeComponent();
            

            // Centers OK horizontally by integer division. For example, a Width of 349 and a
            // button width of 75 give 174 - 37 = 137.
            this.btnOk.Left = this.Width / 2 - this.btnOk.Width / 2;
            this.Localize();
            this.inputText.Focus();
            FastReport.Utils.UIUtils.CheckRTL(this);
        }
    
        public override void Localize()
        {
            base.Localize();
            this.Text = FastReport.Utils.Res.Get("Designer.Menu.Report.Message");
            lblPrompt.Text = FastReport.Utils.Res.Get("Report.MessageBoxText");
        }
    
        protected override void Dispose(bool disposing)
        {
            // Disposes only the container, which stays null unless components are added to it.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    
        private void InitializeComponent()
        {
            this.inputText = new System.Windows.Forms.TextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(248, 267);
            this.btnOk.Margin = new System.Windows.Forms.Padding(6);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(161, 267);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCancel.Visible = false;
            // 
            // inputText
            // 
            this.inputText.AcceptsReturn = true;
            // 
            // inputText
            // 
            this.inputText.Location = new System.Drawing.Point(10, 52);
            this.inputText.Margin = new System.Windows.Forms.Padding(4);
            this.inputText.Multiline = true;
            this.inputText.Name = "inputText";
            this.inputText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.inputText.Size = new System.Drawing.Size(314, 206);
            this.inputText.TabIndex = 1;
            // 
            // lblPrompt
            // 
            this.lblPrompt.Location = new System.Drawing.Point(10, 13);
            this.lblPrompt.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPrompt.Name = "label1";
            this.lblPrompt.Size = new System.Drawing.Size(313, 35);
            this.lblPrompt.TabIndex = 2;
            this.lblPrompt.Text = "write Text here:";
            // 
            // MessageBoxWithEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(333, 301);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.inputText);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "MessageBoxWithEditorForm";
            this.Text = "MessageBoxWithEditorForm";
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.inputText, 0);
            this.Controls.SetChildIndex(this.lblPrompt, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
