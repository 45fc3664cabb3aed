using System;
using System.Windows.Forms;
using FastReport;
using FastReport.Data;
using FastReport.Forms;
using FastReport.Utils;

namespace DataConnectionDialogs
{
    /// <summary>
    /// Makes a new data connection (an XML or CSV file) and adds it, with its tables, to the report's dictionary.
    /// </summary>
    internal class ConnectionDialog : BaseDialogForm
    {
        private readonly Report report;
        private readonly ComboBox cbxType = new ComboBox();
        private readonly TextBox tbFile = new TextBox();
        private readonly Label lblSeparator = new Label();
        private readonly TextBox tbSeparator = new TextBox();

        /// <summary>
        /// Gets the connection made.
        /// </summary>
        public DataConnectionBase Connection { get; private set; }

        /// <summary>
        /// Gets or sets the file the connection reads.
        /// </summary>
        public string FileName
        {
            get { return tbFile.Text; }
            set { tbFile.Text = value; }
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = cbxType.SelectedIndex == 0 ? "XML (*.xml)|*.xml" : "CSV (*.csv)|*.csv";
                if (dialog.ShowDialog() == DialogResult.OK)
                    tbFile.Text = dialog.FileName;
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (cbxType.SelectedIndex == 0)
            {
                XmlConnectionStringBuilder builder = new XmlConnectionStringBuilder();
                builder.XmlFile = tbFile.Text;
                Connection = new XmlDataConnection();
                Connection.ConnectionString = builder.ToString();
            }
            else
            {
                CsvConnectionStringBuilder builder = new CsvConnectionStringBuilder();
                builder.CsvFile = tbFile.Text;
                builder.FieldNamesInFirstString = true;
                builder.Separator = tbSeparator.Text;
                Connection = new CsvDataConnection();
                Connection.ConnectionString = builder.ToString();
            }
            report.Dictionary.Connections.Add(Connection);
            Connection.CreateUniqueName();
            Connection.CreateAllTables();
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,ConnectionEditor");
            lblSeparator.Text = Res.Get("Forms,ConnectionEditor,Separator");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionDialog"/> class.
        /// </summary>
        public ConnectionDialog(Report report)
        {
            this.report = report;
            ClientSize = new System.Drawing.Size(360, 100);
            cbxType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxType.Items.AddRange(new object[] { "XML", "CSV" });
            cbxType.SetBounds(8, 8, 100, 21);
            cbxType.SelectedIndexChanged += (s, e) => lblSeparator.Visible = tbSeparator.Visible = cbxType.SelectedIndex == 1;
            cbxType.SelectedIndex = 0;
            lblSeparator.SetBounds(124, 11, 100, 17);
            tbSeparator.SetBounds(228, 8, 40, 21);
            tbSeparator.Text = new CsvConnectionStringBuilder().Separator;
            tbFile.SetBounds(8, 36, 300, 21);
            Button btnBrowse = new Button();
            btnBrowse.Text = "...";
            btnBrowse.SetBounds(316, 35, 36, 23);
            btnBrowse.Click += BtnBrowse_Click;
            btnOk.Location = new System.Drawing.Point(196, 68);
            btnCancel.Location = new System.Drawing.Point(277, 68);
            btnOk.Click += BtnOk_Click;
            Controls.AddRange(new Control[] { cbxType, lblSeparator, tbSeparator, tbFile, btnBrowse });
        }
    }
}
