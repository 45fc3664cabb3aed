/*
 * Implements a two-panel wizard step. The first panel picks a data source from the report
 * dictionary's tree, and can also load a dictionary file or create a connection. The second panel
 * moves that source's columns between an available list and an ordered selected list. InitWizard
 * must run first, because it stores the report and fills the tree. Selecting a tree node rebuilds
 * both lists from the node's data source. Each ListViewItem carries its Column in Tag and is
 * moved, not copied, between lists, and UpdateControls recomputes button states after every
 * change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.ComponentModel;
using FastReport.Data;

namespace DataSourceWizard
{
    internal class ColumnSelectionPage : App.Wizards.WizardStepDialog
    {
        /// <summary>
        /// Set only by InitWizard. Every handler that touches the dictionary dereferences it, so
        /// InitWizard has to run before the page is used.
        /// </summary>
        private FastReport.Report report;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel dataSourcePanel;
        private System.Windows.Forms.Button newConnectionButton;
        private System.Windows.Forms.Label selectDataSourceLabel;
        private FastReport.Controls.DataTreeView dataTree;
        private System.Windows.Forms.Panel columnsPanel;
        private System.Windows.Forms.ListView availableColumnsList;
        private System.Windows.Forms.Label selectColumnsLabel;
        private System.Windows.Forms.Button removeAllButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button addAllButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Label selectedColumnsLabel;
        private System.Windows.Forms.Label availableColumnsLabel;
        private System.Windows.Forms.ListView selectedColumnsList;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button openDictionaryButton;

        #region Properties

        /// <summary>
        /// Returns the report passed to InitWizard, or null before that call.
        /// </summary>
        public FastReport.Report Report
        {
            get { return report; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataSourceBase DataSource
        {
            // Takes the data source from the Tag of the selected tree node. It yields null when no
            // node is selected or when the Tag is not a DataSourceBase, because the `as` cast
            // returns null.
            get
            {
                if (dataTree.SelectedNode != null)
                    return dataTree.SelectedNode.Tag as DataSourceBase;

                return null;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<FastReport.Data.Column> SelectedColumns
        {
            // Builds a new list on each call, in the order the items currently appear in the
            // selected list, so the result reflects any Move Up/Down changes. An item whose Tag is
            // not a Column adds a null entry.
            get
            {
                List<FastReport.Data.Column> cols = new List<FastReport.Data.Column>();
                foreach (ListViewItem item in selectedColumnsList.Items)
                {
                    cols.Add(item.Tag as FastReport.Data.Column);
                }
                return cols;
            }
        }

        /// <summary>
        /// When index 1 becomes visible, button states are refreshed, so Next follows the
        /// selected-column count instead of whatever DataTree_AfterSelect last set.
        /// </summary>
        public override int VisiblePanelIndex
        {
            get { return base.VisiblePanelIndex; }
            set
            {
                base.VisiblePanelIndex = value;
                if (value == 1)
                    UpdateControls();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Every data source in the dictionary is enabled before the tree is built. The tree is
        /// configured with ShowEnabledOnly, so without this step disabled sources would not appear.
        /// Selecting the first root node afterwards raises AfterSelect, which fills the column
        /// lists.
        /// </summary>
        private void PopulateDataSources()
        {
            foreach (FastReport.Base c in report.Dictionary.AllObjects)
            {
                if (c is DataSourceBase)
                    (c as DataSourceBase).Enabled = true;
            }
            dataTree.CreateNodes(report.Dictionary);

            if (dataTree.Nodes.Count > 0)
            {
                dataTree.SelectedNode = dataTree.Nodes[0];
            }
        }

        /// <summary>
        /// Loads the chosen dictionary file into the report and rebuilds the tree. If the dialog is
        /// cancelled, nothing changes.
        /// </summary>
        private void OpenDictionaryButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fn = new OpenFileDialog())
            {
                fn.Filter = FastReport.Utils.Res.Get(Localization4.StringTable.J1xn0ktl0sW(133020));
                if (fn.ShowDialog() == DialogResult.OK)
                {
                    report.Dictionary.Load(fn.FileName);
                    dataTree.CreateNodes(report.Dictionary);
                }
            }
        }

        /// <summary>
        /// After a connection is created, the tree is rebuilt and the first enabled table of that
        /// connection is selected by its alias.
        /// </summary>
        private void NewConnectionButton_Click(object sender, EventArgs e)
        {
            using (DataConnectionDialogs.ConnectionDialog f = new DataConnectionDialogs.ConnectionDialog(report))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    dataTree.CreateNodes(report.Dictionary);

                    DataConnectionBase conn = f.Connection;
                    // An empty string means no enabled table was found. In that case the tree
                    // selection is left as CreateNodes set it.
                    string selectedTable = "";
                    foreach (DataSourceBase t in conn.Tables)
                    {
                        if (t.Enabled)
                        {
                            selectedTable = t.Alias;
                            break;
                        }
                    }
                    if (selectedTable != "")
                    {
                        dataTree.SelectedItem = selectedTable;
                    }
                }
            }
        }

        /// <summary>
        /// PopulateColumns ends in UpdateControls, which ties Next to the selected count, and that
        /// count is zero after clearing. The next line overrides this, so on the source panel Next
        /// depends only on whether a data source is chosen.
        /// </summary>
        private void DataTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            PopulateColumns();
            nextButton.Enabled = DataSource != null;
        }


        /// <summary>
        /// Both lists are cleared, so switching to another data source discards any columns already
        /// picked. The first available column is preselected so that Add works straight away.
        /// </summary>
        private void PopulateColumns()
        {
            availableColumnsList.Items.Clear();
            selectedColumnsList.Items.Clear();

            if (DataSource != null)
            {
                foreach (FastReport.Data.Column column in DataSource.Columns)
                {
                    availableColumnsList.Items.Add(column.Alias, column.GetImageIndex()).Tag = column;
                }
            }

            if (availableColumnsList.Items.Count > 0)
            {
                availableColumnsList.Items[0].Selected = true;
            }

            UpdateControls();
        }

        /// <summary>
        /// Move Up/Down need exactly one selected item, and the first or last position disables the
        /// matching direction. Example: with 3 items and index 2 selected, Up is enabled and Down
        /// is disabled. With a single item, both stay disabled.
        /// </summary>
        private void UpdateControls()
        {
            addButton.Enabled = availableColumnsList.SelectedItems.Count > 0;
            removeButton.Enabled = selectedColumnsList.SelectedItems.Count > 0;
            addAllButton.Enabled = availableColumnsList.Items.Count > 0;
            removeAllButton.Enabled = selectedColumnsList.Items.Count > 0;

            nextButton.Enabled = selectedColumnsList.Items.Count > 0;

            bool selected = selectedColumnsList.SelectedItems.Count == 1;
            moveUpButton.Enabled = selected;
            moveDownButton.Enabled = selected;

            if (selected)
            {
                if (selectedColumnsList.SelectedIndices[0] == 0)
                    moveUpButton.Enabled = false;
                if (selectedColumnsList.SelectedIndices[0] == selectedColumnsList.Items.Count - 1)
                    moveDownButton.Enabled = false;
            }
        }

        private void AvailableColumnsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void SelectedColumnsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Virtual hook called after every add, remove or move. An override replaces the button
        /// refresh unless it calls this base method.
        /// </summary>
        public virtual void ColumnsChanged()
        {
            UpdateControls();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Each selected item is moved in turn. index ends as the old position of the last item
            // moved, and a selection is restored near that spot. Example: with A,B,C,D and B,C
            // selected, B is removed at index 1, then C is removed at index 1. That leaves A,D
            // with index 1, so D becomes selected.
            int index = 0;
            while (availableColumnsList.SelectedItems.Count > 0)
            {
                ListViewItem item = availableColumnsList.SelectedItems[0];
                index = item.Index;

                availableColumnsList.Items.Remove(item);
                selectedColumnsList.Items.Add(item);
                // Clearing the selection keeps moved items from arriving selected in the
                // destination list.
                item.Selected = false;
            }

            // The index is clamped to the last remaining item. If the list became empty, it
            // becomes -1 and then 0, and the bounds check below skips selecting anything.
            if (index >= availableColumnsList.Items.Count)
                index = availableColumnsList.Items.Count - 1;
            if (index < 0)
                index = 0;
            if (index < availableColumnsList.Items.Count)
            {
                availableColumnsList.Items[index].Selected = true;
            }

            ColumnsChanged();
        }

        /// <summary>
        /// Moves everything in list order, appending after any columns already selected.
        /// </summary>
        private void AddAllButton_Click(object sender, EventArgs e)
        {
            while (availableColumnsList.Items.Count > 0)
            {
                ListViewItem item = availableColumnsList.Items[0];
                availableColumnsList.Items.Remove(item);
                selectedColumnsList.Items.Add(item);
            }
            ColumnsChanged();
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            // Works like AddButton_Click in the other direction. Removed columns are appended to
            // the end of the available list, not put back at their former position.
            int index = 0;
            while (selectedColumnsList.SelectedItems.Count > 0)
            {
                ListViewItem item = selectedColumnsList.SelectedItems[0];
                index = item.Index;

                selectedColumnsList.Items.Remove(item);
                availableColumnsList.Items.Add(item);
                item.Selected = false;
            }

            // Same clamping as in AddButton_Click: an emptied list leaves nothing selected.
            if (index >= selectedColumnsList.Items.Count)
                index = selectedColumnsList.Items.Count - 1;
            if (index < 0)
                index = 0;
            if (index < selectedColumnsList.Items.Count)
                selectedColumnsList.Items[index].Selected = true;

            ColumnsChanged();
        }

        private void RemoveAllButton_Click(object sender, EventArgs e)
        {
            while (selectedColumnsList.Items.Count > 0)
            {
                ListViewItem item = selectedColumnsList.Items[0];
                selectedColumnsList.Items.Remove(item);
                availableColumnsList.Items.Add(item);
            }
            ColumnsChanged();
        }

        /// <summary>
        /// UpdateControls enables this button only when a single item is selected and it is not
        /// first, so index - 1 is at least 0. Selecting the item again keeps it as the target of
        /// further clicks.
        /// </summary>
        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            ListViewItem item = selectedColumnsList.SelectedItems[0];
            int index = item.Index;
            selectedColumnsList.Items.Remove(item);
            selectedColumnsList.Items.Insert(index - 1, item);
            item.Selected = true;
            ColumnsChanged();
        }

        /// <summary>
        /// Enabled only when the single selected item is not last. After Remove the list is one
        /// shorter, so index + 1 is at most the new count. Example: with 3 items and index 1, the
        /// item is reinserted at 2, which is now the end.
        /// </summary>
        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            ListViewItem item = selectedColumnsList.SelectedItems[0];
            int index = item.Index;
            selectedColumnsList.Items.Remove(item);
            selectedColumnsList.Items.Insert(index + 1, item);
            item.Selected = true;
            ColumnsChanged();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the report and shows panel 0. It disables creating connections and loading
        /// dictionaries when designer restrictions forbid creating data, then fills the tree, which
        /// selects the first source.
        /// </summary>
        public virtual void InitWizard(FastReport.Report report)
        {
            this.report = report;
            VisiblePanelIndex = 0;
            newConnectionButton.Enabled = !FastReport.Utils.Config.DesignerSettings.Restrictions.DontCreateData;
            openDictionaryButton.Enabled = !FastReport.Utils.Config.DesignerSettings.Restrictions.DontCreateData;
            PopulateDataSources();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Applies the localized texts after the base class's own. The texts of the add/remove
        /// buttons are not set here.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            FastReport.Utils.MyRes res = new FastReport.Utils.MyRes(Localization4.StringTable.J1xn0ktl0sW(133068));
            dataSourcePanel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133116));
            selectDataSourceLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133160));
            openDictionaryButton.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133196));
            newConnectionButton.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133236));
            columnsPanel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133278));
            selectColumnsLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133316));
            availableColumnsLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133346));
            selectedColumnsLabel.Text = res.Get(Localization4.StringTable.J1xn0ktl0sW(133382));
        }

        /// <summary>
        /// Reassigns the image lists and the move-button images after the base DPI update. Each
        /// list control gets its own GetImages result.
        /// </summary>
        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();

            dataTree.ImageList = GetImages();
            availableColumnsList.SmallImageList = GetImages();
            selectedColumnsList.SmallImageList = GetImages();

            moveUpButton.Image = GetImage(208);
            moveDownButton.Image = GetImage(209);
        }
        #endregion

        public ColumnSelectionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer component container, when one exists, before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        

#region Windows Form Designer generated code

        /// <summary>
        /// Places both panels inside pagesPanel, each docked to fill. The data tree is set to show
        /// data sources only, limited to enabled ones, which PopulateDataSources relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnSelectionPage));
            this.dataSourcePanel = new System.Windows.Forms.Panel();
            this.openDictionaryButton = new System.Windows.Forms.Button();
            this.newConnectionButton = new System.Windows.Forms.Button();
            this.selectDataSourceLabel = new System.Windows.Forms.Label();
            this.dataTree = new FastReport.Controls.DataTreeView();
            this.columnsPanel = new System.Windows.Forms.Panel();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.removeAllButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.addAllButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.selectedColumnsLabel = new System.Windows.Forms.Label();
            this.availableColumnsLabel = new System.Windows.Forms.Label();
            this.selectedColumnsList = new System.Windows.Forms.ListView();
            this.availableColumnsList = new System.Windows.Forms.ListView();
            this.selectColumnsLabel = new System.Windows.Forms.Label();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.pagesPanel.SuspendLayout();
            this.dataSourcePanel.SuspendLayout();
            this.columnsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            headerPanel.Size = new System.Drawing.Size(447, 68);
            titleLabel.Size = new System.Drawing.Size(0, 17);
            titleLabel.Text = "";
            iconBox.Location = new System.Drawing.Point(386, 8);
            // 
            // buttonPanel
            // 
            buttonPanel.Location = new System.Drawing.Point(0, 370);
            buttonPanel.Size = new System.Drawing.Size(447, 45);
            cancelButton.Location = new System.Drawing.Point(360, 10);
            finishButton.Location = new System.Drawing.Point(276, 10);
            nextButton.Location = new System.Drawing.Point(192, 10);
            backButton.Location = new System.Drawing.Point(108, 10);
            // 
            // pagesPanel
            // 
            this.pagesPanel.Controls.Add(this.dataSourcePanel);
            this.pagesPanel.Controls.Add(this.columnsPanel);
            this.pagesPanel.Size = new System.Drawing.Size(447, 302);
            // 
            // dataSourcePanel
            // 
            this.dataSourcePanel.Controls.Add(this.openDictionaryButton);
            this.dataSourcePanel.Controls.Add(this.newConnectionButton);
            this.dataSourcePanel.Controls.Add(this.selectDataSourceLabel);
            this.dataSourcePanel.Controls.Add(this.dataTree);
            this.dataSourcePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataSourcePanel.Location = new System.Drawing.Point(0, 0);
            this.dataSourcePanel.Name = Localization4.StringTable.J1xn0ktl0sW(133416);
            this.dataSourcePanel.Size = new System.Drawing.Size(447, 302);
            this.dataSourcePanel.TabIndex = 0;
            // 
            // openDictionaryButton
            // 
            this.openDictionaryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.openDictionaryButton.AutoSize = true;
            this.openDictionaryButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.openDictionaryButton.Location = new System.Drawing.Point(12, 265);
            this.openDictionaryButton.Name = Localization4.StringTable.J1xn0ktl0sW(133446);
            this.openDictionaryButton.Size = new System.Drawing.Size(147, 23);
            this.openDictionaryButton.TabIndex = 6;
            this.openDictionaryButton.Text = Localization4.StringTable.J1xn0ktl0sW(133492);
            this.openDictionaryButton.UseVisualStyleBackColor = true;
            this.openDictionaryButton.Click += new System.EventHandler(this.OpenDictionaryButton_Click);
            // 
            // newConnectionButton
            // 
            this.newConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.newConnectionButton.AutoSize = true;
            this.newConnectionButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.newConnectionButton.Location = new System.Drawing.Point(293, 265);
            this.newConnectionButton.Name = Localization4.StringTable.J1xn0ktl0sW(133552);
            this.newConnectionButton.Size = new System.Drawing.Size(142, 23);
            this.newConnectionButton.TabIndex = 5;
            this.newConnectionButton.Text = Localization4.StringTable.J1xn0ktl0sW(133600);
            this.newConnectionButton.UseVisualStyleBackColor = true;
            this.newConnectionButton.Click += new System.EventHandler(this.NewConnectionButton_Click);
            // 
            // selectDataSourceLabel
            // 
            this.selectDataSourceLabel.AutoSize = true;
            this.selectDataSourceLabel.Location = new System.Drawing.Point(12, 12);
            this.selectDataSourceLabel.Name = Localization4.StringTable.J1xn0ktl0sW(133652);
            this.selectDataSourceLabel.Size = new System.Drawing.Size(291, 13);
            this.selectDataSourceLabel.TabIndex = 4;
            this.selectDataSourceLabel.Text = Localization4.StringTable.J1xn0ktl0sW(133694);
            // 
            // dataTree
            // 
            this.dataTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataTree.ExpandedNodes = ((System.Collections.Generic.List<string>)(resources.GetObject(Localization4.StringTable.J1xn0ktl0sW(133814))));
            this.dataTree.HideSelection = false;
            this.dataTree.ImageIndex = 0;
            this.dataTree.Location = new System.Drawing.Point(12, 36);
            this.dataTree.Name = Localization4.StringTable.J1xn0ktl0sW(133872);
            this.dataTree.SelectedImageIndex = 0;
            this.dataTree.ShowColumns = false;
            this.dataTree.ShowCubeSources = false;
            this.dataTree.ShowDataSources = true;
            this.dataTree.ShowCustomItems = false;
            this.dataTree.ShowEnabledOnly = true;
            this.dataTree.ShowFunctions = false;
            this.dataTree.ShowNone = false;
            this.dataTree.ShowParameters = false;
            this.dataTree.ShowRelations = false;
            this.dataTree.ShowTotals = false;
            this.dataTree.ShowVariables = false;
            this.dataTree.Size = new System.Drawing.Size(422, 217);
            this.dataTree.TabIndex = 3;
            this.dataTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.DataTree_AfterSelect);
            // 
            // columnsPanel
            // 
            this.columnsPanel.Controls.Add(this.moveDownButton);
            this.columnsPanel.Controls.Add(this.moveUpButton);
            this.columnsPanel.Controls.Add(this.removeAllButton);
            this.columnsPanel.Controls.Add(this.removeButton);
            this.columnsPanel.Controls.Add(this.addAllButton);
            this.columnsPanel.Controls.Add(this.addButton);
            this.columnsPanel.Controls.Add(this.selectedColumnsLabel);
            this.columnsPanel.Controls.Add(this.availableColumnsLabel);
            this.columnsPanel.Controls.Add(this.selectedColumnsList);
            this.columnsPanel.Controls.Add(this.availableColumnsList);
            this.columnsPanel.Controls.Add(this.selectColumnsLabel);
            this.columnsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsPanel.Location = new System.Drawing.Point(0, 0);
            this.columnsPanel.Name = Localization4.StringTable.J1xn0ktl0sW(133902);
            this.columnsPanel.Size = new System.Drawing.Size(447, 302);
            this.columnsPanel.TabIndex = 1;
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveDownButton.Location = new System.Drawing.Point(198, 252);
            this.moveDownButton.Name = Localization4.StringTable.J1xn0ktl0sW(133926);
            this.moveDownButton.Size = new System.Drawing.Size(32, 24);
            this.moveDownButton.TabIndex = 4;
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moveUpButton.Location = new System.Drawing.Point(198, 228);
            this.moveUpButton.Name = Localization4.StringTable.J1xn0ktl0sW(133956);
            this.moveUpButton.Size = new System.Drawing.Size(32, 24);
            this.moveUpButton.TabIndex = 4;
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
            // 
            // removeAllButton
            // 
            this.removeAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeAllButton.Location = new System.Drawing.Point(198, 160);
            this.removeAllButton.Name = Localization4.StringTable.J1xn0ktl0sW(133982);
            this.removeAllButton.Size = new System.Drawing.Size(32, 24);
            this.removeAllButton.TabIndex = 4;
            this.removeAllButton.Text = Localization4.StringTable.J1xn0ktl0sW(100704);
            this.removeAllButton.UseVisualStyleBackColor = true;
            this.removeAllButton.Click += new System.EventHandler(this.RemoveAllButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removeButton.Location = new System.Drawing.Point(198, 136);
            this.removeButton.Name = Localization4.StringTable.J1xn0ktl0sW(134024);
            this.removeButton.Size = new System.Drawing.Size(32, 24);
            this.removeButton.TabIndex = 4;
            this.removeButton.Text = Localization4.StringTable.J1xn0ktl0sW(47928);
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // addAllButton
            // 
            this.addAllButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addAllButton.Location = new System.Drawing.Point(198, 88);
            this.addAllButton.Name = Localization4.StringTable.J1xn0ktl0sW(134058);
            this.addAllButton.Size = new System.Drawing.Size(32, 24);
            this.addAllButton.TabIndex = 4;
            this.addAllButton.Text = Localization4.StringTable.J1xn0ktl0sW(100696);
            this.addAllButton.UseVisualStyleBackColor = true;
            this.addAllButton.Click += new System.EventHandler(this.AddAllButton_Click);
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton.Location = new System.Drawing.Point(198, 64);
            this.addButton.Name = Localization4.StringTable.J1xn0ktl0sW(134094);
            this.addButton.Size = new System.Drawing.Size(32, 24);
            this.addButton.TabIndex = 4;
            this.addButton.Text = Localization4.StringTable.J1xn0ktl0sW(47970);
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // selectedColumnsLabel
            // 
            this.selectedColumnsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedColumnsLabel.AutoSize = true;
            this.selectedColumnsLabel.Location = new System.Drawing.Point(242, 44);
            this.selectedColumnsLabel.Name = Localization4.StringTable.J1xn0ktl0sW(134122);
            this.selectedColumnsLabel.Size = new System.Drawing.Size(93, 13);
            this.selectedColumnsLabel.TabIndex = 3;
            this.selectedColumnsLabel.Text = Localization4.StringTable.J1xn0ktl0sW(134162);
            // 
            // availableColumnsLabel
            // 
            this.availableColumnsLabel.AutoSize = true;
            this.availableColumnsLabel.Location = new System.Drawing.Point(12, 44);
            this.availableColumnsLabel.Name = Localization4.StringTable.J1xn0ktl0sW(134200);
            this.availableColumnsLabel.Size = new System.Drawing.Size(95, 13);
            this.availableColumnsLabel.TabIndex = 3;
            this.availableColumnsLabel.Text = Localization4.StringTable.J1xn0ktl0sW(134242);
            // 
            // selectedColumnsList
            // 
            this.selectedColumnsList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedColumnsList.HideSelection = false;
            this.selectedColumnsList.Location = new System.Drawing.Point(242, 64);
            this.selectedColumnsList.Name = Localization4.StringTable.J1xn0ktl0sW(134282);
            this.selectedColumnsList.Size = new System.Drawing.Size(192, 225);
            this.selectedColumnsList.TabIndex = 2;
            this.selectedColumnsList.UseCompatibleStateImageBehavior = false;
            this.selectedColumnsList.View = System.Windows.Forms.View.List;
            this.selectedColumnsList.SelectedIndexChanged += new System.EventHandler(this.SelectedColumnsList_SelectedIndexChanged);
            // 
            // availableColumnsList
            // 
            this.availableColumnsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availableColumnsList.HideSelection = false;
            this.availableColumnsList.Location = new System.Drawing.Point(12, 64);
            this.availableColumnsList.Name = Localization4.StringTable.J1xn0ktl0sW(134320);
            this.availableColumnsList.Size = new System.Drawing.Size(174, 225);
            this.availableColumnsList.TabIndex = 2;
            this.availableColumnsList.UseCompatibleStateImageBehavior = false;
            this.availableColumnsList.View = System.Windows.Forms.View.List;
            this.availableColumnsList.SelectedIndexChanged += new System.EventHandler(this.AvailableColumnsList_SelectedIndexChanged);
            // 
            // selectColumnsLabel
            // 
            this.selectColumnsLabel.AutoSize = true;
            this.selectColumnsLabel.Location = new System.Drawing.Point(12, 12);
            this.selectColumnsLabel.Name = Localization4.StringTable.J1xn0ktl0sW(134360);
            this.selectColumnsLabel.Size = new System.Drawing.Size(271, 13);
            this.selectColumnsLabel.TabIndex = 1;
            this.selectColumnsLabel.Text = Localization4.StringTable.J1xn0ktl0sW(134396);
            // 
            // ColumnSelectionPage
            // 
            this.ClientSize = new System.Drawing.Size(447, 415);
            this.Name = Localization4.StringTable.J1xn0ktl0sW(134508);
            this.Text = Localization4.StringTable.J1xn0ktl0sW(134552);
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.pagesPanel.ResumeLayout(false);
            this.dataSourcePanel.ResumeLayout(false);
            this.dataSourcePanel.PerformLayout();
            this.columnsPanel.ResumeLayout(false);
            this.columnsPanel.PerformLayout();
            this.ResumeLayout(false);

        }
#endregion
    }
}
