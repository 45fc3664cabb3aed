/*
 * Rewrites formula text from advanced matrix cells. ProcessTableCell finds each bracketed
 * expression in a cell's text and passes it to ProcessExpression. ProcessExpression walks the
 * parenthesised groups: it replaces each aggregate call with the serialized text of a variable in
 * the given aggregate list, prefixes each name from SpecialNames with the matrix's context path
 * and records it, and recurses into other groups. TranslateExpression runs the same rewrite only
 * to learn whether an expression holds exactly one aggregate.
 */
using FastReport.AdvMatrix;
using FastReport.Code;
using FastReport.Table;
using FastReport.Utils;
using System;
using System.Collections.Generic;

namespace AdvMatrixFormulas
{
    /*
        Helps to validate expressions and separate aggregate functions
        from other words
    */

    internal class MatrixFormulaProcessor
    {
        /// <summary>
        /// Supplies the name used as the prefix in QualifyName and is passed to each new aggregate
        /// list and matrix cell.
        /// </summary>
        private AdvMatrixObject matrix;

        /// <summary>
        /// Built-in aggregates are matched through Aggregates.Find; any name with the "MyAgg_"
        /// prefix counts as an aggregate whether or not it is registered.
        /// </summary>
        private bool IsAggregateName(string name)
        {
            return Aggregates.Find(name) != null || name.StartsWith("MyAgg_");
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "getgrandtotal" is left unqualified.
        /// </summary>
        internal static readonly string[] SpecialNames = { "GetAggregate", "GetSpecificColumn", "GetSpecificRow", "GetFirstColumn", "GetLastColumn",
      "GetFirstRow", "GetLastRow", "GetPreviousColumn", "GetPreviousRow", "GetNextColumn", "GetNextRow", "GetGrandColumnTotal",
      "GetGrandRowTotal", "GetGrandTotal", "GetColumnTotal", "GetRowTotal", "GetColumnMaxValue", "GetColumnMinValue",
      "GetRowMaxValue", "GetRowMinValue", "GetPercentOfColumnTotal", "GetPercentOfRowTotal", "GetPercentOfGrandTotal",
      "GetPercentOfPreviousColumn", "GetPercentOfPreviousRow" };

        private bool IsSpecialName(string name)
        {
            foreach (string s in SpecialNames)
            {
                if (s == name)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// With a matrix named "AdvMatrix1", "GetGrandTotal" becomes
        /// "AdvMatrix1.Data.Context.GetGrandTotal".
        /// </summary>
        private string QualifyName(string name)
        {
            return matrix.Name + ".Data.Context." + name;
        }

        /// <summary>
        /// Rewrites the text in place in a FastString and moves StartIndex past each replacement,
        /// so inserted text is never scanned again. Aggregates found at any depth are added to the
        /// same variables list.
        /// </summary>
        private string ProcessExpression(string expression, AggregateMatrix.AggregateList variables, List<string> specialFunctions)
        {
            FindTextArgs args = new FindTextArgs();
            args.Text = new FastString(expression);
            args.OpenBracket = "(";
            args.CloseBracket = ")";

            while (args.StartIndex < args.Text.Length)
            {
                if (CodeUtils.GetExpression(args, false) == null)
                    break;

                // StartIndex is at the open bracket here; the identifier directly before it, if
                // any, is the function name.
                int index = args.StartIndex;

                // looks we are in a function name; scan backward until the start of the identifier
                for (; index > 0; index--)
                {
                    char ch = args.Text[index - 1];

                    if (!char.IsLetterOrDigit(ch) && ch != '_')
                        break;
                }

                string name = args.Text.Substring(index, args.StartIndex - index);
                // A name reached through a dot belongs to a member call, so it is cleared and not
                // matched by its own name.
                if (index > 0 && args.Text[index - 1] == '.')
                    name = "";

                if (IsAggregateName(name))
                {
                    // create a variable for this aggregate
                    string var = variables.GetOrAddAggregate(name, args.FoundText).Serialize();
                    // The whole call from the start of the name through the closing bracket is
                    // replaced. For example, "MyAgg_Total([Sales]) * 2" becomes the variable text
                    // followed by " * 2".
                    args.Text.Remove(index, args.EndIndex - index);
                    args.Text.Insert(index, var);
                    args.StartIndex = index + var.Length;
                }
                else if (IsSpecialName(name))
                {
                    // add this function name into a list
                    if (specialFunctions != null)
                        specialFunctions.Add(name);
                    // Only the name is replaced. StartIndex lands on the argument bracket, so the
                    // next pass finds that bracket again.
                    string newName = QualifyName(name);

                    args.Text.Remove(index, name.Length);
                    args.Text.Insert(index, newName);
                    args.StartIndex = index + newName.Length;
                }
                else
                {
                    // process the other brackets recursively
                    string s = "(" + ProcessExpression(args.FoundText, variables, specialFunctions) + ")";
                    // StartIndex to EndIndex spans the bracketed group including both brackets,
                    // and it is rebuilt with the processed inner text.
                    args.Text.Remove(args.StartIndex, args.EndIndex - args.StartIndex);
                    args.Text.Insert(args.StartIndex, s);
                    args.StartIndex += s.Length;
                }
            }

            return args.Text.ToString();
        }

        /// <summary>
        /// The rewritten text is discarded. A temporary aggregate list only counts the aggregates:
        /// zero, or two or more distinct entries, give null.
        /// </summary>
        public AggregateModel.AggregateItem TranslateExpression(string expression)
        {
            AggregateMatrix.AggregateList variables = new AggregateMatrix.AggregateList(matrix);
            ProcessExpression(expression, variables, null);

            return variables.Count == 1 ? variables[0] : null;
        }

        public MatrixCells.MatrixCell ProcessTableCell(TableCell tableCell)
        {
            MatrixCells.MatrixCell cell = new MatrixCells.MatrixCell(matrix, tableCell);
            string text = tableCell.Text;
            // Brackets holds the open and close markers joined by a comma, such as "[,]". Any
            // other shape, or empty text, leaves the cell without expressions.
            string[] designTimeValues = tableCell.Brackets.Split(',');
            if (string.IsNullOrEmpty(text) || designTimeValues.Length != 2)
                return cell;

            FindTextArgs args = new FindTextArgs();
            args.Text = new FastString(text);
            args.OpenBracket = designTimeValues[0];
            args.CloseBracket = designTimeValues[1];

            while (args.StartIndex < args.Text.Length)
            {
                string expr = CodeUtils.GetExpression(args, false);
                if (expr == null)
                    break;

                // The cell's own aggregate list and special-function list collect what every
                // expression in this cell uses.
                expr = ProcessExpression(expr, cell.GetAggregates(), cell.SpecialFunctions);
                cell.GetExpressionTexts().Add(expr);
                // The processed expression is wrapped back in the cell's markers so the rebuilt
                // text keeps its original shape.
                expr = designTimeValues[0] + expr + designTimeValues[1];

                args.Text.Remove(args.StartIndex, args.EndIndex - args.StartIndex);
                args.Text.Insert(args.StartIndex, expr);
                args.StartIndex += expr.Length;
            }

            cell.Text = args.Text.ToString();
            // Classification runs only after all expression texts have been gathered.
            cell.ClassifyExpressions();
            return cell;
        }

        public MatrixFormulaProcessor(AdvMatrixObject matrix)
        {
            this.matrix = matrix;
        }
    }
}
