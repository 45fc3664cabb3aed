using System.Windows.Forms;
using App.Wizards;
using FastReport.Data;
using FastReport.Utils;

namespace TableDataSourceDialogs
{
    /// <summary>
    /// Edits a table data source: its name and alias (first page) and its select command (second page).
    /// </summary>
    internal class TableDataSourceDialog : WizardStepDialog
    {
        private readonly TableDataSource table;
        private readonly TextBox tbAlias = new TextBox();
        private readonly TextBox tbSql = new TextBox();

        /// <summary>
        /// Gets the panel that holds the pages.
        /// </summary>
        public Panel PageControl
        {
            get { return pagesPanel; }
        }

        /// <inheritdoc/>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult != DialogResult.OK)
                return;
            table.Alias = tbAlias.Text;
            table.SelectCommand = tbSql.Text;
        }

        /// <inheritdoc/>
        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,TableDataSource");
            titleLabel.Text = table.Name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableDataSourceDialog"/> class.
        /// </summary>
        public TableDataSourceDialog(TableDataSource table)
        {
            this.table = table;
            ClientSize = new System.Drawing.Size(447, 300);
            Panel general = new Panel();
            tbAlias.SetBounds(12, 12, 300, 21);
            tbAlias.Text = table.Alias;
            general.Controls.Add(tbAlias);
            Panel query = new Panel();
            tbSql.Multiline = true;
            tbSql.Dock = DockStyle.Fill;
            tbSql.Text = table.SelectCommand;
            query.Controls.Add(tbSql);
            foreach (Panel page in new Panel[] { general, query })
            {
                page.Dock = DockStyle.Fill;
                pagesPanel.Controls.Add(page);
            }
            finishButton.Location = new System.Drawing.Point(276, 10);
            cancelButton.Location = new System.Drawing.Point(360, 10);
            nextButton.Location = new System.Drawing.Point(192, 10);
            backButton.Location = new System.Drawing.Point(108, 10);
            PageControl.Enabled = false;
            VisiblePanelIndex = 0;
        }
    }
}
