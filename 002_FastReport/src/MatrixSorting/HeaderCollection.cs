/*
 * Holds the child header nodes of one parent under a HeaderDescriptor, and lets callers find where
 * a header value sits and read the nodes in display order. IndexOfValue scans the list when the
 * descriptor's sort is None and binary-searches it otherwise, so the list must be kept in that
 * comparer's order. GetSortedView picks an ordering in priority order: the interactive sort of the
 * opposite axis, then a sort button, then a row sort aggregate. Otherwise it returns the list
 * itself. The three nested comparers share one rule: a non-comparable value ranks before a
 * comparable one, and descending order negates the result.
 */
using System;
using System.Collections.Generic;
using FastReport;
using FastReport.Utils;
using FastReport.Data;
using FastReport.AdvMatrix;
using FastReport.Table;
using System.Runtime.CompilerServices;
using AdvMatrixHeaders;
using AggregateModel;
using MatrixCells;
using MatrixInteractiveSort;

namespace MatrixSorting
{
  class HeaderCellList : List<HeaderNode>
  {
    /// <summary>
    /// Built once from the descriptor's sort order, so a later change to Descriptor.Sort is not
    /// reflected in lookups.
    /// </summary>
    private ValueComparer valueComparer;
    /// <summary>
    /// A reused search key: each lookup overwrites its Value instead of creating a new node.
    /// </summary>
    private HeaderNode cellToCompare;

    public HeaderNode Parent { get; private set; }

    public HeaderDescriptor Descriptor { get; private set; }

    public bool Visible { get; set; }

    private AdvMatrixObject Matrix
    {
      get { return Descriptor.Matrix; }
    }

    /// <summary>
    /// Looks for an index in the sorted or non-sorted list.
    /// </summary>
    /// <param name="value">Value to find.</param>
    /// <returns>The index. If it's less than zero, this value and previous element must be compared to determine between which cells the inserting should be done.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int IndexOfValue(object value)
    {
      if (Count == 0)
      {
        // -1 equals ~0, which means insert at position 0.
        return -1;
      }
      cellToCompare.Value = value;

      if (Descriptor.Sort == SortOrder.None)
      {
        for (int i = 0; i < Count; i++)
        {
          if (valueComparer.Compare(cellToCompare, this[i]) == 0)
          {
            return i;
          }
        }
        // Follows the List.BinarySearch convention: with Count 3 this returns -4, and ~(-4) = 3
        // means append at the end.
        return ~Count; // not found
      }
      else
        return BinarySearch(cellToCompare, valueComparer);
    }

    /// <summary>
    /// Gets the resulting values collection , checks if the result values must be sorted or a custom order is set.
    /// </summary>
    /// <returns>The ordered result values collection.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<HeaderNode> GetSortedView(bool takeToggledIntoAccount = true)
    { 
      InteractiveSortState isSettings = Descriptor.Matrix.Data.InteractiveSort;
      // Sorts a column header by the row axis's active interactive sort, and a row header by the
      // column axis's, but only when this descriptor opts in.
      if (Descriptor.InteractiveSort && takeToggledIntoAccount && 
        ( (Descriptor.IsColumn && isSettings.Row.Sort != SortOrder.None) ||
          (!Descriptor.IsColumn && isSettings.Column.Sort != SortOrder.None)))
      {
        return GetOrderedByValues();
      }
      if (!String.IsNullOrEmpty(Descriptor.SortToggledBy) && takeToggledIntoAccount)
      {
        return GetToggledOrderedResult();
      }
      if (Descriptor.GetRowSortSource() != null)
      {
        return GetAggregateOrderedResult();
      }
      // Returns this list itself, not a copy, so changes to the result change the collection.
      return this;
    }

    /// <summary>
    /// Gets the values collection using sorting from the header that invokes the sorting.
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<HeaderNode> GetToggledOrderedResult()
    {
      List<HeaderNode> ordered = new List<HeaderNode>();
      // Sorting a copy keeps the stored order that IndexOfValue's binary search depends on.
      ordered.AddRange(this);
      MatrixSortButton button = Matrix.Report.FindObject(Descriptor.SortToggledBy) as MatrixSortButton;
      // If no MatrixSortButton has that name, the copy keeps insertion order.
      if (button != null)
        ordered.Sort(new ValueComparer(button.Sort));
      return ordered;
    }

    /// <summary>
    /// Gets the values collection sorted using the specified aggregate.
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<HeaderNode> GetAggregateOrderedResult()
    {
      List<HeaderNode> ordered = new List<HeaderNode>();
      ordered.AddRange(this);
      ordered.Sort(new HeaderIndexComparer(Descriptor));
      return ordered;
    }

