/*
 * Holds what was parsed from one template cell of an advanced matrix: the cell, the expression
 * texts found in it, its aggregates, the names of special functions it calls and the extra column
 * and row indexes it gets for totals. The constructor stores the object on the table cell, where
 * the calculator later reads it back by cell position. ClassifyExpressions turns the function
 * names and texts into three total flags and a value kind, which evaluation then reads through the
 * getters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FastReport.AdvMatrix;
using FastReport.Table;
using AggregateMatrix;
using AggregateModel;

namespace MatrixCells
{
  class MatrixCell
  {
    private TableCell cell;
    private string text;
    /// <summary>
    /// Extra column index set by AssignIndexes; it is the target column for RowTotal and GrandTotal
    /// values.
    /// </summary>
    private int colRef;
    /// <summary>
    /// Extra row index; it is the target row for ColumnTotal and GrandTotal values.
    /// </summary>
    private int rowRef;
    private CellValueSources.CellKind specFunction;
    List<string> headerExprs;
    List<string> specials;
    AggregateList collection;
    private bool specialFunctionTwo;
    private bool specialFunctionOne;
    private bool specialFunctionThree;



    public TableCell GetTableCell()
    {
        return cell;
    }

    private void SetTableCell(TableCell value)
    {
        cell = value;
    }

    public List<string> GetExpressionTexts()
    {
        return headerExprs;
    }

    private void SetExpressionTexts(List<string> value)
    {
        headerExprs = value;
    }

    public AggregateList GetAggregates()
    {
        return collection;
    }

    private void SetAggregates(AggregateList value)
    {
        collection = value;
    }

    public List<string> SpecialFunctions
    {
        get
        {
            return specials;
        }
        private set
        {
            specials = value;
        }
    }

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }

    public int GetColumnIndex()
    {
        return colRef;
    }

    public void SetColumnIndex(int value)
    {
        colRef = value;
    }

    public int GetRowIndex()
    {
        return rowRef;
    }

    public void SetRowIndex(int value)
    {
        rowRef = value;
    }

    public CellValueSources.CellKind GetKind()
    {
        return specFunction;
    }

    private void SetKind(CellValueSources.CellKind value)
    {
        specFunction = value;
    }

    public bool UsesSpecialFunctionTwo()
    {
        return specialFunctionTwo;
    }

    private void SetUsesSpecialFunctionTwo(bool value)
    {
        specialFunctionTwo = value;
    }

    public bool UsesSpecialFunctionOne()
    {
        return specialFunctionOne;
    }

    private void SetUsesSpecialFunctionOne(bool value)
    {
        specialFunctionOne = value;
    }

    public bool UsesSpecialFunctionThree()
    {
        return specialFunctionThree;
    }

    private void SetUsesSpecialFunctionThree(bool value)
    {
        specialFunctionThree = value;
    }

    public MatrixCell(AdvMatrixObject matrix, TableCell cell)
    {
      SetTableCell(cell);
      SetExpressionTexts(new List<string>());
      SetAggregates(new AggregateList(matrix));
      SpecialFunctions = new List<string>();
      Text = "";
      // Attaching the object here lets EvaluateHeaderPairs find it through matrix[col, row]
      // without a separate map.
      MatrixTableCells.TableCellMatrixExtensions.SetCellData(cell, this);
    }


    public void ResetExpressions()
    {
      foreach (AggregateItem entry in GetAggregates())
      {
        entry.ClearValues();
      }
    }

    /// <summary>
    /// Appends this cell's expression texts first and then each aggregate's expression to the
    /// caller's list, without filtering duplicates.
    /// </summary>
    public void CollectExpressions(List<string> headerExprs)
    {
      headerExprs.AddRange(GetExpressionTexts());
      foreach (AggregateItem entry in GetAggregates())
      {
        headerExprs.Add(entry.Expression);
      }
    }

    public void ClassifyExpressions()
    {
      // Names are matched by substring, so one name can set several flags; flags are only ever set
      // and never cleared, even on repeated calls.
      foreach (string fun in SpecialFunctions)
      {
        if (fun.Contains("ColumnTotal"))
        {
          SetUsesSpecialFunctionOne(true);
        }
        if (fun.Contains("RowTotal"))
        {
          SetUsesSpecialFunctionTwo(true);
        }
        if (fun.Contains("GrandTotal"))
        {
          SetUsesSpecialFunctionThree(true);
        }
      }
      // With exactly one text, the cell is an Aggregate cell if that text equals its single
      // aggregate's serialized form; otherwise it is an Expression cell whose Text is that text.
      // With zero or several texts, the kind and Text stay unchanged.
      if (GetExpressionTexts().Count == 1)
      {
        if (GetAggregates().Count == 1 && GetExpressionTexts()[0] == GetAggregates()[0].Serialize())
        {
          SetKind(CellValueSources.CellKind.Aggregate);
        }
        else
        {
          SetKind(CellValueSources.CellKind.Expression);
          Text = GetExpressionTexts()[0];
        }
      }
    }
  }
}
