/*
 * An owner-drawn list box preloaded with nineteen fixed .NET types, each drawn as its type icon
 * and short name. ApplyDeviceScaling sets the font and row height for the DPI of a given control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TypeListControls
{
  using System.Runtime.CompilerServices;
  using FastReport.Utils;
  using ColorPickerMenus;

  internal class TypeListBox : System.Windows.Forms.ListBox
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnDrawItem(DrawItemEventArgs a)
    {
      a.DrawBackground();
      // The index is -1 when there is nothing to draw, so only the background is painted.
      if (a.Index >= 0)
      {
        Type type = Items[a.Index] as Type;
        UIUtils.DrawImageAndText(this, a, UIUtils.GetImage(this, TypeIcons.TreeNodeBuilder.GetTypeImageIndex(type)), type.Name);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ApplyDeviceScaling(Control control)
    {
      this.Font = UIUtils.LogicalToDevice(control, DrawUtils.DefaultFont, false);
      // The row height is 16 logical pixels converted to device pixels for the given control.
      ItemHeight = UIUtils.LogicalToDevice(control, 16);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TypeListBox()
    {
      Type[] array = new Type[]{typeof(bool), typeof(byte), typeof(char), typeof(DateTime), typeof(DBNull), typeof(decimal), typeof(double), typeof(short), typeof(int), typeof(long), typeof(Guid), typeof(sbyte), typeof(float), typeof(string), typeof(TimeSpan), typeof(ushort), typeof(uint), typeof(ulong), typeof(byte[])};
      // OwnerDrawFixed makes every row use ItemHeight and be painted by OnDrawItem.
      DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      Items.AddRange(array);
    }
  }
}
