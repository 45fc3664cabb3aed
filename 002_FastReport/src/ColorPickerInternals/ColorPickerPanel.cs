/*
 * Hosts three colour tab pages (palette, web, custom) above a bottom strip with a transparency
 * slider, and combines the colour picked on a page with the slider value. Setting Color asks the
 * pages in turn to show a value and switches to the first page that accepts it. A page or the
 * slider calls ApplyColor, which stores the combined colour in the shared color field and raises
 * the colour-selected callbacks. The order of tabPages must match the order of the tab strip's
 * tabs, because both are looked up by the same index.
 */
namespace ColorPickerInternals
{
  internal class ColorPickerPanel : System.Windows.Forms.UserControl
  {
    private FastReport.DevComponents.DotNetBar.TabStrip tabStrip;

    private System.Collections.Generic.List<ColorTabs.ColorTabPage> tabPages;

    private System.Windows.Forms.Panel bottomPanel;

    private System.Windows.Forms.Label transparencyLabel;

    private System.Windows.Forms.TrackBar transparencyTrackBar;

    private System.Drawing.Color color;

    /// <summary>
    /// Callback list raised by ApplyColor; it is changed only through AddColorSelected and
    /// RemoveColorSelected.
    /// </summary>
    private System.EventHandler colorSelected;

    public void AddColorSelected(System.EventHandler handler)
    {
      System.EventHandler current = this.colorSelected;
      System.EventHandler expected;
      // Compare-and-swap loop: if another thread replaced the list between the read and the swap,
      // CompareExchange returns that newer list and the combine is retried on it.
      do
      {
        expected = current;
        System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
        current = System.Threading.Interlocked.CompareExchange(ref this.colorSelected, combined, expected);
      }
      while (current != expected);
    }

    public void RemoveColorSelected(System.EventHandler handler)
    {
      System.EventHandler current = this.colorSelected;
      System.EventHandler expected;
      // Same retry loop as AddColorSelected; removing a handler that is not in the list leaves the
      // list unchanged.
      do
      {
        expected = current;
        System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
        current = System.Threading.Interlocked.CompareExchange(ref this.colorSelected, remaining, expected);
      }
      while (current != expected);
    }

    /// <summary>
    /// The setter only updates the pages and the slider; it does not raise the colour-selected
    /// callbacks.
    /// </summary>
    public System.Drawing.Color Color
    {
      get
      {
        return this.color;
      }
      set
      {
        // Any colour with zero alpha becomes the named Transparent colour, whatever its RGB parts.
        if (value.A == 0)
        {
          value = System.Drawing.Color.Transparent;
        }
        this.color = value;
        // The web page is tried first, then the custom page; the palette page is the fallback and
        // is selected even if it does not match the colour.
        if (this.tabPages[1].SelectColor(value))
        {
          this.tabStrip.SelectedTabIndex = 1;
        }
        else
        {
          if (this.tabPages[2].SelectColor(value))
          {
            this.tabStrip.SelectedTabIndex = 2;
          }
          else
          {
            this.tabPages[0].SelectColor(value);
            this.tabStrip.SelectedTabIndex = 0;
          }
        }
        if (value.A == 0)
        {
          this.transparencyTrackBar.Value = 0;
        }
        else
        {
          // The slider holds transparency, not alpha: alpha 200 puts the slider at 255 - 200 = 55.
          this.transparencyTrackBar.Value = 255 - value.A;
        }
      }
    }

