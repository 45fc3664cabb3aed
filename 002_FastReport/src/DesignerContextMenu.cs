/*
 * Turns the inherited component context menu into a designer menu that offers only two actions,
 * adding a report page and adding a dialog. It hides the inherited edit, clipboard, delete and
 * ordering items and appends two new items whose clicks run the designer's commands.
 */
using System;
using FastReport;
using FastReport.Design;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;
using Localization4;

namespace DesignerMenus
{
  internal class DesignerContextMenu : ComponentBaseMenu
  {
    public ContextMenuItem NewPageItem;

    public ContextMenuItem NewDialogItem;

    public DesignerContextMenu(Designer designer) : base(designer)
    {
      // Each item's click handler is the designer command's Invoke method, so choosing the item
      // runs the same command the designer uses elsewhere.
      this.NewPageItem = this.CreateMenuItem(10, Res.Get(StringTable.Get(456146)), new EventHandler(this.Designer.cmdNewPage.Invoke));
      this.NewDialogItem = this.CreateMenuItem(11, Res.Get(StringTable.Get(456216)), new EventHandler(this.Designer.cmdNewDialog.Invoke));
      ((BaseItem) this.miName).Visible = false;
      ((BaseItem) this.miEdit).Visible = false;
      ((BaseItem) this.miCut).Visible = false;
      ((BaseItem) this.miCopy).Visible = false;
      ((BaseItem) this.miPaste).Visible = false;
      ((BaseItem) this.miDelete).Visible = false;
      ((BaseItem) this.miBringToFront).Visible = false;
      ((BaseItem) this.miSendToBack).Visible = false;
      ((BaseItem) this.NewPageItem).Visible = true;
      ((BaseItem) this.NewDialogItem).Visible = true;
      // The new items are appended after the hidden base items rather than replacing them.
      this.Items.AddRange(new BaseItem[2]
      {
        (BaseItem) this.NewPageItem,
        (BaseItem) this.NewDialogItem
      });
    }
  }
}
