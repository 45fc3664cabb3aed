/*
 * Lays out scaled page rectangles in rows that wrap at a given width and are centred, then answers
 * position queries against that layout. AddPage appends items, and ArrangeRows assigns every X and
 * Y and records the widest row. The lookups binary-search on Y, so they assume ArrangeRows has run
 * after the last AddPage, leaving Y non-decreasing in list order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace App.Layout
{
  class LayoutCollection : System.Collections.CollectionBase
  {
    private int maxWidth;

    private LayoutItem GetItem(int index)
    {
      return (List[index] as LayoutItem);
    }

    private int AddItem(LayoutItem item)
    {
      return List.Add(item);
    }

    public void AddPage(SizeF size, float scale)
    {
      LayoutItem item = new LayoutItem();
      item.Width = (int)Math.Round(size.Width * scale);
      item.Height = (int)Math.Round(size.Height * scale);
      AddItem(item);
    }

    public void ArrangeRows(int width, Point offset)
    {
      maxWidth = 0;
      int y = offset.Y;
      for (int i = 0; i < Count; )
      {
        int j = i;
        int x = 0;
        int h = 0;
        for (; j < Count; j++)
        {
          LayoutItem item = GetItem(j);

          // The x > 0 test keeps at least one item in each row, even one wider than the limit.
          if (x > 0 && x + item.Width > width)
            break;

          item.X = x;
          item.Y = y;
          // A 15-unit gap follows each item, so x ends with one surplus gap.
          x += item.Width + 15;
          if (item.Height > h)
            h = item.Height;
        }

        if (x > maxWidth)
          maxWidth = x;

        // Centres the row, adding back the surplus gap: with width 500 and two 100-wide items, x
        // is 230 and d is 142, leaving 142 on each side of the 215-wide row.
        int d = (width - x + 15) / 2;

        if (d < offset.X)
          d = offset.X;

        for (; i < j; i++)
          GetItem(i).X += d;

        y += h + 15;
      }
      // Removes the last surplus gap and adds the left offset.
      maxWidth -= 15 - offset.X;
    }

    /// <summary>
    /// Returns the last index whose Y is at or above y, or 0 when none is, including an empty
    /// collection.
    /// </summary>
    private int FindIndex(int y, bool tolerance)
    {
      int low = 0;
      int high = Count - 1;
      while (low <= high)
      {
        int mid = (low + high) / 2;
        // With tolerance, a point up to a fifth of an item's height above its top still selects
        // it, e.g. 20 units for a height of 100.
        int h = tolerance ? GetItem(mid).Height / 5 : 0;
        if (GetItem(mid).Y <= y + h)
          low = mid + 1;
        else
          high = mid - 1;
      }
      if (high < 0)
        high = 0;
      return high;
    }

    private int GetRowStart(int index)
    {
      int y = GetItem(index).Y;
      for (; index > 0; index--)
        if (GetItem(index - 1).Y != y)
          break;
      return index;
    }

    public int GetLineStartWithTolerance(int y)
    {
      int index = FindIndex(y, true);
      return GetRowStart(index);
    }

    public int GetLineStart(int y)
    {
      int index = FindIndex(y, false);
      return GetRowStart(index);
    }

    public int GetIndexAt(int y)
    {
      return FindIndex(y, false);
    }

    public int HitTest(int x, int y)
    {
      int index = FindIndex(y, false);
      // Only an empty collection reaches this, returning 0.
      if (Count <= index)
        return index;

      int start = GetRowStart(index);

      for (int i = start; i <= index; i++)
      {
        LayoutItem item = GetItem(i);
        Rectangle rect = new Rectangle(item.X, item.Y, item.Width, item.Height);

        if (rect.Contains(new Point(x, y)))
          return i;
      }

      // A point in no rectangle falls back to the row's first item.
      return start;
    }

    public Rectangle GetItemBounds(int index)
    {
      if (Count <= index)
        return Rectangle.Empty;
      LayoutItem item = GetItem(index);
      return new Rectangle(item.X, item.Y, item.Width, item.Height);
    }

    public Size GetContentSize(Point offset)
    {
      if (Count == 0)
        return Size.Empty;
      int y = 0;
      for (int i = Count - 1; i >= 0; i--)
      {
        // Only the bottom row is scanned, since it sets the content height.
        if (!IsSameRow(i, Count - 1))
          break;
        int bottom = GetItem(i).Y + GetItem(i).Height;
        if (bottom > y)
          y = bottom;
      }
      return new Size(maxWidth + offset.X, y + offset.Y);
    }

    public bool IsSameRow(int index1, int index2)
    {
      if (index1 < 0 || index2 < 0 || index1 >= Count || index2 >= Count)
        return false;
      return GetItem(index1).Y == GetItem(index2).Y;
    }

    public void SwapX(int index1, int index2)
    {
      LayoutItem temp = new LayoutItem();
      LayoutItem item1 = GetItem(index1);
      LayoutItem item2 = GetItem(index2);

      // Swaps only when item1 is left of item2, so item1 always ends up on the right.
      if (item1.X < item2.X)
      {
        temp.X = item1.X;
        item1.X = item2.X;
        item2.X = temp.X;
      }
    }

    private class LayoutItem
    {
      public int Height;
      public int Width;
      public int X;
      public int Y;
    }
  }
}
