/*
 * Evaluates the aggregates of an advanced matrix's template cells for each pair of column and row
 * headers. BuildCells runs first: it wraps each data-area cell in a MatrixCell and pools their
 * aggregates into one shared list. AssignIndexes gives each cell extra column and row indexes.
 * EvaluateHeaderPairs then feeds values into the pooled aggregates at header pairs, and also at
 * those extra indexes for cells using totals. Two caches, cleared together per pass, stop a pair
 * or an expression from being computed twice.
 */
using FastReport.AdvMatrix;
using FastReport.Table;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AdvMatrixFormulas;
using AdvMatrixHeaders;
using AggregateMatrix;
using AggregateModel;
using MatrixCells;

namespace MatrixCalculation
{
  class MatrixCalculator
  {
    private AdvMatrixObject matrix;
    private List<MatrixCell> refsColl;
    private ExpressionCache calculator;
    /// <summary>
    /// Keys are the packed (column, row) codes already evaluated in the current pass; the stored
    /// values are never read.
    /// </summary>
    private Hashtable cache;
    private AggregateList searcher;

    public AggregateList GetExpressions()
    {
      return searcher;
    }

    private void SetExpressions(AggregateList value)
    {
      searcher = value;
    }

    /// <summary>
    /// Runs at the start of each evaluation pass so that expression results and visited pairs from
    /// an earlier pass are not reused.
    /// </summary>
    private void DropCache()
    {
      calculator.Drop();
      cache.Clear();
    }
    private void CreateRef(int col, int row)
    {
      // Column goes into the high 32 bits and row into the low ones, e.g. col 2, row 5 gives 2 *
      // 4294967296 + 5 = 8589934597.
      long code = ((long)col << 32) + row;      
      if (cache.ContainsKey(code))
        return;
      cache[code] = 1;
      // Every pooled aggregate gets a value at this pair, and the expression cache computes an
      // identical expression only once per pass.
      foreach (AggregateItem entry in GetExpressions())
      {
        entry.AddValue(col, row, calculator.Calculate(entry.Expression));
      }
    }

      public AggregateItem FindCellExpression(AggregateItem se)
      {
          if (se == null)
              return null;
          // Returns the first aggregate, in BuildCells order, whose name and expression match, or
          // null if none does.
          foreach (MatrixCell coll in refsColl)
          {
              AggregateItem f = coll.GetAggregates().FindAggregate(se.GetAggregateName(), se.Expression);
              if (f != null)
                  return f;
          }
          return null;
      }

    public void BuildCells()
    {
      refsColl.Clear();
      MatrixFormulaProcessor exprCalc = new MatrixFormulaProcessor(matrix);
      SetExpressions(new AggregateList(matrix));
      int colCount = matrix.Data.Rows.Size;
      int rowCount = matrix.Data.Columns.Size;
      // Only cells beyond the header area are visited: columns start at Data.Rows.Size and rows at
      // Data.Columns.Size.
      for (int col = colCount; col < matrix.Columns.Count; col++)
      {
        for (int row = rowCount; row < matrix.Rows.Count; row++)
        {
          TableCell cell = matrix[col, row];
          MatrixCell entry = exprCalc.ProcessTableCell(cell);
          refsColl.Add(entry);          
          for (int i = 0; i < entry.GetAggregates().Count; i++)
          {
            // The cell keeps the item that AddUnique returns, so cells with matching aggregates
            // point to the pooled item that CreateRef fills.
            entry.GetAggregates()[i] = GetExpressions().AddUnique(entry.GetAggregates()[i]);
          }
          cell.AllowExpressions = false;
        }
      }
    }

    public void CollectExpressions(List<string> headerExprs)
    {
      foreach (MatrixCell entry in refsColl)
      {
        entry.CollectExpressions(headerExprs);
      }
    }

    public void ResetExpressions()
    {
      foreach (MatrixCell entry in refsColl)
      {
        entry.ResetExpressions();
      }
    }

    public void AssignIndexes()
    {
      ResetExpressions();
      foreach (MatrixCell entry in refsColl)
      {
        // Each cell takes the next free data column and row index, which EvaluateHeaderPairs uses
        // as the target slots for its totals.
        entry.SetColumnIndex(matrix.Data.Columns.NextIndex());
        entry.SetRowIndex(matrix.Data.Rows.NextIndex());
      }
    }

    public void EvaluateHeaderPairs(List<HeaderNode> colItems, List<HeaderNode> rowItems)
    {
      DropCache();
      foreach (HeaderNode colItem in colItems)
      {
        foreach (HeaderNode rowItem in rowItems)
        {
          // Pairs where either header has no template cell are skipped.
          if (colItem.Descriptor.GetTableCell() != null && rowItem.Descriptor.GetTableCell() != null)
          {
            MatrixCell refs = MatrixTableCells.TableCellMatrixExtensions.GetCellData(
              matrix[colItem.Descriptor.GetTableColumn().Index, rowItem.Descriptor.GetTableRow().Index]);
            // The value always goes to the header pair, and the branches below add it again at the
            // cell's own indexes when ClassifyExpressions set a total flag.
            CreateRef(colItem.Index, rowItem.Index);
            if (refs.UsesSpecialFunctionOne())
            {
              CreateRef(colItem.Index, refs.GetRowIndex());
            }
            if (refs.UsesSpecialFunctionTwo())
            {
              CreateRef(refs.GetColumnIndex(), rowItem.Index);
            }
            if (refs.UsesSpecialFunctionThree())
            {
              CreateRef(refs.GetColumnIndex(), refs.GetRowIndex());
            }
          }
        }
      }
    }

    public MatrixCalculator(AdvMatrixObject matrix)
    {
      this.matrix = matrix;
      refsColl = new List<MatrixCell>();
      calculator = new ExpressionCache(matrix);
      cache = new Hashtable();
    }

    private class ExpressionCache
    {
      private Dictionary<string, object> cache;
      private AdvMatrixObject matrix;

      public void Drop()
      {
        cache.Clear();
      }

      /// <summary>
      /// Returns null for a null or empty expression or a matrix without a report; otherwise it
      /// uses report.Calc and keeps the result by expression text until Drop.
      /// </summary>
      public object Calculate(string expr)
      {
        FastReport.Report report = matrix.Report;
        if (String.IsNullOrEmpty(expr) || report == null)
        {
          return null;
        }
        else
        {
          object result;
          if (cache.TryGetValue(expr, out result))
          {
            return result;
          }
          else
          {
            result = report.Calc(expr);
            cache[expr] = result;
          }
          return result;
        }
      }

      public ExpressionCache(AdvMatrixObject matrix)
      {
        cache = new Dictionary<string, object>();
        this.matrix = matrix;
      }
    }
  }
}
