// Stands in for FastReportGuard.cs's CloudAuth.ReportAccess, which is left out of the build until its cloud pieces build.
using System;
using CloudDataSourceServices;
using DataSourceConnectionRequests;
using DataSourceNameRequests;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Data;
using FastReport.Utils;

namespace CloudAuth
{
    /// <summary>
    /// Saves the dictionary's connections to FastReport Cloud through the signed-in session
    /// (FastReportGuard.cs holds the fuller ReportAccess with the sign-in; it is not in the build yet).
    /// </summary>
    internal static class ReportAccess
    {
        /// <summary>
        /// Creates the connection's copy in the cloud, or updates its name and connection string.
        /// </summary>
        public static void SaveCloudDataSource(DataConnectionBase con)
        {
            try
            {
                if (string.IsNullOrEmpty(con.CloudId))
                {
                    CloudDataSourceInfo info = new CloudDataSourceInfo();
                    info.Name = con.Name;
                    info.ConnectionString = con.ConnectionString;
                    con.CloudId = CloudDataSourceService.Create(info).ConnectionId;
                }
                else
                {
                    CloudDataSourceService.UpdateName(con.CloudId, new DataSourceNameUpdate() { Name = con.Name });
                    CloudDataSourceService.UpdateConnection(con.CloudId, new DataSourceConnectionUpdate() { ConnectionString = con.ConnectionString });
                }
            }
            catch (Exception ex)
            {
                FRMessageBox.Error(ex.Message);
            }
        }

        /// <summary>
        /// Publishes a report opened from the cloud back to it; the cloud template store isn't in this build
        /// (FastReportGuard.cs is left out), so the user is told the report can't be saved there.
        /// </summary>
        public static bool PrepareReport(FastReport.Report r)
        {
            FRMessageBox.Error(Res.Get("Messages,SaveError"));
            return false;
        }
    }
}
