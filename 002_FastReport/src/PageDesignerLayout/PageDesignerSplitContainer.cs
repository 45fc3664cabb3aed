/*
 * Lays out the page designer. The left panel holds the structure view, and the right panel holds
 * the page view framed by a horizontal ruler on top and a vertical ruler on the left, or on the
 * right when Config.RightToLeft is set. Scrolling the page view passes its offset to both rulers
 * and the structure view through UpdateRulers, keeping them aligned with the page. ApplyUIStyle
 * and ApplyDeviceScale push colours and DPI-scaled sizes into the child controls after
 * construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Utils;
using RulerControls;
using ReportDesigner.Rulers;
using StructureViews;
using DesignerHosting;
using DesignerEnvironment;

namespace PageDesignerLayout
{
  class PageDesignerSplitContainer : SplitContainer
  {
    HorizontalRuler FHorRuler;
    VerticalGuideRuler FVertRuler;
    Button FTopLeftButton;
    StructureView FStructure;
    ActiveReportView DView;
    DesignerPage FPageView;

    public HorizontalRuler GetHorizontalRuler()
    {
      return this.FHorRuler;
    }

    public VerticalGuideRuler GetVerticalRuler()
    {
      return this.FVertRuler;
    }

    public StructureView Structure => this.FStructure;

    public DesignerPage GetPageView()
    {
      return this.FPageView;
    }

    private Designer Designer => this.DView.Designer;

    void UpdateRulers()
    {
      // In left-to-right layout the horizontal ruler also spans the vertical ruler's
      // 24-logical-pixel column, so its offset is pushed right by that width. In right-to-left
      // layout the vertical ruler is on the right, and no shift is needed.
      if (Config.RightToLeft)
        this.FHorRuler.Offset = this.FPageView.Offset.X;
      else
        this.FHorRuler.Offset = this.FPageView.Offset.X + UIUtils.LogicalToDevice(this, 24);
      this.FHorRuler.Refresh();
      // The vertical ruler and the structure view both follow the page's vertical scroll, so their
      // rows line up with the page.
      this.FVertRuler.Offset = this.FPageView.Offset.Y;
      this.FVertRuler.Refresh();
      this.FStructure.Offset = this.FPageView.Offset.Y;
      this.FStructure.Refresh();
    }

    private void DView_AutoScrollPositionChanged(object sender, EventArgs e)
    {
      this.UpdateRulers();
    }

    private void FTopLeftButton_Click(object sender, EventArgs e)
    {
      // Toggles a static flag on DesignerPage, so it applies to every page view, then rebuilds the
      // active view's content.
      DesignerPage.ShowMessage = !DesignerPage.ShowMessage;
      this.DView.UpdateContent();
    }

    private void SplitPage_SplitterMoved(object sender, SplitterEventArgs e)
    {
      // The page view is repainted only in right-to-left layout and only when a page is loaded;
      // focus returns to the page either way.
      if (Config.RightToLeft && this.FPageView.Page != null)
        this.FPageView.Refresh();
      this.FPageView.Focus();
    }

    public override void Refresh()
    {
      base.Refresh();
      this.FPageView.Refresh();
      this.FHorRuler.Refresh();
      this.FVertRuler.Refresh();
      this.FStructure.Refresh();
    }

    public void SetStructureVisible(bool visible)
    {
      this.FStructure.Visible = visible;
      // Collapsing Panel1 gives the whole width to the page area while the structure view is
      // hidden.
      this.Panel1Collapsed = !visible;
    }

    public void ApplyUIStyle()
    {
      this.FPageView.ColorSchemeStyle = UIStyleUtils.GetDotNetBarStyle(this.Designer.UIStyle);
      this.FPageView.Office2007ColorTable = UIStyleUtils.GetOffice2007ColorScheme(this.Designer.UIStyle);
      Color controlColor = UIStyleUtils.GetControlColor(this.Designer.UIStyle);
      this.FStructure.BackColor = controlColor;
      this.FHorRuler.BackColor = controlColor;
      this.FVertRuler.BackColor = controlColor;
      this.FPageView.BackColor = controlColor;
      this.BackColor = controlColor;
    }

    public void ApplyDeviceScale()
    {
      // All dimensions are set relative to 100% scaling
      // and converted here to the current scale size
      
      #region DPI settings
      this.FHorRuler.Height = UIUtils.LogicalToDevice(this, 24);
      // This width must match the 24 that UpdateRulers adds to the horizontal offset.
      this.FVertRuler.Width = UIUtils.LogicalToDevice(this, 24);
      this.FTopLeftButton.Location = UIUtils.LogicalToDevice(this, new Point(4, 4));
      this.FTopLeftButton.Size = UIUtils.LogicalToDevice(this, new Size(16, 16));
      this.FTopLeftButton.Image = UIUtils.GetImage(this, 81);
      this.FStructure.InitUI();
      this.SplitterWidth = UIUtils.LogicalToDevice(this, 3);
      this.FPageView.Refresh();
      // Offsets are recomputed because the ruler sizes have just changed.
      this.UpdateRulers();
      #endregion
    }

    public PageDesignerSplitContainer(ActiveReportView a)
    {
      this.DView = a;
      this.FPageView = new DesignerPage(this.DView);
      this.FPageView.AutoScrollPositionChanged += new EventHandler(this.DView_AutoScrollPositionChanged);
      this.FPageView.Dock = DockStyle.Fill;
      this.FHorRuler = new HorizontalRuler(a);
      this.FHorRuler.Dock = DockStyle.Top;
      this.FVertRuler = new VerticalGuideRuler(a);
      this.FTopLeftButton = new Button();
      this.FVertRuler.Dock = (!Config.RightToLeft ? DockStyle.Left : DockStyle.Right);
      if (Config.RightToLeft)
      {
        // With the vertical ruler docked right, the corner button is docked to the right edge of
        // the horizontal ruler.
        this.FTopLeftButton.Dock = DockStyle.Right;
        this.FHorRuler.Left -= this.FTopLeftButton.Width;
      }
      this.FTopLeftButton.FlatStyle = FlatStyle.Flat;
      this.FTopLeftButton.FlatAppearance.BorderColor = SystemColors.ButtonFace;
      this.FTopLeftButton.FlatAppearance.BorderSize = 0;
      this.FTopLeftButton.Cursor = Cursors.Hand;
      this.FTopLeftButton.Click += new EventHandler(this.FTopLeftButton_Click);
      // The corner button sits inside the horizontal ruler, above the vertical ruler's column.
      this.FHorRuler.Controls.Add((Control)this.FTopLeftButton);
      this.FStructure = new StructureView(this.DView);
      this.FStructure.Dock = DockStyle.Fill;
      this.SplitterDistance = UIUtils.LogicalToDevice(this, 166);
      this.Panel1.Controls.Add((Control)this.FStructure);
      // WinForms docks the last control in the collection first. The horizontal ruler therefore
      // takes the full top strip, the vertical ruler takes the side below it, and the page view
      // fills the rest.
      this.Panel2.Controls.AddRange(new Control[3]
      {
        (Control) this.FPageView,
        (Control) this.FVertRuler,
        (Control) this.FHorRuler
      });
      this.Panel1MinSize = 20;
      // Keeps the structure panel's width fixed when the container resizes, so only the page area
      // grows or shrinks.
      this.FixedPanel = FixedPanel.Panel1;
      this.SplitterMoved += new SplitterEventHandler(this.SplitPage_SplitterMoved);
    }
  }
}