    /// <summary>
    /// Gets the ordered by values.
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private List<HeaderNode> GetOrderedByValues()
    {
      List<HeaderNode> ordered = new List<HeaderNode>();
      ordered.AddRange(this);

      InteractiveSortState.SortAxis sortTogled;
      
      TableCell cell;

      if (Descriptor.IsColumn)
      {
        sortTogled = Matrix.Data.InteractiveSort.Row;
        // Takes the cell where this header's table column meets the toggled row header's table
        // row.
        cell = Matrix[Descriptor.GetTableColumn().Index, sortTogled.Descriptor.GetTableRow().Index];
      }
      else
      {
        sortTogled = Matrix.Data.InteractiveSort.Column;
        // Mirrors the column case: the toggled column's table column crossed with this header's
        // table row.
        cell = Matrix[sortTogled.Descriptor.GetTableColumn().Index, Descriptor.GetTableRow().Index];
      }
      // A configured column sort source takes priority; otherwise the cell's first aggregate is
      // used. With neither, the copy stays unsorted.
      AggregateItem aggregate = Descriptor.GetColumnSortSource();
      if (aggregate == null)
      {
        MatrixCell aggregateDataCell = MatrixTableCells.TableCellMatrixExtensions.GetCellData(cell);
        if (aggregateDataCell.GetAggregates().Count > 0)
          aggregate = aggregateDataCell.GetAggregates()[0];
      }

      if (aggregate != null)
        ordered.Sort(new MatrixCellComparer(aggregate, sortTogled));
      return ordered;
    }

    /// <summary>
    /// Creates a new collection of header cells owned by the specified <see cref="HeaderDescriptor" />.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public HeaderCellList(HeaderNode parent, HeaderDescriptor desc)
    {
      Parent = parent;
      Descriptor = desc;
      Visible = desc.Visible;
      valueComparer = new ValueComparer(desc.Sort);
      cellToCompare = new HeaderNode(null, null);
    }

    private class ValueComparer : IComparer<HeaderNode>
    {
      private SortOrder sortOrder;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(HeaderNode x, HeaderNode y)
      {
        int result = 0;
        IComparable x1 = x.Value as IComparable;
        IComparable y1 = y.Value as IComparable;

        // A comparable x is compared to y through CompareTo. A non-comparable x against a
        // comparable y gives -1, and two non-comparables compare as equal.
        if (x1 != null)
          result = x1.CompareTo(y1);
        else if (y1 != null)
          result = -1;

        // Negation flips the whole order, so non-comparable values move to the end.
        if (sortOrder == SortOrder.Descending)
          result = -result;
        return result;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ValueComparer(SortOrder sort)
      {
        this.sortOrder = sort;
      }
    }

    private class HeaderIndexComparer : IComparer<HeaderNode>
    {
      private HeaderDescriptor headerDescriptor;
      private AggregateItem matrixData;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(HeaderNode x, HeaderNode y)
      {
        int result = 0;
        // Reads the row sort aggregate at (node Index, 0) for each node.
        IComparable x1 = matrixData.GetValue(x.Index, 0) as IComparable;
        IComparable y1 = matrixData.GetValue(y.Index, 0) as IComparable;

        if (x1 != null)
          result = x1.CompareTo(y1);
        else if (y1 != null)
          result = -1;

        if (headerDescriptor.Sort == SortOrder.Descending)
          result = -result;
        return result;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public HeaderIndexComparer(HeaderDescriptor header)
      {
        this.headerDescriptor = header;
        // The sort source is captured once, when the comparer is constructed.
        this.matrixData = header.GetRowSortSource();
      }
    }

    private class MatrixCellComparer : IComparer<HeaderNode>
    {
      private AggregateItem aggregateDescriptor;
      private InteractiveSortState.SortAxis directionSorting;

      [MethodImpl(MethodImplOptions.NoInlining)]
      private object GetCellValue(HeaderNode cell)
      {
        // The argument order depends on the axis: with axis Index 2 and node Index 5, a column
        // axis reads GetValue(2, 5) and a row axis reads GetValue(5, 2).
        return (this.directionSorting.IsColumn)
          ? this.aggregateDescriptor.GetValue(this.directionSorting.Index, cell.Index)
          : (this.aggregateDescriptor.GetValue(cell.Index, this.directionSorting.Index));
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Compare(HeaderNode x, HeaderNode y)
      {
        int result = 0;
        IComparable x1 = GetCellValue(x) as IComparable;
        IComparable y1 = GetCellValue(y) as IComparable;

        if (x1 != null)
          result = x1.CompareTo(y1);
        else if (y1 != null)
          result = -1;

        // The direction comes from the interactive sort axis, not from the header descriptor.
        if (this.directionSorting.Sort == SortOrder.Descending)
          result = -result;
        return result;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public MatrixCellComparer(AggregateItem aggregateDescriptor, InteractiveSortState.SortAxis directionSorting)
      {
        this.aggregateDescriptor = aggregateDescriptor;
        this.directionSorting = directionSorting;
      }
    }
  }
}
