using System;

namespace FastReport.Data
{
    /// <summary>
    /// The columns of a data source or column.
    /// </summary>
    public partial class ColumnCollection : FRCollectionBase
    {
        /// <summary>
        /// Gets a column by index.
        /// </summary>
        public new Column this[int index]
        {
            get { return (Column)List[index]; }
        }

        /// <summary>
        /// Returns the column with the given name, or null.
        /// </summary>
        public Column FindByName(string name)
        {
            foreach (Column c in this)
            {
                if (String.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Returns the column with the given alias, or null.
        /// </summary>
        public Column FindByAlias(string alias)
        {
            foreach (Column c in this)
            {
                if (String.Equals(c.Alias, alias, StringComparison.OrdinalIgnoreCase))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Initializes the columns of the owner.
        /// </summary>
        public ColumnCollection(Base owner) : base(owner)
        {
        }
    }
}
