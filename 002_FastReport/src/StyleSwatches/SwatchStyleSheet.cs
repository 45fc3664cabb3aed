/*
 * Draws a 16 by 16 preview icon for one style collection in the sheet. One named style's fill
 * colour paints the upper half and a second one's the lower half, over white with a silver
 * outline. A solid fill gives its colour, a linear gradient only its start colour, and any other
 * fill leaves white.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using FastReport;
using FastReport.Data;
using FastReport.Dialog;
using FastReport.Barcode;
using FastReport.Table;
using FastReport.Utils;
using Localization4;

namespace StyleSwatches
{
  internal class SwatchStyleSheet : FastReport.StyleSheet
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Bitmap GetSwatchImage(int index)
    {
      FastReport.StyleCollection styles = this[index];
      // Chooses the collection by index, then finds the upper-half style within it by name.
      FastReport.Style style = styles[styles.IndexOf(StringTable.J1xn0ktl0sW(81594))];
      Color topColor = Color.White;
      if (style.Fill is SolidFill)
        topColor = (style.Fill as SolidFill).Color;
      else if (style.Fill is LinearGradientFill)
        topColor = (style.Fill as LinearGradientFill).StartColor;
      style = styles[styles.IndexOf(StringTable.J1xn0ktl0sW(81610))];
      Color bottomColor = Color.White;
      if (style.Fill is SolidFill)
        bottomColor = (style.Fill as SolidFill).Color;
      else if (style.Fill is LinearGradientFill)
        bottomColor = (style.Fill as LinearGradientFill).StartColor;
      // The caller owns the returned bitmap; only the Graphics and brushes are disposed here.
      Bitmap image = new Bitmap(16, 16);
      using (Graphics g = Graphics.FromImage(image))
      {
        g.FillRectangle(Brushes.White, 0, 0, 16, 16);
        using (Brush b = new SolidBrush(topColor))
          g.FillRectangle(b, 0, 0, 15, 8);
        using (Brush b = new SolidBrush(bottomColor))
          g.FillRectangle(b, 0, 8, 15, 8);
        // DrawRectangle includes the far edge, so the outline spans pixels 0 to 14.
        g.DrawRectangle(Pens.Silver, 0, 0, 14, 14);
      }
      return image;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SwatchStyleSheet()
    {
    }
  }
}
