using System.Windows.Forms;
using FastReport.Data;
using FastReport.Utils;

namespace FastReport.Forms
{
    /// <summary>
    /// The dialog that shows the rows of a data source.
    /// </summary>
    public class DataPreviewDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataPreviewDialog"/> class.
        /// </summary>
        public DataPreviewDialog(DataSourceBase dataSource)
        {
            Text = Res.Get("Forms,DataPreview") + " - " + dataSource.Alias;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(600, 400);
            DataGridView grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.DataSource = dataSource is TableDataSource ? (object)(dataSource as TableDataSource).Table : dataSource.Rows;
            Controls.Add(grid);
        }
    }
}
