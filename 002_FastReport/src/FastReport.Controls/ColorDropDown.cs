/*
 * Wraps the colour picker panel in a tool strip drop-down by hosting it in a single
 * ToolStripControlHost item. The Color property reads and writes the panel's colour. A selection
 * on the panel closes the drop-down, unless the sender is a TrackBar, and then raises
 * ColorSelected with the drop-down as sender. Each time the drop-down opens, the panel's layout is
 * redone for the Owner control and its text is localized again.
 */
namespace FastReport.Controls
{
  [System.ComponentModel.ToolboxItem(false)]
  public class ColorDropDown : System.Windows.Forms.ToolStripDropDown
  {
    private System.Windows.Forms.ToolStripControlHost controlHost;

    private ColorPickerInternals.ColorPickerPanel colorPanel;

    private System.EventHandler colorSelected;

    /// <summary>
    /// Control whose DPI is used to lay out the panel on opening; if it is null, ApplyDpiLayout
    /// skips the layout.
    /// </summary>
    private System.Windows.Forms.Control owner;

    public event System.EventHandler ColorSelected
    {
      add
      {
        System.EventHandler current = this.colorSelected;
        System.EventHandler expected;
        do
        {
          expected = current;
          System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, value);
          current = System.Threading.Interlocked.CompareExchange(ref this.colorSelected, combined, expected);
        }
        while (current != expected);
      }
      remove
      {
        System.EventHandler current = this.colorSelected;
        System.EventHandler expected;
        do
        {
          expected = current;
          System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, value);
          current = System.Threading.Interlocked.CompareExchange(ref this.colorSelected, remaining, expected);
        }
        while (current != expected);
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

    private void OnColorPanelColorSelected(object sender, System.EventArgs eventArgs)
    {
      // A selection that comes from a TrackBar sender leaves the drop-down open so the value can
      // be adjusted further.
      if (!(sender is System.Windows.Forms.TrackBar))
      {
        base.Close();
      }
      if (this.colorSelected != null)
      {
        this.colorSelected(this, System.EventArgs.Empty);
      }
    }

    public void SetStyle(FastReport.Utils.UIStyle style)
    {
      this.colorPanel.ApplyStyle(style);
    }

    /// <summary>
    /// Layout and text are redone on every opening, so changes to Owner's DPI or to the language
    /// are picked up.
    /// </summary>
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
      // The host sizes the drop-down to the panel, whose size is fixed by ApplyDpiLayout.
      this.controlHost = new System.Windows.Forms.ToolStripControlHost(this.colorPanel);
      this.Items.Add(this.controlHost);
    }
  }
}
