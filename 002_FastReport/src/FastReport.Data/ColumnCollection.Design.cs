using System;
using System.Collections.Generic;

namespace FastReport.Data
{
    partial class ColumnCollection
    {
        /// <summary>
        /// Returns the given name, with a number added if the collection already has a column of that name.
        /// </summary>
        public string CreateUniqueName(string name)
        {
            string result = name;
            for (int i = 1; FindByName(result) != null; i++)
                result = name + i.ToString();
            return result;
        }

        /// <summary>
        /// Returns the given alias, with a number added if the collection already has a column of that alias.
        /// </summary>
        public string CreateUniqueAlias(string alias)
        {
            string result = alias;
            for (int i = 1; FindByAlias(result) != null; i++)
                result = alias + i.ToString();
            return result;
        }

        /// <summary>
        /// Sorts the columns by their aliases.
        /// </summary>
        public void Sort()
        {
            List<Column> list = new List<Column>();
            foreach (Column c in this)
                list.Add(c);
            list.Sort((a, b) => String.Compare(a.Alias, b.Alias, StringComparison.CurrentCultureIgnoreCase));
            InnerList.Clear();
            foreach (Column c in list)
                InnerList.Add(c);
        }
    }
}
