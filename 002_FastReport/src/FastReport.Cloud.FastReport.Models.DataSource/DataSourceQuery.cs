namespace FastReport.Cloud.FastReport.Models.DataSource
{
    /// <summary>Filter of a data source list</summary>
    internal sealed class DataSourceQuery
    {
        private string workspaceId;
        private string searchPattern;
        private int? skip;
        private int? take;

        /// <summary>Sets the workspace to list</summary>
        public void SetWorkspaceId(string value)
        {
            workspaceId = value;
        }

        /// <summary>Gets the name part to search for</summary>
        public string GetSearchPattern()
        {
            return searchPattern;
        }

        /// <summary>Gets the number of items to skip</summary>
        public int? GetSkip()
        {
            return skip;
        }

        /// <summary>Sets the number of items to skip</summary>
        public void SetSkip(int? value)
        {
            skip = value;
        }

        /// <summary>Gets the maximum number of items</summary>
        public int? GetTake()
        {
            return take;
        }

        /// <summary>Sets the maximum number of items</summary>
        public void SetTake(int? value)
        {
            take = value;
        }
    }
}
