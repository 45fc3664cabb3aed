/*
 * Keeps a matrix's aggregate items in a list, where an item is identified by its aggregate name
 * together with its expression. Lookups are linear scans with ordinal, case-sensitive string
 * equality. GetOrAddAggregate and AddUnique reuse a matching item instead of adding a second one,
 * while AddAggregate appends unconditionally.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;
using MatrixSorting;
using MatrixTableCells;
using AdvMatrixHeaders;
using FastReport.AdvMatrix;
using System.Runtime.CompilerServices;

namespace AggregateMatrix
{
    class AggregateList : List<AggregateModel.AggregateItem>
    {
        private AdvMatrixObject m_matrix;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AggregateModel.AggregateItem FindAggregate(string a, string b)
        {
            foreach (AggregateModel.AggregateItem item in this)
            {
                // Both parts must match, so the same expression under two aggregate names gives
                // two separate items.
                if (item.GetAggregateName() == a && item.Expression == b)
                    return item;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AggregateModel.AggregateItem AddAggregate(string a, string b)
        {
            // Each item built here shares the matrix given to the constructor; no duplicate check
            // is made here.
            var aggr = new AggregateModel.AggregateItem(m_matrix, a, b);
            Add(aggr);
            return aggr;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AggregateModel.AggregateItem GetOrAddAggregate(string a, string b)
        {
            AggregateModel.AggregateItem aggr = FindAggregate(a, b);
            if (aggr != null)
                return aggr;
            return AddAggregate(a, b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AggregateModel.AggregateItem AddUnique(AggregateModel.AggregateItem a)
        {
            // When a match exists it is returned instead of a, so callers must carry on with the
            // returned item, not with their argument.
            AggregateModel.AggregateItem aggr = FindAggregate(a.GetAggregateName(), a.Expression);
            if (aggr != null)
                return aggr;

            Add(a);
            return a;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AggregateList(AdvMatrixObject a)
            : base()
        {
            m_matrix = a;
        }
    }
}
