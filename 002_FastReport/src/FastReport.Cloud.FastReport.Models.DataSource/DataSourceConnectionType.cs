namespace FastReport.Cloud.FastReport.Models.DataSource
{
    /// <summary>Kind of a cloud data source's connection</summary>
    internal enum DataSourceConnectionType
    {
        /// <summary>JSON</summary>
        JSON,
        /// <summary>MySQL</summary>
        MySQL,
        /// <summary>Microsoft SQL Server</summary>
        MSSQL,
        /// <summary>PostgreSQL</summary>
        Postgres,
        /// <summary>MongoDB</summary>
        MongoDB,
        /// <summary>CSV</summary>
        CSV,
        /// <summary>Oracle</summary>
        OracleDB,
        /// <summary>Firebird</summary>
        FirebirdDB,
        /// <summary>XML</summary>
        XML
    }
}
