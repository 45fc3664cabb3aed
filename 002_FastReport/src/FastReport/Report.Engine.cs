using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using FastReport.Data;
using FastReport.Forms;
using FastReport.Preview;
using FastReport.Utils;
using Microsoft.CSharp;
using Reporting.Scripting;

namespace FastReport
{
    /// <summary>
    /// The report engine: prepares the report's pages, evaluates expressions and keeps the prepared pages.
    /// </summary>
    public partial class Report
    {
        private PreparedPages preparedPages;
        private ScriptHost scriptHost;
        private Dictionary<string, MethodInfo> expressions = new Dictionary<string, MethodInfo>();
        private Dictionary<DataSourceBase, DataRow> currentRows = new Dictionary<DataSourceBase, DataRow>();
        private Dictionary<Total, List<object>> totalValues = new Dictionary<Total, List<object>>();
        private ReportPage template;
        private ReportPage curPage;
        private float curY;
        private float curX;
        private int rowNo;
        private int absRowNo;
        private int totalPages;
        private bool titlePending;

        /// <summary>
        /// Gets the pages prepared by <see cref="Prepare()"/>.
        /// </summary>
        [Browsable(false)]
        public PreparedPages PreparedPages
        {
            get
            {
                // Created on first access; after SetPreparedPages(null) the next access creates a
                // fresh empty set.
                if (preparedPages == null)
                    preparedPages = new PreparedPages(this);
                return preparedPages;
            }
        }

        /// <summary>
        /// Gets the pens and brushes the report's objects are drawn with.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GraphicCache GraphicCache { get; } = new GraphicCache();

        /// <summary>
        /// Gets or sets the permissions denied to the report script while it runs (null = none).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PermissionSet ScriptRestrictions { get; set; }

        /// <summary>
        /// Gets or sets the name of the script method called when the report starts.
        /// </summary>
        public string StartReportEvent { get; set; } = "";

        /// <summary>
        /// Gets or sets the name of the script method called when the report is finished.
        /// </summary>
        public string FinishReportEvent { get; set; } = "";

        /// <summary>
        /// Replaces the prepared pages with the given ones.
        /// </summary>
        public void SetPreparedPages(PreparedPages pages)
        {
            preparedPages = pages;
        }

        /// <summary>
        /// Prepares the report. Returns true when pages were prepared.
        /// </summary>
        public bool Prepare()
        {
            return Prepare(false);
        }