    private void OnSelectedTabChanged(object sender, FastReport.DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
    {
      // Indexes tabPages with the strip's selected index, so the two lists must stay in the same
      // order.
      System.Windows.Forms.Control selectedTab = this.tabPages[this.tabStrip.SelectedTabIndex];
      foreach (System.Windows.Forms.Control control in this.tabPages)
      {
        control.Visible = selectedTab == control;
      }
    }

    /// <summary>
    /// The slider sets the alpha: slider 55 gives alpha 255 - 55 = 200 on the given RGB, and slider
    /// 255 or a colour named Transparent gives Transparent.
    /// </summary>
    public void ApplyColor(System.Drawing.Color color, object sender = null)
    {
      int alpha = this.transparencyTrackBar.Value;
      if (alpha == 255 || color.Name == System.Drawing.Color.Transparent.Name)
      {
        this.color = System.Drawing.Color.Transparent;
      }
      else
      {
        this.color = System.Drawing.Color.FromArgb(255 - alpha, color);
      }
      // Without an explicit sender, the callbacks see the panel itself as the sender.
      if (sender == null)
      {
        sender = this;
      }
      if (this.colorSelected != null)
      {
        this.colorSelected(sender, System.EventArgs.Empty);
      }
    }

    public void ApplyLocalizedText()
    {
      FastReport.Utils.MyRes res = new FastReport.Utils.MyRes("ColorPopup");
      this.tabStrip.Tabs[0].Text = res.Get("Palette");
      this.tabStrip.Tabs[1].Text = res.Get("Web");
      this.tabStrip.Tabs[2].Text = res.Get("Custom");
      this.transparencyLabel.Text = res.Get("Transparency");
    }

    public void ApplyStyle(FastReport.Utils.UIStyle style)
    {
      FastReport.DevComponents.DotNetBar.eTabStripStyle tabStyle = FastReport.Utils.UIStyleUtils.GetTabStripStyle1(style);
      if (tabStyle == FastReport.DevComponents.DotNetBar.eTabStripStyle.Office2016)
      {
        tabStyle = FastReport.DevComponents.DotNetBar.eTabStripStyle.Office2007;
      }
      this.tabStrip.Style = tabStyle;
      System.Drawing.Color color = FastReport.Utils.UIStyleUtils.GetControlColor(style);
      this.bottomPanel.BackColor = color;
      this.BackColor = color;
      this.tabStrip.BackColor = color;
    }

    /// <summary>
    /// A null control skips all layout, and the current sizes stay as they are.
    /// </summary>
    public void ApplyDpiLayout(System.Windows.Forms.Control control)
    {
      if (control != null)
      {
        // The panel has a fixed size of 197 x 275 logical units, because minimum, maximum and
        // actual size are all set to it.
        this.MinimumSize = FastReport.Utils.UIUtils.LogicalToDevice(control, new System.Drawing.Size(197, 275));
        this.MaximumSize = this.MinimumSize;
        this.Size = this.MinimumSize;
        this.tabStrip.Height = FastReport.Utils.UIUtils.LogicalToDevice(control, 25);
        this.tabStrip.Font = FastReport.Utils.UIUtils.LogicalToDevice(control, FastReport.Utils.DrawUtils.DefaultFont, false);
        foreach (ColorTabs.ColorTabPage panel in this.tabPages)
        {
          panel.Location = new System.Drawing.Point(0, this.tabStrip.Height);
          // The pages fill the space between the tab strip and the 23-unit bottom strip: if
          // scaling leaves values unchanged, that is 275 - 25 - 23 = 227 pixels.
          panel.Size = new System.Drawing.Size(this.Width, this.Height - this.tabStrip.Height - FastReport.Utils.UIUtils.LogicalToDevice(control, 23));
          panel.UpdateDpiDependencies(control);
        }
        this.bottomPanel.Location = new System.Drawing.Point(0, this.Height - FastReport.Utils.UIUtils.LogicalToDevice(control, 23));
        this.bottomPanel.Size = new System.Drawing.Size(this.Width, FastReport.Utils.UIUtils.LogicalToDevice(control, 23));
        this.transparencyLabel.Font = this.tabStrip.Font;
        this.transparencyLabel.Location = FastReport.Utils.UIUtils.LogicalToDevice(control, new System.Drawing.Point(4, 4));
        // The slider starts 10 units right of the auto-sized label and reaches to the right edge,
        // so the label text must be set before this runs.
        this.transparencyTrackBar.Location = new System.Drawing.Point(this.transparencyLabel.Width + FastReport.Utils.UIUtils.LogicalToDevice(control, 10), FastReport.Utils.UIUtils.LogicalToDevice(control, 2));
        this.transparencyTrackBar.Size = new System.Drawing.Size(this.Width - this.transparencyTrackBar.Left, FastReport.Utils.UIUtils.LogicalToDevice(control, 19));
      }
    }

    public ColorPickerPanel()
    {
      this.tabPages = new System.Collections.Generic.List<ColorTabs.ColorTabPage>();
      // Each page gets this panel so it can call ApplyColor; the order here fixes the tab indexes
      // 0, 1 and 2 used by the Color setter.
      this.tabPages.AddRange(new ColorTabs.ColorTabPage[]
      {
        new ColorTabs.StandardColorTab(this),
        new ColorTabs.WebColorTab(this),
        new ColorTabs.CustomColorTab(this)
      });
      this.tabStrip = new FastReport.DevComponents.DotNetBar.TabStrip();
      this.tabStrip.CanReorderTabs = false;
      this.tabStrip.Tabs.Add(new FastReport.DevComponents.DotNetBar.TabItem());
      this.tabStrip.Tabs.Add(new FastReport.DevComponents.DotNetBar.TabItem());
      this.tabStrip.Tabs.Add(new FastReport.DevComponents.DotNetBar.TabItem());
      this.tabStrip.SelectedTabChanged += this.OnSelectedTabChanged;
      this.tabStrip.Dock = System.Windows.Forms.DockStyle.Top;
      this.tabStrip.TabAlignment = FastReport.DevComponents.DotNetBar.eTabStripAlignment.Top;
      this.tabStrip.ShowFocusRectangle = false;
      this.transparencyLabel = new System.Windows.Forms.Label();
      this.transparencyLabel.AutoSize = true;
      this.transparencyTrackBar = new System.Windows.Forms.TrackBar();
      this.transparencyTrackBar.Minimum = 0;
      // A range of 0 to 255 matches the 255 - alpha mapping used by the Color setter and
      // ApplyColor.
      this.transparencyTrackBar.Maximum = 255;
      this.transparencyTrackBar.AutoSize = false;
      this.transparencyTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
      this.transparencyTrackBar.MouseUp += this.OnTrackBarMouseUp;
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.bottomPanel.Controls.AddRange(new System.Windows.Forms.Control[]
      {
        this.transparencyLabel,
        this.transparencyTrackBar
      });
      this.Controls.AddRange(new System.Windows.Forms.Control[]
      {
        this.tabStrip,
        this.bottomPanel
      });
      foreach (System.Windows.Forms.Control panel in this.tabPages)
      {
        this.Controls.Add(panel);
      }
      // These calls come last because they need the tab items, the label and the slider created
      // above.
      this.ApplyLocalizedText();
      this.ApplyDpiLayout(this);
      this.ApplyStyle(FastReport.Utils.Config.UIStyle);
    }

    /// <summary>
    /// Applies the current colour again with the new slider position once the drag ends, rather
    /// than on every step of the drag.
    /// </summary>
    private void OnTrackBarMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      this.ApplyColor(this.color, this);
    }
  }
}
