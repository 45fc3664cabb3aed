using App.Reporting.Session;
using DataSourceConnectionRequests;
using DataSourceGroupRequests;
using DataSourceNameRequests;
using FastReport.Cloud.FastReport.Models.DataSource;

namespace CloudDataSourceServices
{
    /// <summary>
    /// The cloud data sources of the current session, through its data sources client.
    /// </summary>
    internal static class CloudDataSourceService
    {
        /// <summary>Lists data sources.</summary>
        public static DataSourceResult GetDataSources(DataSourceQuery query)
        {
            return ReportSession.GetRestClient().GetFilteredList(query);
        }

        /// <summary>Gets a data source by its id.</summary>
        public static CloudDataSourceInfo Get(string id)
        {
            return ReportSession.GetRestClient().GetPageInfo(id);
        }

        /// <summary>Creates a data source.</summary>
        public static CloudDataSourceInfo Create(CloudDataSourceInfo info)
        {
            return ReportSession.GetRestClient().SubmitDocument(info);
        }

        /// <summary>Moves a data source to another workspace.</summary>
        public static void UpdateGroup(string id, DataSourceUpdateRequest update)
        {
            ReportSession.GetRestClient().UpdateItem(id, update);
        }

        /// <summary>Renames a data source.</summary>
        public static void UpdateName(string id, DataSourceNameUpdate update)
        {
            ReportSession.GetRestClient().CreateItem(id, update);
        }

        /// <summary>Changes a data source's connection string.</summary>
        public static void UpdateConnection(string id, DataSourceConnectionUpdate update)
        {
            ReportSession.GetRestClient().UploadItem(id, update);
        }
    }
}
