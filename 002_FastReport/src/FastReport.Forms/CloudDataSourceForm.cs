/*
 * Shows the FastReport Cloud data sources of one workspace and, on OK, builds a DataConnectionBase
 * for the chosen one. RefreshAccounts fills the combo box with the session's workspaces and
 * selects the current one. That selection raises OnSelect, which switches the session workspace
 * and reloads the list through UpdateDataList. Clicking a row stores its ConnectionId in
 * selectedDataSourceId and enables OK. OnOk then fetches that data source, parses its connection
 * parameters and creates a connection object of the matching type. Authenticate sets up the
 * ReportSession that the other methods read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using App.Reporting.Hub;
using App.Reporting.Session;
using AppSettings;
using CloudDataSourceServices;
using FastReport.Auth;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Data.JsonConnection;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Forms;
using FastReport.Utils;
using HttpStatusCode = System.Net.HttpStatusCode;

namespace FastReport.Forms
{
    /// <summary>
    /// Dialog to choose DataSource in FastReport.Cloud
    /// </summary>
    public partial class CloudDataSourceForm : BaseDialogForm
    {
        /// <summary>
        /// Holds the Tag of the clicked row, which is the source's ConnectionId; it is null when no
        /// row is selected and is reset to null whenever the workspace changes.
        /// </summary>
        internal string selectedDataSourceId;
        /// <summary>
        /// Set by OnOk; it stays null when the source's type cannot be resolved to a class.
        /// </summary>
        internal DataConnectionBase selectedConnection;
        /// <summary>
        /// Resource prefix for the offline-mode message and title shown by Authenticate.
        /// </summary>
        private readonly MyRes _localizationStatusOnline = new MyRes(@"DCCDialogs,Annotation,");
        private readonly MyRes _res = new MyRes(@"DCCDialogs,Annotation,Status");
        /// <summary>
        /// The three status texts are looked up once and reused for every row that UpdateDataList
        /// builds.
        /// </summary>
        private readonly string _connectedStatus;
        private readonly string _errorStatus;
        private readonly string _updatingStatus;
        private CloudDataSourceInfo _ds;
        internal List<XmlItem> connectionParameters;
        private IContainer components;
        private ColumnHeader columnName;
        private ColumnHeader ConnectionString;
        private ColumnHeader Status;
        private Label labelConnections;
        private Label labelEmpty;
        private ListView listSource;
        private ComboBox ComboBox;

        /// <summary>
        /// Instantiate DataSourceForm dialog
        /// </summary>
        public CloudDataSourceForm()
        {
            // _res is a field initializer, so it is already available here, before
            // InitializeComponent runs.
            _connectedStatus = _res.Get("Connected");
            _errorStatus     = _res.Get("Error");
            _updatingStatus  = _res.Get("Updating");
            InitializeComponent();
            ShowIcon = false;
            Localize();
        }
        
        private void UpdateDataList()
        {
            // Only one page is requested, skipping 0 and taking 50, so a workspace with 60 sources
            // lists just 50 of them.
            DataSourceQuery dataSourceFilter = new DataSourceQuery();
            dataSourceFilter.SetWorkspaceId(ReportSession.GetWorkspace().Id);
            dataSourceFilter.SetSkip(0);
            dataSourceFilter.SetTake(50);
            DataSourceResult collection = CloudDataSourceService.GetDataSources(dataSourceFilter);
            // The list is hidden here, not cleared; OnSelect empties it before calling this
            // method.
            if (collection.Count == 0 )
            {
                labelEmpty.Visible   = true;
                listSource.Visible = false;
                return;
            }
            labelEmpty.Visible   = false;
            listSource.Visible = true;
            foreach(CloudDataSourceInfo source in collection.Items)
            {
                ListViewItem viewItem = new ListViewItem();
                viewItem.Text = source.Name;
                // OnItemClick reads this Tag back as selectedDataSourceId, and OnOk passes that id
                // to CloudDataSourceService.Get.
                viewItem.Tag  = source.ConnectionId;
                // Any status other than the three handled below leaves the Status cell empty.
                string status = "";
                switch (source.Status)
                {
                    case DataSourceStatus.Connected:
                        status = _connectedStatus;
                        break;
                    case DataSourceStatus.Error:
                        status = _errorStatus;
                        break;
                    case DataSourceStatus.Updating:
                        status = _updatingStatus;
                        break;
                }

                // Sub-items fill the columns in order, so the "Connection string" column shows the
                // connection type, not the string itself.
                viewItem.SubItems.AddRange(new[] { source.ConnectionType.ToString(), status });
                listSource.Items.Add(viewItem);
            }
        }
        
        internal bool Authenticate()
        {
            try
            {
                // A WebException is treated as being offline. The dialog shows a message, closes
                // itself and returns false so the caller can stop.
                ReportSession.Setup(new ReportServiceHub(AuthService.Instance), AppEnvironment.GetOpenMode());
            }
            catch (WebException)
            {
                MessageBox.Show(_localizationStatusOnline.Get("OfflineModeContinue"), 
                    _localizationStatusOnline.Get("OfflineModeContinueTitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Close();
                return false;
            }
            return true;
        }

        private void UpdateComboBox()
        {
            // Names are added in shard order, and the second loop counts in the same order, so the
            // index it finds matches the combo item. Setting SelectedIndex raises
            // SelectedValueChanged, which runs OnSelect and loads the list. If the current
            // workspace is not found, nothing is selected and the list is not loaded.
            foreach (Workspaces.Workspace item in ReportSession.GetShards())
            {
                ComboBox.Items.Add(item.Name);
            }

            int index = 0;
            foreach (Workspaces.Workspace item in ReportSession.GetShards())
            {
                if (item == ReportSession.GetWorkspace())
                {
                    ComboBox.SelectedIndex = index;
                    break;
                }
                index++;
            }
        }
        
        internal void RefreshAccounts()
        {
            UpdateComboBox();
        }

        private void OnItemClick(object sender, MouseEventArgs e)
        {
            // With no selected row, the id becomes null and OK is disabled, so OnOk cannot run
            // without an id.
            ListView.SelectedListViewItemCollection items = (sender as ListView).SelectedItems;
            selectedDataSourceId = items.Count > 0 ? items[0].Tag.ToString() : null;
            btnOk.Enabled        = items.Count > 0;
        }

        private void OnOk(object sender, MouseEventArgs e)
        {
            // Runs when OK is clicked, through the designer's lambda, which passes a made-up
            // left-click MouseEventArgs. It fetches the full record because the list rows only
            // hold the id.
            _ds = CloudDataSourceService.Get(selectedDataSourceId);
            // Parsed before the type switch, so connectionParameters is filled even when no
            // connection can be created.
            connectionParameters = GetXmlElements();
            // MSSQL, CSV, XML and JSON are created directly. The other types are created by
            // assembly-qualified name through GetConnection, which returns null if no loaded
            // assembly provides that type.
            switch(_ds.ConnectionType)
            {
                case DataSourceConnectionType.MSSQL:
                    selectedConnection = new MsSqlDataConnection();
                    break;
                case DataSourceConnectionType.CSV:
                    selectedConnection = new CsvDataConnection();
                    break;
                case DataSourceConnectionType.XML:
                    selectedConnection = new XmlDataConnection();
                    break;
                case DataSourceConnectionType.JSON:
                    selectedConnection = new JsonDataSourceConnection();
                    break;
                case DataSourceConnectionType.FirebirdDB:
                    selectedConnection = GetConnection("FastReport.Data.FirebirdDataConnection, FastReport.Compat, Culture=neutral, PublicKeyToken=5e548a54b90b5661");
                    break;
                case DataSourceConnectionType.MongoDB:
                    selectedConnection = GetConnection("FastReport.Data.MongoDb.MongoDbDataConnection, FastReport.Compat.MongoDb, Culture=neutral, PublicKeyToken=5e548a54b90b5661");
                    break;
                case DataSourceConnectionType.MySQL:
                    selectedConnection = GetConnection("FastReport.Data.MySqlDataConnection, FastReport.Compat.MySql, Culture=neutral, PublicKeyToken=5e548a54b90b5661");
                    break;
                case DataSourceConnectionType.OracleDB:
                    selectedConnection = GetConnection("FastReport.Data.OracleDataConnection, FastReport.Compat.Oracle, Culture=neutral, PublicKeyToken=5e548a54b90b5661");
                    break;
                case DataSourceConnectionType.Postgres:
                    selectedConnection = GetConnection("FastReport.Data.PostgresDataConnection, FastReport.Compat.Postgres, Culture=neutral, PublicKeyToken=5e548a54b90b5661");
                    break;
            }

            // On null, only the error box is shown; the connection string, name and CloudId are
            // not set.
            if (selectedConnection == null)
            {
                MessageBox.Show(_res.Get("CannotEstablishConnection"), _res.Get("Error"));
                return;
            }

            // CloudId ties the created connection back to the cloud data source it came from.
            selectedConnection.ConnectionString = _ds.ConnectionString;
            selectedConnection.Name             = _ds.Name;
            selectedConnection.CloudId          = selectedDataSourceId;
        }
        

        private List<XmlItem> GetXmlElements()
        {
            // The stored Connection text is a fragment that may have several sibling elements.
            // Wrapping it in one Root element makes it a single document. For example, "<A/><B/>"
            // becomes "<Root><A/><B/></Root>", and the method returns two items, A and B.
            MemoryStream  ms       = new MemoryStream(Encoding.UTF8.GetBytes("<Root>" + _ds.Connection + "</Root>"));
            XmlDocument   document = new XmlDocument();
            document.Load(ms);
            var tables = document.Root.Items;
            return tables;
        }

        private static DataConnectionBase GetConnection(string type)
        {
            // The full assembly-qualified name is tried first. If that fails, every assembly
            // already loaded in the AppDomain is searched with the same string.
            Type t = Type.GetType(type);
            if (t != null)
            {
                return (DataConnectionBase)Activator.CreateInstance(t);
            }

            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = assembly.GetType(type);
                if (t != null)
                {
                    return (DataConnectionBase)Activator.CreateInstance(t);
                }
            }

            return null;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            
            // Runs after InitializeComponent, so these resource texts replace the English texts
            // set in the designer.
            base.Localize();
            labelEmpty.Text = _res.Get("RiturnNoDataSource");
            labelConnections.Text = _res.Get("AvaliableConnection");
            Text = _res.Get("SelectDataConnection"); 
            columnName.Text = _res.Get("ConnectionName");
            ConnectionString.Text = _res.Get("ConnectionString");
            Status.Text = _res.Get("Status");
        }
        
        private void OnSelect(object sender, EventArgs e)
        {
            // The current workspace is kept so it can be restored if the new one refuses access.
            Workspaces.Workspace workspace = ReportSession.GetWorkspace();
            foreach (Workspaces.Workspace item in ReportSession.GetShards())
            {
                // Workspaces are matched by display name, and the first one with that name wins.
                if (item.Name == ComboBox.Text)
                {
                    ReportSession.SetWorkspace(item);
                    break;
                }
            }

            // The list and selection are cleared before reloading, so an id from the previous
            // workspace cannot be confirmed with OK.
            listSource.Items.Clear();
            selectedDataSourceId = null;
            btnOk.Enabled        = false;
            try
            {
                UpdateDataList();
            }
            catch (WebException ex)
            {
                //Если тариф истёк, то выводим ошибку, откатываем текущий воркспейс обратно и его же устанавливаем в комбобоксе.
                HttpWebResponse httpResponse = ex.Response as HttpWebResponse;
                // Only HTTP 402 gets this rollback and reload. Any other WebException is caught
                // and dropped, which leaves the list empty.
                if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    MessageBox.Show(Res.Get("FastReport,CloudDialog,Status,TarrifExpired"), Res.Get("FastReport,CloudDialog,Status,NoAccess"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    ReportSession.SetWorkspace(workspace);
                    ComboBox.Text = workspace.Name;
                    UpdateDataList();
                }
            }
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
