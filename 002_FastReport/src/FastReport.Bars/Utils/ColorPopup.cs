namespace FastReport.Controls
{
  public class ColorPopup : PopupWindow
  {
    private ColorPickerInternals.ColorPickerPanel colorPanel;

    private System.EventHandler colorSelected;

    public event System.EventHandler ColorSelected
    {
      add
      {
        System.EventHandler eventHandler = this.colorSelected;
        System.EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler;
          System.EventHandler value2 = (System.EventHandler)System.Delegate.Combine(eventHandler2, value);
          eventHandler = System.Threading.Interlocked.CompareExchange(ref this.colorSelected, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
      }
      remove
      {
        System.EventHandler eventHandler = this.colorSelected;
        System.EventHandler eventHandler2;
        do
        {
          eventHandler2 = eventHandler;
          System.EventHandler value2 = (System.EventHandler)System.Delegate.Remove(eventHandler2, value);
          eventHandler = System.Threading.Interlocked.CompareExchange(ref this.colorSelected, value2, eventHandler2);
        }
        while (eventHandler != eventHandler2);
      }
    }

    public System.Drawing.Color Color
    {
      get
      {
        return this.colorPanel.Color;
      }
      set
      {
        this.colorPanel.Color = value;
      }
    }

    private void OnColorPanelColorSelected(object obj, System.EventArgs eventArgs)
    {
      base.Close();
      bool flag = this.colorSelected != null;
      if (flag)
      {
        this.colorSelected(this, System.EventArgs.Empty);
      }
    }

    public ColorPopup(System.Windows.Forms.Form ownerForm) : base(ownerForm)
    {
      this.colorPanel = new ColorPickerInternals.ColorPickerPanel();
      this.colorPanel.ApplyDpiLayout(ownerForm);
      this.Controls.Add(this.colorPanel);
      this.Font = ownerForm.Font;
      this.ClientSize = this.colorPanel.Size;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.colorPanel.AddColorSelected(new System.EventHandler(this.OnColorPanelColorSelected));
    }
  }
}
