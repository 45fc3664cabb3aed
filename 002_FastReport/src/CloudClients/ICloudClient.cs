using DataSourceConnectionRequests;
using DataSourceGroupRequests;
using DataSourceNameRequests;
using FastReport.Cloud.FastReport.Models.DataSource;

namespace CloudClients
{
    /// <summary>Client of the cloud data sources.</summary>
    internal interface ICloudClient
    {
        /// <summary>Creates a data source.</summary>
        CloudDataSourceInfo SubmitDocument(CloudDataSourceInfo info);

        /// <summary>Lists data sources.</summary>
        DataSourceResult GetFilteredList(DataSourceQuery query);

        /// <summary>Gets a data source.</summary>
        CloudDataSourceInfo GetPageInfo(string id);

        /// <summary>Moves a data source to another workspace.</summary>
        void UpdateItem(string id, DataSourceUpdateRequest update);

        /// <summary>Renames a data source.</summary>
        void CreateItem(string id, DataSourceNameUpdate update);

        /// <summary>Changes a data source's connection string.</summary>
        void UploadItem(string id, DataSourceConnectionUpdate update);
    }
}
