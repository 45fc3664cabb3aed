namespace FastReport.Controls
{
  [System.ComponentModel.ToolboxItem(false)]
  public class ColorDropDown : System.Windows.Forms.ToolStripDropDown
  {
    private System.Windows.Forms.ToolStripControlHost controlHost;

    private ColorPickerInternals.ColorPickerPanel colorPanel;

    private System.EventHandler colorSelected;

    private System.Windows.Forms.Control owner;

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

    public System.Windows.Forms.Control Owner
    {
      get
      {
        return this.owner;
      }
      set
      {
        this.owner = value;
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
      if (!(obj is System.Windows.Forms.TrackBar))
      {
        base.Close();
      }
      bool flag = this.colorSelected != null;
      if (flag)
      {
        this.colorSelected(this, System.EventArgs.Empty);
      }
    }

    public void SetStyle(FastReport.Utils.UIStyle style)
    {
      this.colorPanel.ApplyStyle(style);
    }

    protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
    {
      base.OnOpening(e);
      this.colorPanel.ApplyDpiLayout(Owner);
      this.colorPanel.ApplyLocalizedText();
    }

    public ColorDropDown()
    {
      this.Font = FastReport.Utils.DrawUtils.DefaultFont;
      this.colorPanel = new ColorPickerInternals.ColorPickerPanel();
      this.colorPanel.AddColorSelected(new System.EventHandler(this.OnColorPanelColorSelected));
      this.controlHost = new System.Windows.Forms.ToolStripControlHost(this.colorPanel);
      this.Items.Add(this.controlHost);
    }
  }
}
