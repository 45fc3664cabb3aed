/*
 * Edits the header descriptor trees of an advanced matrix and gathers object names from them.
 * Structural helpers (InsertAfter, InsertBefore, WrapInNewParent, WrapChildren, PromoteChildren)
 * re-link Parent references and Items lists together, and copy the table column and row onto new
 * nodes that lack them. The Top-N helpers build on these: CreateTopNHeaders inserts three sibling
 * nodes and names them with GenerateUniqueName, and ClearTopN dissolves them with PromoteChildren.
 * The remaining methods scan the tree or the report for the names of collapse buttons, sort
 * buttons and aggregate expressions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.AdvMatrix;
using FastReport.Code;
using FastReport.Table;
using FastReport.Utils;
using FastReport.MSChart;
using AggregateModel;
using CellKinds;
using MatrixTableCells;

namespace HeaderDescriptorTools
{
  internal static class HeaderDescriptorExtensions
  {
    #region Public Methods

    /// <summary>
    /// The check runs from the root, so any node in the tree gives the same answer.
    /// </summary>
    public static bool HasOnlyBlankChild(this HeaderDescriptor descr)
    {
      descr = descr.GetRootHeader();
      return descr.AllItems().Count == 1 && !descr.Items[0].HasExpression() && string.IsNullOrEmpty(descr.Items[0].DisplayText);
    }

    /// <summary>
    /// Looks at the siblings of descr (excluding descr itself) and at the children of its
    /// grandparent, which include the parent. Only nodes bound to a table cell that has a collapse
    /// button contribute a name.
    /// </summary>
    public static string[] GetParentCollapseNames(this HeaderDescriptor descr)
    {
      List<string> list = new List<string>();
      Action<HeaderDescriptor> query = (root) =>
      {
        if (root == null) return;

        foreach (HeaderDescriptor sub in root.Items)
        {
          if (sub != descr && sub.GetTableCell() != null)
          {
            MatrixCollapseButton btn = TableCellMatrixExtensions.GetCollapseButton(sub.GetTableCell());
            if (btn != null)
              list.Add(btn.Name);
          }
        }
      };
      query(descr.Parent);
      if (descr.Parent != null)
        query(descr.Parent.Parent);
      return list.ToArray();
    }

    public static string[] GetSortButtonNames(this HeaderDescriptor descr)
    {
      List<string> list = new List<string>();
      foreach (Base obj in descr.Matrix.Report.AllObjects)
      {
        MatrixSortButton button = obj as MatrixSortButton;
        if (button != null)
        {
          // Because && binds tighter than ||, a button is kept if it has no cell at all, or if its
          // cell is a corner cell of this matrix.
          if (button.Cell == null || button.Cell.Table == descr.Matrix && TableCellMatrixExtensions.GetCellPosition(button.Cell) == CellKind.Corner)
            list.Add(button.Name);
        }
      }
      return list.ToArray();
    }

    public static string[] GetDataItemNames(this HeaderDescriptor descr)
    {
      List<string> list = new List<string>();
      foreach (AggregateItem item in descr.Matrix.Data.GetDataProcessor().GetExpressions())
      {
        list.Add(item.ToString());
      }
      return list.ToArray();
    }

    /// <summary>
    /// Names from the whole tree are collected first. A numeric suffix starting at 1 is then tried
    /// until it is free: with "Total1" taken, "Total" yields "Total2". The result is also assigned
    /// to descr.Name.
    /// </summary>
    public static string GenerateUniqueName(this HeaderDescriptor descr, string name)
    {
      Hashtable hash = new Hashtable();
      foreach (HeaderDescriptor desc in descr.GetRootHeader().AllItems())
      {
        hash[desc.Name] = 1;
      }

      int i = 1;
      while (true)
      {
        string exprName = name + i.ToString();
        if (hash.ContainsKey(exprName))
          i++;
        else
        {
          descr.Name = exprName;
          return exprName;
        }
      }
    }

    public static void CreateTopNHeaders(this HeaderDescriptor descr)
    {
      HeaderDescriptor total = new HeaderDescriptor()
      {
        Visible = descr.TopN.Total.Visible,
        DisplayText = descr.TopN.Total.Text
      };
      HeaderDescriptor others = new HeaderDescriptor()
      {
        Visible = descr.TopN.Others.Visible
      };
      HeaderDescriptor othersTotal = new HeaderDescriptor()
      {
        Visible = descr.TopN.OthersTotal.Visible,
        DisplayText = descr.TopN.OthersTotal.Text
      };
      // InsertAfter returns the inserted node, so the chain places total, others and othersTotal
      // in that order directly after descr.
      descr.InsertAfter(total).InsertAfter(others).InsertAfter(othersTotal);
      // Naming happens after insertion, so GenerateUniqueName can reach the new nodes through
      // their parent and sees each earlier new name.
      descr.TopN.Total.Name = GenerateUniqueName(total, "Total");
      descr.TopN.Others.Name = GenerateUniqueName(others, "Others");
      descr.TopN.OthersTotal.Name = GenerateUniqueName(othersTotal, "OthersTotal");
    }

    public static bool HasTopNDescriptors(this HeaderDescriptor descr)
    {
      return descr.TopN.Total.Descriptor != null && descr.TopN.Others.Descriptor != null && descr.TopN.OthersTotal.Descriptor != null;
    }

    /// <summary>
    /// Dissolves the descriptor into its parent, keeping its children in place, and clears the
    /// stored name.
    /// </summary>
    private static void RemoveInfo(TopNInfo.ItemInfo item)
    {
      HeaderDescriptor subItem = item.Descriptor;
      if (subItem != null)
        subItem.PromoteChildren();
      item.Name = "";
    }

    public static void ClearTopN(this HeaderDescriptor descr)
    {
      RemoveInfo(descr.TopN.Total);
      RemoveInfo(descr.TopN.Others);
      RemoveInfo(descr.TopN.OthersTotal);
    }

    /// <summary>
    /// The test is strict: a node is not its own descendant, and a root is never a descendant.
    /// </summary>
    public static bool IsDescendantOf(this HeaderDescriptor descr, HeaderDescriptor ancestor)
    {
      while (descr.Parent != null)
      {
        descr = descr.Parent;
        if (descr == ancestor)
          return true;
      }
      return false;
    }

    private static void InsertHeader(HeaderDescriptor where, HeaderDescriptor newDescr)
    {
      // If either the column or the row is missing, both are copied from the reference node.
      if (newDescr.GetTableColumn() == null || newDescr.GetTableRow() == null)
      {
        newDescr.SetTableColumn(where.GetTableColumn());
        newDescr.SetTableRow(where.GetTableRow());
      }
    }

    /// <summary>
    /// Requires where to have a parent, and places newDescr at the index just after it.
    /// </summary>
    public static HeaderDescriptor InsertAfter(this HeaderDescriptor where, HeaderDescriptor newDescr)
    {
      HeaderDescriptor parent = where.Parent;
      newDescr.SetParent(parent);
      parent.Items.Insert(parent.Items.IndexOf(where) + 1, newDescr);

      InsertHeader(where, newDescr);

      return newDescr;
    }

    // Inserts newDescr at same level as where
    public static HeaderDescriptor InsertBefore(this HeaderDescriptor where, HeaderDescriptor newDescr)
    {
      HeaderDescriptor parent = where.Parent;
      newDescr.SetParent(parent);
      parent.Items.Insert(parent.Items.IndexOf(where), newDescr);

      InsertHeader(where, newDescr);

      return newDescr;
    }

    // Inserts newDescr in place of where, with where as its child
    public static HeaderDescriptor WrapInNewParent(this HeaderDescriptor where, HeaderDescriptor newDescr)
    {
      HeaderDescriptor parent = where.Parent;
      newDescr.SetParent(parent);
      parent.Items.Insert(parent.Items.IndexOf(where), newDescr);
      parent.Items.Remove(where);

      where.SetParent(newDescr);
      newDescr.Items.Add(where);

      InsertHeader(where, newDescr);

      return newDescr;
    }

    /// <summary>
    /// Every current child moves under newDescr, after any items newDescr already holds, and
    /// newDescr becomes the only child of where.
    /// </summary>
    public static HeaderDescriptor WrapChildren(this HeaderDescriptor where, HeaderDescriptor newDescr)
    {
      newDescr.SetParent(where);
      foreach (HeaderDescriptor child in where.Items)
      {
        child.SetParent(newDescr);
        newDescr.Items.Add(child);
      }
      where.Items.Clear();
      where.Items.Add(newDescr);

      InsertHeader(where, newDescr);

      return newDescr;
    }

    public static void PromoteChildren(this HeaderDescriptor descr)
    {
      HeaderDescriptor parent = descr.Parent;
      foreach (HeaderDescriptor item in descr.Items)
        item.SetParent(parent);

      // The children are inserted at descr's old index before descr is removed, so the index is
      // still valid and their order is kept.
      parent.Items.InsertRange(parent.Items.IndexOf(descr), descr.Items);
      parent.Items.Remove(descr);
      descr.Items.Clear();
    }

    public static void RemoveFromParent(this HeaderDescriptor descr)
    {
      // Only the parent's list is changed; descr.Parent is left as it was.
      descr.Parent.Items.Remove(descr);
    }

    #endregion Public Methods
  }
}
