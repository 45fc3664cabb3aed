namespace FastReport.Cloud.FastReport.Models.DataSource
{
    /// <summary>Status of a cloud data source</summary>
    internal enum DataSourceStatus
    {
        /// <summary>Connected</summary>
        Connected,
        /// <summary>Failed to connect</summary>
        Error,
        /// <summary>Being updated</summary>
        Updating
    }
}
