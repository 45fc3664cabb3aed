namespace FastReport.Data
{
    partial class DataConnectionBase
    {
        /// <summary>
        /// Gets or sets the id of the connection's copy in FastReport Cloud.
        /// </summary>
        public string CloudId { get; set; } = "";
    }
}
