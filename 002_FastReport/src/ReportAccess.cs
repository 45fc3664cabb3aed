/*
 * Gates the designer's cloud features behind a signed-in session and runs them through modal
 * dialogs. Most entry points first call EnsureAuthenticated, which reopens the login form until
 * the user has a valid session or cancels, then refresh the token when possible. Report and
 * template browsing share one browser form, switched by EditMode and the app's open mode.
 * Publishing, template download and data-source saving use EnsureSession to build the shared
 * ReportSession state. The static authCancelled flag is reset by EnsureAuthenticated, set by the
 * login form's handlers and read by the browsing loop.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using App.Reporting.Hub;
using App.Reporting.Session;
using AppSettings;
using CloudClients;
using CloudDataSourceServices;
using CloudTemplates;
using DataSourceConnectionRequests;
using DataSourceGroupRequests;
using DataSourceNameRequests;
using ExportModels;
using FastReport;
using FastReport.Auth;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Data;
using FastReport.Forms;
using FastReport.Utils;
using Localization4;
using ReportBrowserDialogs;

namespace CloudAuth
{
  internal static class ReportAccess
  {
    /// <summary>
    /// Set when the user cancels or closes the login form; only EnsureAuthenticated clears it, at
    /// the start of each call.
    /// </summary>
    private static bool authCancelled;

    private static AuthService.AppUser User
    {
      get => AuthService.Instance.User;
    }

    /// <summary>
    /// There is no retry limit: the form is shown again for as long as the session is invalid and
    /// the user has not cancelled.
    /// </summary>
    private static void WaitForLogin()
    {
      while (!User.HasValidSession() && !authCancelled)
        ShowAuthForm();
    }

    private static void ShowAuthForm()
    {
      using (AuthForm authForm = new AuthForm())
      {
        // OK without a valid session only shows a message and leaves authCancelled false, so
        // WaitForLogin shows the form again.
        authForm.btnOk.Click += (s, e) =>
        {
          if (!User.HasValidSession())
          {
            MyRes res = new MyRes(StringTable.Get(102556));
            MessageBox.Show(res.Get(StringTable.Get(553830)), res.Get(StringTable.Get(553852)), MessageBoxButtons.OK);
          }
        };
        authForm.FormClosing += (s, e) =>
        {
          // Closing the window counts as a cancel unless the form was already accepted with OK, so
          // a normal OK close keeps the login loop going.
          if (e.CloseReason == CloseReason.UserClosing && authForm.DialogResult != DialogResult.OK)
            authCancelled = true;
        };
        authForm.btnCancel.Click += (s, e) => authCancelled = true;
        authForm.ShowDialog();
      }
    }

    private static void EnsureSession()
    {
      // Rebuilds the session when the proxy, REST client or workspace is missing, or when the
      // store is no longer the same object as the proxy's templates; the casts to object make this
      // a reference comparison.
      if (ReportSession.GetPluginProxy() == null || ReportSession.GetRestClient() == null || ReportSession.GetWorkspace() == null || (object) ReportSession.GetStore() != (object) ReportSession.GetPluginProxy().GetTemplates())
        ReportSession.Setup(new ReportServiceHub(AuthService.Instance), OpenMode.Template);
    }

    private static CloudDataSourceInfo CreateDataSourceInfo(
      DataConnectionBase source)
    {
      CloudDataSourceInfo newConnection = new CloudDataSourceInfo();
      // The class name is matched by prefix in a fixed order, the first match wins, and an
      // unmatched class throws.
      if (source.ClassName.StartsWith(StringTable.Get(455250)))
      {
        newConnection.ConnectionType = DataSourceConnectionType.MSSQL;
      }
      else
      {
        // Only the CSV check lowercases the class name before comparing; the other prefixes are
        // matched as written.
        if (source.ClassName.StartsWith(StringTable.Get(455264)))
          newConnection.ConnectionType = DataSourceConnectionType.FirebirdDB;
        else if (source.ClassName.StartsWith(StringTable.Get(455284)))
          newConnection.ConnectionType = DataSourceConnectionType.MongoDB;
        else if (source.ClassName.StartsWith(StringTable.Get(455298)))
          newConnection.ConnectionType = DataSourceConnectionType.Postgres;
        else if (source.ClassName.StartsWith(StringTable.Get(455318)))
          newConnection.ConnectionType = DataSourceConnectionType.OracleDB;
        else if (source.ClassName.StartsWith(StringTable.Get(455334)))
          newConnection.ConnectionType = DataSourceConnectionType.MySQL;
        else if (source.ClassName.StartsWith(StringTable.Get(270868)))
          newConnection.ConnectionType = DataSourceConnectionType.JSON;
        else if (source.ClassName.StartsWith(StringTable.Get(270450)))
          newConnection.ConnectionType = DataSourceConnectionType.XML;
        else if (source.ClassName.ToLower().StartsWith(StringTable.Get(455348)))
          newConnection.ConnectionType = DataSourceConnectionType.CSV;
        else
          throw new Exception(StringTable.Get(455358));
      }
      newConnection.ConnectionString = source.ConnectionString;
      newConnection.Name = source.Name;
      // The workspace must already exist; SaveCloudDataSource calls EnsureSession before reaching
      // here.
      newConnection.GroupId = ReportSession.GetWorkspace().Id;
      return newConnection;
    }

    /// <summary>
    /// Returns null on a cancelled login or a failed connect. Unlike BrowseTemplates, it tries to
    /// connect only once and does not reopen the login form.
    /// </summary>
    private static CloudFiles.CloudFile BrowseReports(Report r, EditMode cloud_report)
    {
      if (!EnsureAuthenticated())
        return null;
      if (AuthService.Instance.CanRefresh)
        AuthService.Instance.Refresh();
      using (ReportBrowserForm reportBrowseForm = new ReportBrowserForm())
      {
        reportBrowseForm.OpenMode = cloud_report;
        AppEnvironment.SetOpenMode(OpenMode.Reports);
        reportBrowseForm.Text = r.ReportInfo.Name + AppEnvironment.GetModeCaption();
        reportBrowseForm.Report = r;
        if (!reportBrowseForm.TryConnect(new ReportServiceHub(AuthService.Instance)))
          return null;
        reportBrowseForm.ShowDialog();
        return reportBrowseForm.SavedFile;
      }
    }

    private static ExportResult BrowseTemplates(
      EditMode cloud_report, Report r = null)
    {
      if (!EnsureAuthenticated())
        return null;
      if (AuthService.Instance.CanRefresh)
        AuthService.Instance.Refresh();
      using (ReportBrowserForm browserForm = new ReportBrowserForm())
      {
        browserForm.OpenMode = cloud_report;
        AppEnvironment.SetOpenMode(OpenMode.Template);
        browserForm.Report = r;
        // Each failed connect reopens the login form and retries with a fresh hub, until it
        // connects or the user cancels.
        while (!browserForm.TryConnect(new ReportServiceHub(AuthService.Instance)))
        {
          ShowAuthForm();
          if (authCancelled)
            return null;
        }
        browserForm.ShowDialog();
        return browserForm.Result;
      }
    }

    public static bool EnsureAuthenticated()
    {
      authCancelled = false;
      WaitForLogin();
      // True only when the session is valid and the user did not cancel during this call.
      return User.HasValidSession() && !authCancelled;
    }

    public static CloudFiles.CloudFile PickReportForOpen(Report r)
    {
      return BrowseReports(r, EditMode.Open);
    }

    public static CloudFiles.CloudFile PickReportForSave(
      Report r)
    {
      return BrowseReports(r, EditMode.Save);
    }

    public static bool PrepareReport(Report r)
    {
      EnsureSession();
      return CloudTemplateStore.Publish(r);
    }

    /// <summary>
    /// A cancelled or failed browse gives null, so the caller gets a null stream instead of an
    /// exception.
    /// </summary>
    public static Stream OpenTemplateStream() => BrowseTemplates(EditMode.Open)?.GetStream();

    /// <summary>
    /// The ExportResult from the browser is discarded.
    /// </summary>
    public static void SaveTemplate(Report r) => BrowseTemplates(EditMode.Save, r);

    public static ExportResult LoadTemplate()
    {
      return BrowseTemplates(EditMode.Open);
    }

    /// <summary>
    /// Asks for no login, so it relies on an existing session; name and id are passed through to
    /// the result alongside the download stream.
    /// </summary>
    public static ExportResult OpenCloudTemplate(string name, string id)
    {
      if (AuthService.Instance.CanRefresh)
        AuthService.Instance.Refresh();
      EnsureSession();
      return new ExportResult(CloudTemplateStore.DownloadFile(id).Stream, name, id, null, (string) null);
    }

    public static void LaunchReportHelp(Report r)
    {
      // Uses the configured value unless it is missing or empty, then falls back to a resource
      // string; the report name is appended after another table string.
      string str = Config.Root.FindItem(StringTable.Get(261256)).FindItem(StringTable.Get(261268)).GetProp(StringTable.Get(47240));
      ProcessHelper.StartProcess((string.IsNullOrEmpty(str) ? Res.Get(StringTable.Get(261380)) : str) + StringTable.Get(455418) + r.ReportInfo.Name);
    }

    public static DataConnectionBase PickCloudDataSource()
    {
      if (!EnsureAuthenticated())
        return null;
      if (AuthService.Instance.CanRefresh)
        AuthService.Instance.Refresh();
      using (CloudDataSourceForm cloudDataSourceForm = new CloudDataSourceForm())
      {
        // Returns null if the form's own authentication fails, and also when the dialog closes
        // with no connection selected.
        if (!cloudDataSourceForm.Authenticate())
          return null;
        cloudDataSourceForm.RefreshAccounts();
        cloudDataSourceForm.ShowDialog();
        if (cloudDataSourceForm.selectedConnection != null)
        {
          DataConnectionBase result = cloudDataSourceForm.selectedConnection;
          result.SetConnectionParameters(cloudDataSourceForm.connectionParameters);
          result.CloudId = cloudDataSourceForm.selectedDataSourceId;
          // Records the picked name and connection string, so that SaveCloudDataSource can later
          // tell which of them the user changed.
          result.CloudDataSourceCopy.Name = cloudDataSourceForm.selectedConnection.Name;
          result.CloudDataSourceCopy.ConnectionString = cloudDataSourceForm.selectedConnection.ConnectionString;
          return result;
        }
      }
      return null;
    }

    public static void SaveCloudDataSource(DataConnectionBase con)
    {
      if (!EnsureAuthenticated())
        return;
      EnsureSession();
      if (AuthService.Instance.CanRefresh)
        AuthService.Instance.Refresh();
      // Built outside the try block, so an unsupported connection class throws out of this method
      // instead of showing the generic error.
      CloudDataSourceInfo con1 = CreateDataSourceInfo(con);
      if (ReportSession.GetRestClient() == null)
        ReportSession.SetRestClient(new CloudRestClient(AuthService.Instance));
      try
      {
        // An empty CloudId means the source has never been uploaded: it is created and the new id
        // is stored on the connection. Otherwise the existing entry is updated.
        bool created = string.IsNullOrEmpty(con.CloudId);
        if (created)
        {
          con.CloudId = CloudDataSourceService.Create(con1).ConnectionId;
        }
        else
        {
          try
          {
            // Get runs before any update, so if it throws a WebException nothing is sent. The
            // group is always reset to the current workspace, while name and connection string are
            // sent only when they differ from the copy recorded at pick time.
            CloudDataSourceService.Get(con.CloudId);
            CloudDataSourceService.UpdateGroup(con.CloudId, new DataSourceUpdateRequest()
            {
              GroupId = ReportSession.GetWorkspace().Id
            });
            if (con.CloudDataSourceCopy.Name != con.Name)
              CloudDataSourceService.UpdateName(con.CloudId, new DataSourceNameUpdate()
              {
                Name = con.Name
              });
            if (con.CloudDataSourceCopy.ConnectionString != con.ConnectionString)
              CloudDataSourceService.UpdateConnection(con.CloudId, new DataSourceConnectionUpdate()
              {
                ConnectionString = con.ConnectionString
              });
          }
          catch (WebException ex)
          {
            // Bad request and not found each get their own message, and other statuses show none.
            // Every WebException returns before the success message.
            if (((HttpWebResponse) ex.Response).StatusCode == HttpStatusCode.BadRequest)
              MessageBox.Show(Res.Get(StringTable.Get(455456)), Res.Get(StringTable.Get(455544)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            if (((HttpWebResponse) ex.Response).StatusCode == HttpStatusCode.NotFound)
              MessageBox.Show(Res.Get(StringTable.Get(455628)), Res.Get(StringTable.Get(455544)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
        }
        if (created)
          MessageBox.Show(Res.Get(StringTable.Get(455704)), Res.Get(StringTable.Get(455786)), MessageBoxButtons.OK);
        else
          MessageBox.Show(Res.Get(StringTable.Get(455874)), Res.Get(StringTable.Get(455968)), MessageBoxButtons.OK);
      }
      catch (Exception)
      {
        // Any other failure, including one from Create, ends in this generic error message.
        MessageBox.Show(Res.Get(StringTable.Get(456068)), Res.Get(StringTable.Get(455544)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }
  }
}
