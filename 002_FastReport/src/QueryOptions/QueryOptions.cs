/*
 * Collects optional listing parameters (limit, offset, sort field, descending flag and name
 * filter), each held as a nullable value where null means no value has been set. Four of them use
 * explicit Get and Set methods over private fields, while Desc is an auto-property; none carries a
 * JSON attribute.
 */
using System.Runtime.CompilerServices;
using FileListing;

namespace QueryOptions
{
    /// <summary>Query parameters</summary>
    internal sealed class QueryOptions
    {
        /// <summary>Gets or sets maximum number of items to return</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int? GetLimit()
        {
            return limit;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLimit(int? value)
        {
            limit = value;
        }
        /// <summary>
        /// Limit and offset are nullable ints, so 0 is a real value distinct from an unset null.
        /// </summary>
        private int? limit;

        /// <summary>Gets or sets offset of the first item</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int? GetOffset()
        {
            return offset;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOffset(int? value)
        {
            offset = value;
        }
        private int? offset;

        /// <summary>Gets or sets column to sort by</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileSortField? GetSortOrder()
        {
            return sortOrder;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSortOrder(FileSortField? value)
        {
            sortOrder = value;
        }
        /// <summary>
        /// A null here leaves the sort field unset rather than picking the enum's first member.
        /// </summary>
        private FileSortField? sortOrder;

        /// <summary>Gets or sets descending flag</summary>
        public bool? Desc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>Gets or sets name prefix</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFilter()
        {
            return filter;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFilter(string value)
        {
            filter = value;
        }
        /// <summary>
        /// The filter string is stored exactly as given, with no trimming or null check.
        /// </summary>
        private string filter;

        /// <summary>Gets default options</summary>
        public static QueryOptions Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Builds a new instance on every read, so Default.SetLimit(5) changes only that
                // one object and the next Default still returns null from GetLimit().
                return new QueryOptions();
            }
        }
    }
}
