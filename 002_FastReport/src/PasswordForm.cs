/*
 * Modal prompt that collects a database password in a masked text box and exposes it through
 * Password. The text box receives focus when the form is shown. On any close other than OK its
 * text is cleared, so Password then returns an empty string.
 */
using System;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Utils;

namespace PasswordPrompt
{
  internal class PasswordForm : BaseDialogForm
  {
    private System.ComponentModel.IContainer components;
    private PictureBox pictureBox1;
    private Label label1;
    private TextBox textBox1;

    public string Password
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        // Reads the text box directly, so the value is only meaningful after the form has closed.
        return ((Control) this.textBox1).Text;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void PasswordForm_Shown(object sender, EventArgs e)
    {
      // Focus is set in Shown because a control cannot take focus before the form is visible.
      this.textBox1.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void PasswordForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Clearing on any non-OK close means a password typed and then abandoned is not returned to
      // the caller.
      if (((Form) this).DialogResult == DialogResult.OK)
        return;
      ((Control) this.textBox1).Text = "";
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("ComponentEditors,PasswordEditor");
      this.Text = res.Get("");
      ((Control) this.label1).Text = res.Get("Password");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();
      this.pictureBox1.Image = (System.Drawing.Image) this.GetImage(181);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PasswordForm()
    {
      this.InitializeComponent();
      this.Localize();
      FastReport.Utils.UIUtils.CheckRTL((ContainerControl) this);
      // Runs after InitializeComponent so pictureBox1 exists when its image is set.
      this.UpdateDpiDependencies();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.pictureBox1 = new PictureBox();
      this.label1 = new Label();
      this.textBox1 = new TextBox();
      ((System.ComponentModel.ISupportInitialize) this.pictureBox1).BeginInit();
      this.SuspendLayout();
      this.btnOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btnOk.Location = new System.Drawing.Point(140, 96);
      this.btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btnCancel.Location = new System.Drawing.Point(220, 96);
      this.pictureBox1.Location = new System.Drawing.Point(12, 12);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(52, 80);
      this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
      ((Control) this.pictureBox1).TabIndex = 1;
      this.pictureBox1.TabStop = false;
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(86, 12);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(172, 39);
      ((Control) this.label1).TabIndex = 2;
      this.label1.Text = "Please specify the database password:";
      this.textBox1.Location = new System.Drawing.Point(89, 54);
      this.textBox1.Name = "textBox1";
      this.textBox1.Size = new System.Drawing.Size(206, 20);
      ((Control) this.textBox1).TabIndex = 3;
      this.textBox1.UseSystemPasswordChar = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(304, 128);
      this.Controls.Add((Control) this.pictureBox1);
      this.Controls.Add((Control) this.label1);
      this.Controls.Add((Control) this.textBox1);
      this.Name = "PasswordEditor";
      this.Text = "Password";
      this.FormClosed += new FormClosedEventHandler(this.PasswordForm_FormClosed);
      this.Shown += new EventHandler(this.PasswordForm_Shown);
      this.Controls.SetChildIndex((Control) this.textBox1, 0);
      this.Controls.SetChildIndex((Control) this.btnOk, 0);
      this.Controls.SetChildIndex((Control) this.label1, 0);
      this.Controls.SetChildIndex((Control) this.btnCancel, 0);
      this.Controls.SetChildIndex((Control) this.pictureBox1, 0);
      ((System.ComponentModel.ISupportInitialize) this.pictureBox1).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
