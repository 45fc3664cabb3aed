/*
 * Adapts the designer's component context menu for a report page. It hides the cut and ordering
 * items, relabels copy as a page copy, takes each item's enabled state from the matching designer
 * command, and sends copy and delete clicks to the page commands. Command states are read once,
 * when the menu is built.
 */
using System;
using System.ComponentModel;
using FastReport;
using FastReport.Dialog;
using FastReport.Utils;
using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
using FastReport.Data;
using FastReport.Editor;
using FastReport.DevComponents.DotNetBar.Ribbon;
using FastReport.Format;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace PageMenus
{
  internal class PageContextMenu : FastReport.ComponentBaseMenu
  {
      [MethodImpl(MethodImplOptions.NoInlining)]
    private void miCopy_Click(object sender, EventArgs e)
    {
        Designer.cmdCopyPage.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void miDelete_Click(object sender, EventArgs e)
    {
        Designer.cmdDeletePage.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PageContextMenu(FastReport.Design.Designer designer): base(designer)
    {
      // Edit is hidden, not just disabled, while the designer's edit command is unavailable.
      this.miEdit.Visible = Designer.cmdEdit.Enabled;
      this.miCut.Visible = false;
      this.miPaste.Visible = true;
      this.miBringToFront.Visible = false;
      this.miSendToBack.Visible = false;
      this.miCopy.BeginGroup = true;
      // The chained assignment clears the quick-access flag on all four items at once.
      this.miEdit.QatItem = this.miCopy.QatItem = this.miPaste.QatItem = this.miDelete.QatItem = false;

      this.miCopy.Text = FastReport.Utils.Res.Get("ComponentMenu,CopyPage");
      this.miCopy.Enabled = Designer.cmdCopyPage.Enabled;
      this.miPaste.Enabled = Designer.cmdPaste.Enabled;
      this.miDelete.Enabled = Designer.cmdDeletePage.Enabled;
      this.miCopy.Click += new EventHandler(miCopy_Click);
      this.miDelete.Click += new EventHandler(miDelete_Click);
    }
  }
}
