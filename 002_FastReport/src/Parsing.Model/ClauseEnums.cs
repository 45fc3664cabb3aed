namespace Parsing.Model
{
    /// <summary>
    /// The enums of the SQL statement's clauses.
    /// </summary>
    internal static class ClauseEnums
    {
        /// <summary>
        /// The comparison of a join or filter condition.
        /// </summary>
        public enum ConditionKind
        {
            /// <summary>=</summary>
            Equal,
            /// <summary>&lt;&gt;</summary>
            NotEqual,
            /// <summary>&gt;</summary>
            GreaterThan,
            /// <summary>&gt;=</summary>
            GreaterThanOrEqual,
            /// <summary>&lt;</summary>
            LessThan,
            /// <summary>&lt;=</summary>
            LessThanOrEqual,
            /// <summary>like</summary>
            Like,
            /// <summary>not like</summary>
            NotLike
        }

        /// <summary>
        /// The kind of a join between two tables.
        /// </summary>
        public enum SortDirection
        {
            /// <summary>No join.</summary>
            None,
            /// <summary>A join given by a WHERE condition.</summary>
            Ascending,
            /// <summary>inner join</summary>
            Master,
            /// <summary>left outer join</summary>
            OneToOne,
            /// <summary>right outer join</summary>
            Slave,
            /// <summary>full outer join</summary>
            SlaveOneToOne
        }
    }
}
