/*
 * Shows the colour picker panel in a popup window tied to an owner form. The panel is laid out
 * once for the owner form at construction, and the popup's client area is sized to fit it. Every
 * selection on the panel closes the popup and then raises ColorSelected with the popup as the
 * sender. Color reads and writes the panel's colour without raising the event.
 */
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

    /// <summary>
    /// Unlike the drop-down, the popup closes on every selection, including selections from the
    /// slider.
    /// </summary>
    private void OnColorPanelColorSelected(object sender, System.EventArgs eventArgs)
    {
      base.Close();
      if (this.colorSelected != null)
      {
        this.colorSelected(this, System.EventArgs.Empty);
      }
    }

    public ColorPopup(System.Windows.Forms.Form ownerForm) : base(ownerForm)
    {
      this.colorPanel = new ColorPickerInternals.ColorPickerPanel();
      // Layout must run before ClientSize is copied from the panel; ownerForm is dereferenced
      // below, so it must not be null.
      this.colorPanel.ApplyDpiLayout(ownerForm);
      this.Controls.Add(this.colorPanel);
      this.Font = ownerForm.Font;
      this.ClientSize = this.colorPanel.Size;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.colorPanel.AddColorSelected(new System.EventHandler(this.OnColorPanelColorSelected));
    }
  }
}