        /// <summary>
        /// Prepares the report, adding the pages to those already prepared when <paramref name="append"/> is true.
        /// </summary>
        public bool Prepare(bool append)
        {
            if (!append)
                PreparedPages.Clear();
            // Pages already prepared before this call stay; only pages from this index on belong
            // to this run.
            int firstPage = PreparedPages.Count;
            InitData();
            // Compile must run before the parameters are calculated and the start event is called,
            // because both go through the compiled script.
            Compile();
            foreach (PageBase page in Pages)
            {
                // a dialog page is shown before the report pages; anything but OK stops the preparation
                Dialog.DialogPage dialog = page as Dialog.DialogPage;
                // A cancelled dialog returns false after the earlier pages were already cleared
                // when append is false.
                if (dialog != null && dialog.Visible && dialog.Form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
            }
            // Parameter values are set before the start event runs, so the event sees them.
            foreach (Parameter p in Dictionary.Parameters)
            {
                if (!String.IsNullOrEmpty(p.Expression))
                    p.Value = Calc(p.Expression);
            }
            InvokeEvent(StartReportEvent, new object[] { this, EventArgs.Empty });
            totalPages = 0;
            RunPages();
            // On the first pass totalPages is 0, so [TotalPages], PageNofM and IsLastPage only
            // show true values on this second pass.
            if (UsesTotalPages())
            {
                // second pass: [TotalPages] is known now
                totalPages = PreparedPages.Count - firstPage;
                // Only this run's pages are removed, from the end, so appended earlier pages
                // survive the second pass.
                while (PreparedPages.Count > firstPage)
                    PreparedPages.RemovePage(PreparedPages.Count - 1);
                RunPages();
            }
            InvokeEvent(FinishReportEvent, new object[] { this, EventArgs.Empty });
            // True only when this run added at least one page.
            return PreparedPages.Count > firstPage;
        }

        /// <summary>
        /// Prepares the report and shows it in the preview window.
        /// </summary>
        public void Show()
        {
            if (Prepare())
                ShowPrepared();
        }

        /// <summary>
        /// Shows the prepared pages in the preview window.
        /// </summary>
        public void ShowPrepared()
        {
            using (PreviewForm form = new PreviewForm(this))
                form.ShowDialog();
        }

        /// <summary>
        /// Saves the prepared pages to a stream in the .fpx format.
        /// </summary>
        public void SavePrepared(Stream stream)
        {
            PreparedPages.Save(stream);
        }

        /// <summary>
        /// Saves the prepared pages to a .fpx file.
        /// </summary>
        public void SavePrepared(string fileName)
        {
            PreparedPages.Save(fileName);
        }

        /// <summary>
        /// Loads prepared pages from a stream in the .fpx format.
        /// </summary>
        public void LoadPrepared(Stream stream)
        {
            PreparedPages.Load(stream);
        }

        /// <summary>
        /// Loads prepared pages from a .fpx file.
        /// </summary>
        public void LoadPrepared(string fileName)
        {
            PreparedPages.Load(fileName);
        }

        #region Data

        private void InitData()
        {
            currentRows.Clear();
            totalValues.Clear();
            foreach (DataConnectionBase c in Dictionary.Connections)
            {
                // A connection is reloaded when any of its tables has no data or it has no tables
                // at all; a fully loaded connection keeps its data.
                bool loaded = true;
                foreach (TableDataSource t in c.Tables)
                    loaded &= t.Table != null;
                if (!loaded || c.Tables.Count == 0)
                    c.CreateAllTables();
            }
        }

        private List<DataRow> GetRows(DataBand band)
        {
            List<DataRow> rows = new List<DataRow>();
            TableDataSource ds = band.DataSource as TableDataSource;
            if (ds == null || ds.Table == null)
                return rows;
            Relation relation = band.Relation;
            // With no relation set on the band, the last relation in the dictionary whose child is
            // this source and whose parent has a current row is used.
            if (relation == null)
            {
                foreach (Relation r in Dictionary.Relations)
                {
                    if (r.ChildDataSource == ds && r.ParentDataSource != null && currentRows.ContainsKey(r.ParentDataSource))
                        relation = r;
                }
            }
            DataRow master = null;
            if (relation != null)
                currentRows.TryGetValue(relation.ParentDataSource, out master);
            foreach (DataRow row in ds.Table.Rows)
            {
                if (master != null && !RowMatches(relation, master, row))
                    continue;
                // The row becomes current before the filter runs, so the filter expression reads
                // this row; after the loop the last row examined stays current, even one the
                // filter rejected.
                currentRows[ds] = row;
                if (!String.IsNullOrEmpty(band.Filter) && !Convert.ToBoolean(Calc(band.Filter)))
                    continue;
                rows.Add(row);
                // MaxRows counts rows that passed the filter; 0 or less means no limit.
                if (band.MaxRows > 0 && rows.Count == band.MaxRows)
                    break;
            }
            return rows;
        }

        private static bool RowMatches(Relation relation, DataRow master, DataRow row)
        {
            // Values are compared as strings, so int 1 and "1" match, and a DBNull parent value
            // matches an empty child value. ChildColumns must be at least as long as
            // ParentColumns.
            for (int i = 0; i < relation.ParentColumns.Length; i++)
            {
                if (!Equals(master[relation.ParentColumns[i]].ToString(), row[relation.ChildColumns[i]].ToString()))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the value of a data column ("DataSource.Column") in the current row of its data source.
        /// </summary>
        public object GetColumnValue(string complexName)
        {
            Column column;
            DataSourceBase ds = FindColumn(complexName, out column);
            DataRow row;
            if (ds == null || column == null || !currentRows.TryGetValue(ds, out row))
                return null;
            // PropName takes precedence over Name as the table column to read.
            string name = String.IsNullOrEmpty(column.PropName) ? column.Name : column.PropName;
            object value = row.Table.Columns.Contains(name) ? row[name] : null;
            // DBNull is returned as null, as is a column missing from the row's table.
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// Makes the row the current row of the data source for expressions (objects that read a data source themselves, such as the AdvMatrix).
        /// </summary>
        internal void SetCurrentRow(DataSourceBase ds, DataRow row)
        {
            // Null removes the source's current row, so GetColumnValue returns null for its
            // columns.
            if (row == null)
                currentRows.Remove(ds);
            else
                currentRows[ds] = row;
        }

        private DataSourceBase FindColumn(string complexName, out Column column)
        {
            column = null;
            string[] parts = complexName.Split('.');
            // The longest prefix that names a data source wins. For "Orders.Customer.Name",
            // "Orders.Customer" is tried before "Orders". A name without a dot never resolves
            // here.
            for (int i = parts.Length - 1; i > 0; i--)
            {
                DataSourceBase ds = GetDataSource(String.Join(".", parts, 0, i));
                if (ds == null)
                    continue;
                // A data source is itself a Column, so the remaining parts walk its nested
                // columns.
                Column c = ds;
                for (int j = i; j < parts.Length && c != null; j++)
                {
                    Column next = null;
                    foreach (Column n in c.Columns)
                    {
                        // Alias or Name may match; when several match, the last one wins.
                        if (n.Alias == parts[j] || n.Name == parts[j])
                            next = n;
                    }
                    c = next;
                }
                // When a part has no match, column is null but the data source is still returned
                // and the search stops.
                column = c;
                return ds;
            }
            return null;
        }

        private Parameter FindParameter(string name)
        {
            // A system variable matches only the whole name; a dotted name is not split for it.
            foreach (Parameter p in Dictionary.SystemVariables)
            {
                if (p.Name == name)
                    return p;
            }
            ParameterCollection list = Dictionary.Parameters;
            Parameter result = null;
            // A dotted name walks nested parameters: "A.B" is parameter B inside parameter A.
            foreach (string part in name.Split('.'))
            {
                result = null;
                foreach (Parameter p in list)
                {
                    if (p.Name == part)
                        result = p;
                }
                if (result == null)
                    return null;
                list = result.Parameters;
            }
            return result;
        }

        private Total FindTotal(string name)
        {
            foreach (Total t in Dictionary.Totals)
            {
                if (t.Name == name)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Returns the value of a system variable, a parameter, a total or a data column by its name.
        /// </summary>
        public object GetValue(string name)
        {
            // Lookup order is built-in variables, then totals, then parameters, then data columns.
            // The first match shadows same-named items later in the order.
            switch (name)
            {
                case "Date": return DateTime.Now;
                // Counts every prepared page, including the current one, which StartPage adds
                // before any band is printed.
                case "Page": case "Page#": return PreparedPages.Count;
                case "TotalPages": case "TotalPages#": return totalPages;
                case "PageN": return String.Format(Res.Get("Misc,PageN"), PreparedPages.Count);
                case "PageNofM": return String.Format(Res.Get("Misc,PageNofM"), PreparedPages.Count, totalPages);
                case "Row#": return rowNo;
                case "AbsRow#": return absRowNo;
                case "CopyName#": return "";
                case "IsFirstPage": return PreparedPages.Count == 1;
                case "IsLastPage": return PreparedPages.Count == totalPages;
            }
            Total total = FindTotal(name);
            if (total != null)
                return GetTotalValue(total);
            Parameter p = FindParameter(name);
            if (p != null)
                return p.Value;
            return GetColumnValue(name);
        }

        private Type GetValueType(string name)
        {
            Total total = FindTotal(name);
            if (total != null)
                return total.TotalType == TotalType.Count || total.TotalType == TotalType.CountDistinct ? typeof(int) : typeof(decimal);
            Parameter p = FindParameter(name);
            if (p != null)
                return p.DataType;
            Column column;
            if (FindColumn(name, out column) != null && column != null)
                return column.DataType;
            return null;
        }

        private bool IsReference(string name)
        {
            name = name.Trim();
            // Text with operators, brackets, quotes, commas or inner spaces is treated as code,
            // not a name, even when such a name exists.
            if (name.Length == 0 || name.IndexOfAny(new char[] { '[', ']', '(', ')', '"', ' ', '+', '*', '/', '<', '>', '=', '!', '?', ',' }) >= 0)
                return false;
            return GetValueType(name) != null;
        }

        #endregion

        #region Totals

        private object GetTotalValue(Total total)
        {
            List<object> values;
            if (!totalValues.TryGetValue(total, out values))
                values = new List<object>();
            switch (total.TotalType)
            {
                case TotalType.Count:
                    return values.Count;
                case TotalType.CountDistinct:
                    // Distinctness uses default object equality, so boxed int 1 and decimal 1
                    // count as two values.
                    return new HashSet<object>(values).Count;
            }
            decimal result = 0;
            for (int i = 0; i < values.Count; i++)
            {
                decimal v = Convert.ToDecimal(values[i]);
                // The first value seeds the result for every type. For example, Min over 5, 3, 8
                // gives 3, and Avg over 2, 4, 9 gives 15 / 3 = 5.
                if (i == 0 || total.TotalType == TotalType.Sum || total.TotalType == TotalType.Avg)
                    result = i == 0 ? v : result + v;
                else if (total.TotalType == TotalType.Min)
                    result = Math.Min(result, v);
                else
                    result = Math.Max(result, v);
            }
            if (total.TotalType == TotalType.Avg && values.Count > 0)
                result /= values.Count;
            return result;
        }

        private void AddTotals(DataBand band)
        {
            foreach (Total t in Dictionary.Totals)
            {
                // A total collects only on its own evaluator band, matched by reference.
                if (t.Evaluator != band)
                    continue;
                if (!String.IsNullOrEmpty(t.EvaluateCondition) && !Convert.ToBoolean(Calc(t.EvaluateCondition)))
                    continue;
                if (!totalValues.ContainsKey(t))
                    totalValues[t] = new List<object>();
                object value = Calc(t.Expression);
                // Count keeps null results so it counts rows; other types skip null values.
                if (value != null || t.TotalType == TotalType.Count)
                    totalValues[t].Add(value);
            }
        }

        private void ResetTotals(BandBase band)
        {
            foreach (Total t in Dictionary.Totals)
            {
                // ResetAfterPrint totals restart only after the band they print on has been
                // output, so that band still shows the old value.
                if (t.PrintOn == band && t.ResetAfterPrint)
                    totalValues.Remove(t);
            }
        }

        #endregion

        #region Expressions

        /// <summary>
        /// Calculates an expression: a reference in brackets, or C# code whose [references] are replaced by their values.
        /// </summary>
        public object Calc(string expression)
        {
            if (String.IsNullOrEmpty(expression) || expression.Trim().Length == 0)
                return null;
            string expr = expression.Trim();
            // A whole expression that is one bracketed name is read directly and needs no compiled
            // script.
            if (expr.StartsWith("[") && FindClose(expr, 0, "[", "]") == expr.Length - 1)
            {
                string inner = expr.Substring(1, expr.Length - 2);
                if (IsReference(inner))
                    return GetTypedValue(inner.Trim());
            }
            MethodInfo method;
            if (!expressions.TryGetValue(expr, out method))
            {
                // An unseen expression recompiles the whole script with every known expression;
                // each call compiles and loads a new assembly.
                Compile(new List<string>() { expr });
                method = expressions[expr];
            }
            try
            {
                return method.Invoke(scriptHost.GetScriptInstance(), null);
            }
            catch (TargetInvocationException e)
            {
                // Callers get the exception thrown inside the script rather than the reflection
                // wrapper.
                throw e.InnerException;
            }
        }

        private static int FindClose(string text, int open, string openBracket, string closeBracket)
        {
            // The bracket at open counts as level 1; the result is the index of its matching
            // close, or -1. For example, "[x[y]]" from 0 gives 5.
            int level = 0;
            for (int i = open; i < text.Length; i++)
            {
                char c = text[i];
                // Quoted text is skipped only inside brackets, and a backslash skips the next
                // character, so brackets in string literals are not counted.
                if (c == '"' && level > 0)
                {
                    for (i++; i < text.Length && text[i] != '"'; i++)
                    {
                        if (text[i] == '\\')
                            i++;
                    }
                }
                else if (String.CompareOrdinal(text, i, openBracket, 0, openBracket.Length) == 0)
                    level++;
                else if (String.CompareOrdinal(text, i, closeBracket, 0, closeBracket.Length) == 0)
                {
                    level--;
                    if (level == 0)
                        return i;
                }
            }
            return -1;
        }

        private static List<string> GetTextExpressions(string text, string brackets)
        {
            List<string> result = new List<string>();
            // Brackets come as "open,close", e.g. "[,]"; for "Total: [Sum] of [Count]" the result
            // is "Sum" and "Count".
            string[] b = brackets.Split(',');
            int start = 0;
            while ((start = text.IndexOf(b[0], start)) >= 0)
            {
                int end = FindClose(text, start, b[0], b[1]);
                // An unclosed bracket ends the scan; nested brackets stay inside the returned
                // text.
                if (end < 0)
                    break;
                result.Add(text.Substring(start + b[0].Length, end - start - b[0].Length));
                start = end + b[1].Length;
            }
            return result;
        }

        /// <summary>
        /// Returns the text with each expression in brackets replaced by its formatted value.
        /// </summary>
        private string CalcText(TextObjectBase obj)
        {
            if (!obj.AllowExpressions || String.IsNullOrEmpty(obj.Brackets))
                return obj.Text;
            string[] b = obj.Brackets.Split(',');
            StringBuilder sb = new StringBuilder();
            string text = obj.Text;
            int pos = 0;
            int start;
            while ((start = text.IndexOf(b[0], pos)) >= 0)
            {
                int end = FindClose(text, start, b[0], b[1]);
                if (end < 0)
                    break;
                sb.Append(text, pos, start - pos);
                // Wrapping in [ ] lets Calc read a plain name directly whatever the object's
                // brackets are. With "<,>", "<Orders.Name>" becomes "[Orders.Name]".
                object value = Calc("[" + text.Substring(start + b[0].Length, end - start - b[0].Length) + "]");
                // A null value prints NullValue. HideZeros and HideValue print nothing for the
                // value but keep the surrounding text.
                if (value == null)
                    sb.Append(obj.NullValue);
                else if (!(obj.HideZeros && IsZero(value)) && !(obj.HideValue != "" && value.ToString() == obj.HideValue))
                    sb.Append(obj.Format.FormatValue(value));
                pos = end + b[1].Length;
            }
            // Text after the last closed expression, or after an unclosed bracket, is copied as
            // is.
            sb.Append(text, pos, text.Length - pos);
            return sb.ToString();
        }

        private static bool IsZero(object value)
        {
            try
            {
                // Strings, even "0", never count as zero; bool false does, since it converts to 0.
                return value is IConvertible && !(value is string) && Convert.ToDecimal(value) == 0;
            }
            catch (InvalidCastException)
            {
                // Non-numeric IConvertible values such as DateTime throw here and count as
                // non-zero.
                return false;
            }
        }

        private string Translate(string expr)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < expr.Length; i++)
            {
                char c = expr[i];
                // String literals are copied unchanged, so brackets inside quotes are never
                // treated as references.
                if (c == '"')
                {
                    int j = i + 1;
                    for (; j < expr.Length && expr[j] != '"'; j++)
                    {
                        if (expr[j] == '\\')
                            j++;
                    }
                    // An unterminated literal is copied to the end of the expression.
                    sb.Append(expr, i, Math.Min(j, expr.Length - 1) - i + 1);
                    i = j;
                }
                else if (c == '[' && FindClose(expr, i, "[", "]") > i)
                {
                    int end = FindClose(expr, i, "[", "]");
                    string inner = expr.Substring(i + 1, end - i - 1);
                    // A name becomes a typed read through GetTypedValue. For example,
                    // [Orders.Price] of type decimal becomes
                    // ((global::System.Decimal)Report.GetTypedValue("Orders.Price")). Any other
                    // bracket group becomes parentheses with its contents translated again.
                    if (IsReference(inner))
                    {
                        Type type = GetValueType(inner.Trim());
                        // Nested type names use '+' in FullName but '.' in C# source.
                        string typeName = type == typeof(object) ? "object" : "global::" + type.FullName.Replace('+', '.');
                        sb.Append("((" + typeName + ")Report.GetTypedValue(\"" + inner.Trim().Replace("\"", "\\\"") + "\"))");
                    }
                    else
                        sb.Append("(" + Translate(inner) + ")");
                    i = end;
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the value of <see cref="GetValue"/> converted to its declared type; null gives the type's default.
        /// </summary>
        public object GetTypedValue(string name)
        {
            Type type = GetValueType(name);
            object value = GetValue(name);
            // Without a known type, or when the value already has it, the value is returned
            // unchanged.
            if (type == null || type == typeof(object) || (value != null && type.IsInstanceOfType(value)))
                return value;
            if (value == null || (value is string && (string)value == "" && type != typeof(string)))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            // May throw for values that do not convert, such as "abc" to int.
            return Convert.ChangeType(value, type);
        }

        private List<string> CollectExpressions()
        {
            List<string> result = new List<string>();
            foreach (Base obj in AllObjects)
            {
                // an AdvMatrix evaluates its template cells itself
                if (obj is TextObjectBase && !(obj is Table.TableCell && ((Table.TableCell)obj).Table is AdvMatrix.AdvMatrixObject))
                {
                    TextObjectBase text = (TextObjectBase)obj;
                    if (text.AllowExpressions && !String.IsNullOrEmpty(text.Brackets))
                    {
                        foreach (string e in GetTextExpressions(text.Text, text.Brackets))
                            result.Add("[" + e + "]");
                    }
                }
                if (obj is DataBand)
                    result.Add(((DataBand)obj).Filter);
                if (obj is GroupHeaderBand)
                    result.Add(((GroupHeaderBand)obj).Condition);
            }
            foreach (Total t in Dictionary.Totals)
            {
                result.Add(t.Expression);
                result.Add(t.EvaluateCondition);
            }
            foreach (Base obj in Dictionary.Parameters)
                result.Add(((Parameter)obj).Expression);
            return result;
        }

        private void Compile()
        {
            // Clearing the cache and host forces a full recompile against the current objects and
            // script text.
            expressions.Clear();
            scriptHost = null;
            Compile(CollectExpressions());
        }

        private void Compile(List<string> list)
        {
            StringBuilder code = new StringBuilder();
            Dictionary<string, string> names = new Dictionary<string, string>();
            foreach (string e in list)
            {
                if (String.IsNullOrEmpty(e) || e.Trim().Length == 0)
                    continue;
                string expr = e.Trim();
                // Duplicates are dropped, both already-compiled expressions and repeats within
                // this list.
                if (expressions.ContainsKey(expr) || names.ContainsValue(expr))
                    continue;
                // Plain bracketed names are skipped because Calc reads them without the script.
                if (expr.StartsWith("[") && FindClose(expr, 0, "[", "]") == expr.Length - 1 && IsReference(expr.Substring(1, expr.Length - 2)))
                    continue;
                // Numbering continues after the existing methods, so names stay unique when the
                // script is recompiled with earlier expressions.
                string name = "CalcExpression" + (expressions.Count + names.Count).ToString();
                names[name] = expr;
                code.AppendLine("    public object " + name + "() { return " + Translate(expr) + "; }");
            }
            // With nothing new and a live host, the existing script is kept; with no host, a
            // script is always built so Calc and InvokeEvent have an instance.
            if (names.Count == 0 && scriptHost != null)
                return;
            foreach (Base obj in AllObjects)
            {
                // Objects whose names are valid identifiers become fields of their exact type, so
                // script code can use them by name.
                if (CodeGenerator.IsValidLanguageIndependentIdentifier(obj.Name) && !(obj is Column) && !(obj is Parameter))
                    code.AppendLine("    public global::" + obj.GetType().FullName + " " + obj.Name + ";");
            }
            code.AppendLine("    public global::FastReport.Report Report;");
            foreach (KeyValuePair<string, MethodInfo> pair in expressions)
                code.AppendLine("    public object " + pair.Value.Name + "() { return " + Translate(pair.Key) + "; }");
            string script = InsertIntoScriptClass(String.IsNullOrEmpty(ScriptText) ? DefaultScript : ScriptText, code.ToString());

            CompilerParameters cp = new CompilerParameters();
            cp.GenerateInMemory = true;
            foreach (string asm in ReferencedAssemblies)
                cp.ReferencedAssemblies.Add(asm);
            cp.ReferencedAssemblies.Add(typeof(Report).Assembly.Location);
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                CompilerResults results = provider.CompileAssemblyFromSource(cp, script);
                foreach (CompilerError error in results.Errors)
                {
                    // The first error stops preparation; warnings are ignored.
                    if (!error.IsWarning)
                        throw new CompilerException(error.Line + ": " + error.ErrorText);
                }
                // The script must declare class ReportScript in the FastReport namespace.
                Type type = results.CompiledAssembly.GetType("FastReport.ReportScript");
                object instance = Activator.CreateInstance(type);
                foreach (Base obj in AllObjects)
                {
                    FieldInfo field = type.GetField(obj.Name);
                    // A field is filled only when the object fits its type.
                    if (field != null && field.FieldType.IsInstanceOfType(obj))
                        field.SetValue(instance, obj);
                }
                type.GetField("Report").SetValue(instance, this);
                Dictionary<string, MethodInfo> all = new Dictionary<string, MethodInfo>();
                foreach (KeyValuePair<string, MethodInfo> pair in expressions)
                    all[pair.Key] = type.GetMethod(pair.Value.Name);
                foreach (KeyValuePair<string, string> pair in names)
                    all[pair.Value] = type.GetMethod(pair.Key);
                expressions = all;
                scriptHost = new ScriptHost(this, instance);
            }
        }

        private static string InsertIntoScriptClass(string script, string code)
        {
            // Generated members go before the closing brace of the first "class ReportScript". The
            // added using lets expressions call StdFunctions members unqualified.
            int pos = script.IndexOf("class ReportScript");
            int open = script.IndexOf('{', pos);
            int close = FindClose(script, open, "{", "}");
            return "using static FastReport.StdFunctions;\r\n" + script.Substring(0, close) + code + script.Substring(close);
        }

        /// <summary>
        /// Calls a method of the report script with the given arguments; nothing when the name is empty.
        /// </summary>
        public object InvokeEvent(string name, object[] args)
        {
            // Returns null when no method is named or before a script has been compiled.
            if (String.IsNullOrEmpty(name) || scriptHost == null)
                return null;
            ScriptMethodInvoker invoker = new ScriptMethodInvoker(scriptHost);
            invoker.SetMethodName(name);
            return invoker.InvokeMethod(args);
        }

        private bool UsesTotalPages()
        {
            foreach (Base obj in AllObjects)
            {
                // A plain substring search of text objects' raw text: any mention of these words,
                // even outside brackets, triggers the second pass. Other expressions are not
                // searched.
                if (obj is TextObjectBase && ((TextObjectBase)obj).Text.Contains("TotalPages") ||
                    obj is TextObjectBase && ((TextObjectBase)obj).Text.Contains("PageNofM") ||
                    obj is TextObjectBase && ((TextObjectBase)obj).Text.Contains("IsLastPage"))
                    return true;
            }
            return false;
        }

        #endregion

        #region Pages and bands

        private void RunPages()
        {
            // Each pass starts with empty totals and row number 0, so the second pass repeats the
            // first.
            totalValues.Clear();
            absRowNo = 0;
            foreach (PageBase page in Pages)
            {
                ReportPage rp = page as ReportPage;
                // Subreport pages print only inside the band that holds their SubreportObject.
                if (rp == null || !rp.Visible || IsSubreportPage(rp))
                    continue;
                RunPage(rp);
            }
        }

        private bool IsSubreportPage(ReportPage page)
        {
            foreach (Base obj in AllObjects)
            {
                if (obj is SubreportObject && ((SubreportObject)obj).ReportPage == page)
                    return true;
            }
            return false;
        }

        private void RunPage(ReportPage page)
        {
            template = page;
            // The report title prints once, on the first page of each report page.
            titlePending = true;
            StartPage();
            RunBands(page.Bands);
            ShowBand(page.ReportSummary);
            EndPage();
        }

        private float FreeSpace
        {
            get
            {
                float footer = template.PageFooter != null && template.PageFooter.Visible ? template.PageFooter.Height : 0;
                if (template.ColumnFooter != null && template.ColumnFooter.Visible)
                    footer += template.ColumnFooter.Height;
                // For example, Height 1000, page footer 50, column footer 30 and curY 900 leave
                // 20.
                return template.Height - footer - curY;
            }
        }

        private void StartPage()
        {
            curPage = new ReportPage();
            curPage.Assign(template);
            curPage.Name = template.Name;
            curPage.OriginalComponent = template;
            // The page is added before its headers, so "Page" already counts it while they print.
            PreparedPages.AddPage(curPage);
            curY = 0;
            // With TitleBeforeHeader the title prints above the page header; otherwise it prints
            // below the column header.
            if (titlePending && template.TitleBeforeHeader)
            {
                titlePending = false;
                OutputBand(template.ReportTitle);
            }
            // Headers use OutputBand, which never starts a new page.
            OutputBand(template.PageHeader);
            OutputBand(template.ColumnHeader);
            if (titlePending)
            {
                titlePending = false;
                OutputBand(template.ReportTitle);
            }
        }

        private void EndPage()
        {
            if (template.ColumnFooter != null && template.ColumnFooter.Visible)
            {
                // Footers are pinned to the page bottom whatever curY is, with the column footer
                // just above the page footer.
                curY = template.Height - (template.PageFooter != null && template.PageFooter.Visible ? template.PageFooter.Height : 0) - template.ColumnFooter.Height;
                OutputBand(template.ColumnFooter);
            }
            if (template.PageFooter != null && template.PageFooter.Visible)
            {
                curY = template.Height - template.PageFooter.Height;
                OutputBand(template.PageFooter);
            }
            if (template.Overlay != null && template.Overlay.Visible)
            {
                // The overlay prints last, from the top, over the page.
                curY = 0;
                OutputBand(template.Overlay);
            }
        }

        private void NewPage()
        {
            EndPage();
            StartPage();
        }

        private void RunBands(BandCollection bands)
        {
            foreach (BandBase band in bands)
            {
                if (band is DataBand)
                    RunDataBand((DataBand)band);
                else if (band is GroupHeaderBand)
                    RunGroup((GroupHeaderBand)band);
            }
        }

        private void RunDataBand(DataBand band)
        {
            if (!band.Visible)
                return;
            List<DataRow> rows = GetRows(band);
            // With no data source, the band prints RowCount times with no current row.
            int count = band.DataSource == null ? band.RowCount : rows.Count;
            // Header and footer print only when there are rows or PrintIfDatasourceEmpty is set.
            if (count == 0 && !band.PrintIfDatasourceEmpty)
                return;
            ShowBand(band.Header);
            // Row# restarts at 1 for nested bands and resumes for the outer band afterwards.
            int saveRowNo = rowNo;
            rowNo = 0;
            for (int i = 0; i < count; i++)
            {
                if (band.DataSource != null)
                    currentRows[band.DataSource] = rows[i];
                ShowDataRow(band);
            }
            ShowBand(band.Footer);
            rowNo = saveRowNo;
        }

        private void ShowDataRow(DataBand band)
        {
            rowNo++;
            absRowNo++;
            // Totals take the row before the band prints, so a total shown in this band already
            // includes it.
            AddTotals(band);
            ShowBand(band);
            // Detail bands run after the master row while it is still current, which lets GetRows
            // match them through relations.
            RunBands(band.Bands);
        }

        private void RunGroup(GroupHeaderBand group)
        {
            List<GroupHeaderBand> levels = new List<GroupHeaderBand>();
            for (GroupHeaderBand g = group; g != null; g = g.NestedGroup)
                levels.Add(g);
            // Rows come from the data band of the innermost nested group.
            DataBand data = levels[levels.Count - 1].Data;
            if (data == null || !group.Visible)
                return;
            List<DataRow> rows = GetRows(data);
            List<object[]> keys = new List<object[]>();
            foreach (DataRow row in rows)
            {
                currentRows[data.DataSource] = row;
                object[] key = new object[levels.Count];
                for (int l = 0; l < levels.Count; l++)
                    key[l] = Calc(levels[l].Condition);
                keys.Add(key);
            }
            // stable sort of the rows by the group conditions
            int[] order = new int[rows.Count];
            for (int i = 0; i < order.Length; i++)
                order[i] = i;
            Array.Sort(order, (a, b) =>
            {
                for (int l = 0; l < levels.Count; l++)
                {
                    // Levels with no sort keep data order. Equal keys that are not next to each
                    // other then form separate groups.
                    if (levels[l].SortOrder == SortOrder.None)
                        continue;
                    // Keys at one level must be mutually comparable.
                    int c = Comparer<object>.Default.Compare(keys[a][l], keys[b][l]);
                    if (c != 0)
                        return levels[l].SortOrder == SortOrder.Descending ? -c : c;
                }
                // The index tiebreak keeps rows with equal keys in data order.
                return a.CompareTo(b);
            });
            if (rows.Count == 0)
                return;
            ShowBand(group.Header);
            object[] prev = null;
            int saveRowNo = rowNo;
            foreach (int i in order)
            {
                int changed = 0;
                if (prev != null)
                {
                    // changed is the first level whose key differs from the previous row's, or -1
                    // when all levels match and the row stays in the same group.
                    while (changed < levels.Count && Equals(prev[changed], keys[i][changed]))
                        changed++;
                    if (changed == levels.Count)
                        changed = -1;
                    else
                        CloseGroups(levels, changed);
                }
                currentRows[data.DataSource] = rows[i];
                if (changed >= 0)
                {
                    // Headers open from the changed level inward; the first row has changed = 0
                    // and opens them all.
                    for (int l = changed; l < levels.Count; l++)
                        ShowBand(levels[l]);
                    rowNo = 0;
                    ShowBand(data.Header);
                }
                prev = keys[i];
                ShowDataRow(data);
            }
            // Closes every level still open after the last row.
            CloseGroups(levels, 0);
            ShowBand(group.Footer);
            rowNo = saveRowNo;
        }

        private void CloseGroups(List<GroupHeaderBand> levels, int level)
        {
            // The data footer prints each time any group closes.
            ShowBand(levels[levels.Count - 1].Data.Footer);
            for (int l = levels.Count - 1; l >= level; l--)
                ShowBand(levels[l].GroupFooter);
        }

        private void ShowBand(BandBase band)
        {
            if (band == null || !band.Visible)
                return;
            // A break is taken only when the page holds more than its headers, so a page never
            // ends up with only headers.
            if (band.StartNewPage && curY > HeadersHeight())
                NewPage();
            // The band is prepared before the fit check because grown objects change its height.
            BandBase output = PrepareBand(band);
            // A band too tall for an otherwise empty page is printed anyway, which prevents an
            // endless series of new pages.
            if (output.Height > FreeSpace && curY > HeadersHeight())
                NewPage();
            AddBand(output);
            ResetTotals(band);
            RunSubreports(band, output);
            // A child band follows its parent and may move to the next page on its own.
            if (band.Child != null)
                ShowBand(band.Child);
        }

        private float HeadersHeight()
        {
            float result = 0;
            if (template.PageHeader != null && template.PageHeader.Visible)
                result += template.PageHeader.Height;
            if (template.ColumnHeader != null && template.ColumnHeader.Visible)
                result += template.ColumnHeader.Height;
            return result;
        }

        private void OutputBand(BandBase band)
        {
            if (band != null && band.Visible)
            {
                BandBase output = PrepareBand(band);
                AddBand(output);
                ResetTotals(band);
                RunSubreports(band, output);
                OutputBand(band.Child);
            }
        }

        private void AddBand(BandBase output)
        {
            // Rows cut from a table go to a new page. AddBand repeats for the cut part, so a table
            // with several break rows spreads over several pages.
            BandBase rest = BreakTable(output);
            output.Left = curX;
            output.Top = curY;
            curPage.Bands.Add(output);
            curY += output.Height;
            if (rest != null)
            {
                NewPage();
                AddBand(rest);
            }
        }

        /// <summary>
        /// Cuts the rows of a printed table from the first one with a page break on (a matrix header's "Start New Page")
        /// off the band and returns them in a copy of the band, printed on the next page under the table's header rows.
        /// </summary>
        private BandBase BreakTable(BandBase output)
        {
            foreach (ReportComponentBase obj in output.Objects)
            {
                Table.TableBase table = obj as Table.TableBase;
                // Breaks start at row max(FixedRows, 1), so a break on the first row or a header
                // row never splits the table.
                for (int i = table == null ? 0 : Math.Max(table.FixedRows, 1); table != null && i < table.RowCount; i++)
                {
                    if (!table.Rows[i].PageBreak)
                        continue;
                    int keep = table.RepeatHeaders ? table.FixedRows : 0;
                    Table.TableBase part = (Table.TableBase)table.Clone();
                    // The part keeps rows 0..keep-1 as repeated headers plus rows from i on.
                    for (int r = i - 1; r >= keep; r--)
                        part.Rows.RemoveAt(r);
                    // The break is cleared on what was row i; otherwise the part would break on
                    // the same row again.
                    part.Rows[keep].PageBreak = false;
                    part.Top = 0;
                    float height = table.Height;
                    while (table.RowCount > i)
                        table.Rows.RemoveAt(i);
                    foreach (Table.TableRow row in table.Rows)
                        for (int c = 0; c < row.Count; c++)
                            row[c].RowSpan = Math.Min(row[c].RowSpan, i - row.Index);
                    // The band shrinks by the height the table lost, but never above the table's
                    // new bottom.
                    output.Height = Math.Max(output.Height - height + table.Height, table.Bottom);
                    BandBase rest = (BandBase)Activator.CreateInstance(output.GetType());
                    rest.SetReport(this);
                    rest.Assign(output);
                    rest.Name = output.Name;
                    rest.Objects.Add(part);
                    rest.Height = part.Height;
                    return rest;
                }
            }
            return null;
        }

        private void RunSubreports(BandBase band, BandBase output)
        {
            float bottom = curY;
            foreach (ReportComponentBase obj in band.Objects)
            {
                SubreportObject sub = obj as SubreportObject;
                if (sub == null || sub.ReportPage == null || !sub.Visible)
                    continue;
                float saveX = curX;
                // Each subreport starts at its own position within the printed band, so several
                // can sit side by side.
                curY = output.Top + sub.Top;
                curX += sub.Left;
                RunBands(sub.ReportPage.Bands);
                curX = saveX;
                bottom = Math.Max(bottom, curY);
            }
            // Printing continues below whichever is lower: the band or its tallest subreport.
            curY = bottom;
        }

        /// <summary>
        /// Makes the band's copy printed on the prepared page: the objects copied with their texts calculated,
        /// grown or shrunk to fit, and the band's height fitted to them.
        /// </summary>
        private BandBase PrepareBand(BandBase band)
        {
            // Events run in this order: band before-print, then each object's before- and
            // after-print, then band after-print.
            InvokeEvent(band.BeforePrintEvent, new object[] { band, EventArgs.Empty });
            BandBase output = (BandBase)Activator.CreateInstance(band.GetType());
            output.SetReport(this);
            output.Assign(band);
            output.Name = band.Name;
            float bottom = 0;
            float grow = 0;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (ReportComponentBase obj in band.Objects)
                {
                    if (!obj.Visible || obj is SubreportObject)
                        continue;
                    InvokeEvent(obj.BeforePrintEvent, new object[] { obj, EventArgs.Empty });
                    // Copies are printed, so template objects stay unchanged between rows.
                    // Matrices give their built result instead of a clone.
                    ReportComponentBase copy = obj is AdvMatrix.AdvMatrixObject ? ((AdvMatrix.AdvMatrixObject)obj).GetResult() :
                        obj is Matrix.MatrixObject ? ((Matrix.MatrixObject)obj).GetResult() : (ReportComponentBase)obj.Clone();
                    copy.Name = obj.Name;
                    if (copy is TextObjectBase)
                        ((TextObjectBase)copy).Text = CalcText((TextObjectBase)obj);
                    if (copy is Table.TableObject)
                    {
                        foreach (Base c in copy.AllObjects)
                        {
                            if (c is TextObjectBase)
                                ((TextObjectBase)c).Text = CalcText((TextObjectBase)c);
                        }
                    }
                    if (copy is PictureObject && ((PictureObject)copy).IsDataColumn)
                        LoadPicture((PictureObject)copy);
                    if (copy is Barcode.BarcodeObject)
                        CalcBarcode((Barcode.BarcodeObject)copy);
                    if (copy is CheckBoxObject)
                        CalcCheckBox((CheckBoxObject)copy);
                    if (copy is Gauge.GaugeObject && !String.IsNullOrEmpty(((Gauge.GaugeObject)copy).Expression))
                        ((Gauge.GaugeObject)copy).Value = Convert.ToDouble(Calc(((Gauge.GaugeObject)copy).Expression));
                    if (copy is MSChart.MSChartObject)
                        ((MSChart.MSChartObject)copy).GetData();
                    if (copy is TextObject && (copy.CanGrow || copy.CanShrink))
                    {
                        TextObject t = (TextObject)copy;
                        float width = t.Width - t.Padding.Horizontal;
                        // Measured on a 1x1 bitmap's Graphics. Without word wrap the width is
                        // effectively unlimited.
                        float height = g.MeasureString(t.Text, t.Font, new SizeF(t.WordWrap ? width : 100000, 100000)).Height + t.Padding.Vertical;
                        if ((height > t.Height && t.CanGrow) || (height < t.Height && t.CanShrink))
                        {
                            grow = Math.Max(grow, height - t.Height);
                            t.Height = height;
                        }
                    }
                    output.Objects.Add(copy);
                    bottom = Math.Max(bottom, copy.Bottom);
                    InvokeEvent(obj.AfterPrintEvent, new object[] { obj, EventArgs.Empty });
                }
            }
            // The band fits to its lowest object. For example, with bottom 40 and Height 30,
            // CanGrow gives 40.
            if (band.CanGrow && bottom > output.Height)
                output.Height = bottom;
            if (band.CanShrink && bottom < output.Height)
                output.Height = bottom;
            InvokeEvent(band.AfterPrintEvent, new object[] { band, EventArgs.Empty });
            return output;
        }

        /// <summary>
        /// Gives the barcode its data: the column's value, the expression's, or its text with the expressions in brackets calculated.
        /// </summary>
        private void CalcBarcode(Barcode.BarcodeObject barcode)
        {
            // The data column takes precedence, then the expression, then the text with bracketed
            // expressions.
            if (!String.IsNullOrEmpty(barcode.DataColumn))
                barcode.Text = Convert.ToString(GetValue(barcode.DataColumn));
            else if (!String.IsNullOrEmpty(barcode.Expression))
                barcode.Text = Convert.ToString(Calc(barcode.Expression));
            else if (barcode.AllowExpressions)
                barcode.Text = CalcText(new TextObject() { Text = barcode.Text, AllowExpressions = true, Brackets = barcode.Brackets });
            try
            {
                barcode.UpdateAutoSize();
            }
            catch (FormatException)
            {
                // drawn with the reason the data can't be encoded
            }
        }

        /// <summary>
        /// Checks the box by the value of its data column or expression, where it has one.
        /// </summary>
        private void CalcCheckBox(CheckBoxObject box)
        {
            object value = !String.IsNullOrEmpty(box.DataColumn) ? GetValue(box.DataColumn) :
                !String.IsNullOrEmpty(box.Expression) ? Calc(box.Expression) : null;
            // With no column, no expression or a null value, the design-time Checked state stays.
            if (value != null && value != DBNull.Value)
                box.Checked = Convert.ToBoolean(value);
        }

        private void LoadPicture(PictureObject picture)
        {
            object value = GetValue(picture.DataColumn);
            if (value is byte[])
            {
                using (MemoryStream stream = new MemoryStream((byte[])value))
                    picture.Image = new Bitmap(Image.FromStream(stream));
            }
            else if (value is Image)
                picture.Image = (Image)value;
        }

        #endregion
    }
}
