using System;
using System.Collections.Generic;
using System.Text;
using FastReport.Utils;
using System.Data;
using System.Runtime.CompilerServices;
using Localization4;
using MatrixSorting;
using AdvMatrixHeaders;

namespace FastReport.AdvMatrix
{
    /// <summary>
    /// Contains a list of available aggregate functions.
    /// </summary>
    public static class Aggregates
    {
        /// <summary>
        /// dictAggr gives lookup by name, and listAggr keeps the registration order that dictionary
        /// enumeration does not guarantee. Both must change together.
        /// </summary>
        private static Dictionary<string, Type> dictAggr;
        private static List<string> listAggr;

        #region Public Methods

        /// <summary>
        /// Registers the new aggregate function.
        /// </summary>
        /// <param name="name">Name of aggregate.</param>
        /// <param name="aggregateType">Type of aggregate.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Register(string name, Type aggregateType)
        {
            // IsSubclassOf is false for AggregateBase itself, so only derived types can be
            // registered.
            if (!aggregateType.IsSubclassOf(typeof(AggregateBase)))
                throw new Exception(StringTable.GetString(449380));

            // A repeated name is ignored without error, so the first registration wins and
            // listAggr never holds a name twice.
            if (!dictAggr.ContainsKey(name))
            {
                dictAggr[name] = aggregateType;
                listAggr.Add(name);
            }
        }

        /// <summary>
        /// Finds the aggregate by its name.
        /// </summary>
        /// <param name="name">Name of aggregate to find.</param>
        /// <returns>Aggregate type if found, <b>null</b> otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Type Find(string name)
        {
            Type type;

            // A null name throws ArgumentNullException from the dictionary.
            if (dictAggr.TryGetValue(name, out type))
                return type;

            return null;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// List of the registered aggregate names.
        /// </summary>
        public static string[] Names
        {
            // Returns a new array each call, so callers cannot change the registered list through
            // it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return listAggr.ToArray(); }
        }

        #endregion

        static Aggregates()
        {
            // Both collections must exist before the Register calls below, which write to them.
            dictAggr = new Dictionary<string, Type>();
            listAggr = new List<string>();

            // The order of these calls sets the order of Names.
            Register(StringTable.GetString(50838), typeof(SumAggregate));
            Register(StringTable.GetString(50868), typeof(AvgAggregate));
            Register(StringTable.GetString(50848), typeof(MinAggregate));
            Register(StringTable.GetString(50858), typeof(MaxAggregate));
            Register(StringTable.GetString(33336), typeof(CountAggregate));
            Register(StringTable.GetString(80950), typeof(CountDistinctAggregate));
            Register(StringTable.GetString(449504), typeof(StDevAggregate));
            Register(StringTable.GetString(449518), typeof(StDevPAggregate));
            Register(StringTable.GetString(449534), typeof(VarAggregate));
            Register(StringTable.GetString(449544), typeof(VarPAggregate));
            Register(StringTable.GetString(125582), typeof(FirstAggregate));
            Register(StringTable.GetString(125622), typeof(LastAggregate));
            Register(StringTable.GetString(449556), typeof(ValuesListAggregate));
        }
    }

    /// <summary>
    /// The base class for all aggregate functions.
    /// </summary>
    public abstract class AggregateBase
    {
        #region Public Methods

        /// <summary>
        /// Adds the new aggregate value.
        /// </summary>
        /// <param name="value">A value to add.</param>
        public abstract void AddValue(object value);

        /// <summary>
        /// Gets the aggregate result.
        /// </summary>
        /// <returns>Aggregate result.</returns>
        public abstract object GetValue();

        /// <summary>
        /// Merges the values of this aggregate with another one.
        /// </summary>
        /// <param name="aggr">Another aggregate.</param>
        /// <remarks>
        /// Values of the <b>aggr</b> are added to the values of this aggregate. Since an aggregate can keep some additional data, the method is used to collect this
        /// data together in single aggregate to achieve a proper aggregate results.
        /// </remarks>
        public abstract void Merge(AggregateBase aggr);
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AggregateBase()
        {
        }
    }
}
