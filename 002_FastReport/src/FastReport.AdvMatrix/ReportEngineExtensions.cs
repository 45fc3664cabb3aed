// Stands in for the report engine's Report.Calc, Report.InvokeMethod and Report.Refresh ([D]) until it is merged; the engine's instance members win over these.
using System;
using System.Globalization;
using FastReport.Data;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Evaluates the expressions the matrix objects need before the report engine exists:
    /// data columns ([Source.Column]) and literals.
    /// </summary>
    public static class ReportEngineExtensions
    {
        /// <summary>
        /// Returns the value of an expression: a [bracketed] expression, a data column
        /// (Source.Column) in the current row of its data source, a number, a "string", true or false.
        /// </summary>
        public static object Calc(this Report report, string expression)
        {
            string expr = expression.Trim();
            if (expr.StartsWith("[") && expr.EndsWith("]"))
                return report.Calc(expr.Substring(1, expr.Length - 2));
            if (expr.StartsWith("\"") && expr.EndsWith("\"") && expr.Length > 1)
                return expr.Substring(1, expr.Length - 2);
            if (expr == "true" || expr == "false")
                return expr == "true";
            int i;
            if (int.TryParse(expr, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return i;
            double d;
            if (double.TryParse(expr, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            int dot = expr.IndexOf('.');
            if (dot > 0)
            {
                DataSourceBase source = report.GetDataSource(expr.Substring(0, dot));
                if (source != null)
                    return source.GetValue(expr.Substring(dot + 1));
            }
            throw new NotSupportedException("Expression needs the report engine: " + expression);
        }

        /// <summary>
        /// Calls a method of the report script: there is no script without the report engine.
        /// </summary>
        public static object InvokeMethod(this Report report, string name, object[] parms)
        {
            throw new NotSupportedException("Report script method needs the report engine: " + name);
        }

        /// <summary>
        /// Builds the result tables of the report's matrix objects again (after an interactive sort or collapse).
        /// </summary>
        public static void Refresh(this Report report)
        {
            foreach (Base obj in report.AllObjects)
            {
                if (obj is AdvMatrixObject)
                    (obj as AdvMatrixObject).GetData();
            }
        }
    }
}
