/*
 * Holds one aggregate over one expression, plus a grid of accumulator objects, one per matrix
 * cell. The constructor looks up the accumulator type registered under the aggregate name and
 * falls back to UserAggregate when the name is unknown. Values are pushed in by cell coordinates
 * through AddValue, which creates accumulators lazily. Results are read back through GetValue,
 * which also passes user-aggregate results through a report event. MergeCells folds one cell's
 * accumulator into another's, and ClearValues drops the whole grid. Serialize and ToString render
 * the name and expression as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using Localization4;
using FastReport.AdvMatrix;

namespace AggregateModel
{
    class AggregateItem
    {
        private AdvMatrixObject m_matrix;
        /// <summary>
        /// Created once in the constructor and never replaced; ClearValues empties it but keeps the
        /// same accumulator type.
        /// </summary>
        private AggregateStore m_values;

        #region Public Properties

        private string aggregateName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAggregateName()
        {
            return aggregateName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAggregateName(string a)
        {
            aggregateName = a;
        }

        private string expression;

        public string Expression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return expression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { expression = value; }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Quote(string a)
        {
            // Two replacements run in order on the text, and only then is it enclosed between two
            // copies of the same delimiter string. The delimiter is the target of the second
            // replacement, so a delimiter inside the text is rewritten rather than left to end the
            // quoted part early.
            return StringTable.GetString(6402) + a.Replace(StringTable.GetString(45036), StringTable.GetString(20060)).Replace(StringTable.GetString(6402), StringTable.GetString(20052)) + StringTable.GetString(6402);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Serialize()
        {
            // Each part goes through Quote, so an aggregate name or expression that holds the
            // separator strings still yields distinct, delimited parts.
            return m_matrix.Name + StringTable.GetString(449322) + Quote(GetAggregateName()) + StringTable.GetString(2976) + Quote(Expression) + StringTable.GetString(6420);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return GetAggregateName() + StringTable.GetString(6414) + Expression + StringTable.GetString(6420);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddValue(int a, int b, object c)
        {
            m_values.AddValue(a, b, c);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetValue(int a, int b)
        {
            object c = m_values.ReadValue(a, b);
            // Only a non-null result from a UserAggregate accumulator goes to the report event
            // named after the aggregate, with that result as the single argument. The event's
            // return value replaces the result; built-in aggregates and empty cells are returned
            // untouched.
            if (c != null && m_values.GetAggregateType() == typeof(UserAggregate))
                // UserAggregate
                c = m_matrix.Report.InvokeEvent(GetAggregateName(), new object[] { c });
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MergeCells(int a, int b, int c, int d)
        {
            // Folds the accumulator at (a, b) into the one at (c, d). The target is created if
            // missing, but the source is only looked up, never created.
            m_values.MergeValues(a, b, c, d);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearValues()
        {
            m_values.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AggregateItem(AdvMatrixObject a, string b, string c)
        {
            m_matrix = a;
            SetAggregateName(b);
            Expression = c;
            // Lookup uses the registry's dictionary with its default ordinal, case-sensitive
            // comparer, so a name differing only in case falls back to UserAggregate.
            Type stat = FastReport.AdvMatrix.Aggregates.Find(b);
            if (stat == null)
                stat = typeof(UserAggregate);

            m_values = new AggregateStore(stat);
        }

        #region Auxilliary data functions

        /// <summary>
        /// Holds a jagged grid: the outer list is indexed by the second coordinate and each inner
        /// list by the first, with null slots for cells that have no accumulator yet.
        /// </summary>
        private class AggregateStore
        {
            private Type statType;
            private List<List<AggregateBase>> statValue;

            #region Public Properties

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            internal Type GetAggregateType()
            {
                return statType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            private void SetAggregateType(Type a)
            {
                statType = a;
            }

            #endregion

            [MethodImpl(MethodImplOptions.NoInlining)]
            private AggregateBase GetAggregate(int a, int b, bool c)
            {
                // With c true, the grid grows on demand. For example, with 2 rows and b = 4, 4 - 2
                // + 1 = 3 empty rows are added so index 4 exists. With c false, a missing cell
                // simply yields null.
                if (b >= statValue.Count)
                {
                    if (!c)
                        return null;
                    int rowsToAdd = b - statValue.Count + 1;
                    for (int i = 0; i < rowsToAdd; i++)
                        statValue.Add(new List<AggregateBase>());
                }

                List<AggregateBase> list = statValue[b];
                if (a >= list.Count)
                {
                    if (!c)
                        return null;
                    // Padding uses nulls, so cells skipped over stay without an accumulator until
                    // they are touched.
                    int cellsToAdd = a - list.Count + 1;
                    for (int i = 0; i < cellsToAdd; i++)
                        list.Add(null);
                }

                AggregateBase stat = list[a];
                if (stat == null)
                {
                    if (!c)
                        return null;
                    // The accumulator is created through its parameterless constructor, so every
                    // registered type needs one.
                    stat = Activator.CreateInstance(GetAggregateType()) as AggregateBase;
                    list[a] = stat;
                }

                return stat;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Clear()
            {
                statValue.Clear();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void AddValue(int a, int b, object c)
            {
                // Null and DBNull inputs are dropped before any lookup, so a cell that only ever
                // got empty values has no accumulator and reads back as null.
                if (c == null || c == DBNull.Value)
                    return;
                AggregateBase stat = GetAggregate(a, b, true);
                stat.AddValue(c);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public object ReadValue(int a, int b)
            {
                // Reading passes false, so queries never enlarge the grid.
                AggregateBase stat = GetAggregate(a, b, false);
                if (stat == null)
                    return null;
                return stat.GetValue();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void MergeValues(int a, int b, int c, int d)
            {
                AggregateBase src = GetAggregate(a, b, false);
                AggregateBase dest = GetAggregate(c, d, true);
                dest.Merge(src);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public AggregateStore(Type a)
            {
                SetAggregateType(a);
                statValue = new List<List<AggregateBase>>();
            }
        }

        #endregion
    }
}
