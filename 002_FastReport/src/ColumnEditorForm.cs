 /*
  * Edits a FastReport grid's column list in place. Setting Grid first copies the grid into a
  * snapshot. It then fills a list view whose item Tags hold the grid's own column objects, so
  * adding, removing, renaming, reordering and property-grid edits change the grid directly.
  * Selection changes go through a 50 ms timer before the buttons and property grid refresh. When
  * the form closes with any result other than OK, the grid is cleared and restored from the
  * snapshot, so Grid must be set before the form is shown.
  */
 using System;
using System.Collections.Generic;
using System.Drawing;
using FastReport;
using FastReport.Forms;
using FastReport.Utils;
using System.Windows.Forms;

namespace ColumnEditorDialogs
{
  internal class ColumnEditorForm : BaseDialogForm
  {
    private FastReport.Dialog.GridControl gridControl;
    /// <summary>
    /// Copy taken when Grid is assigned. It is read only to roll the grid back on a non-OK close.
    /// </summary>
    private FastReport.Dialog.GridControl originalGrid;
    /// <summary>
    /// Created in code rather than through components, so it is disposed by hand in
    /// ColumnEditorForm_FormClosed.
    /// </summary>
    private Timer selectionTimer;
    private System.ComponentModel.IContainer components;
    private GroupBox grpColumns;
    private Button btnDown;
    private Button btnUp;
    private Button btnRemove;
    private Button btnAdd;
    private ListView lvColumns;
    private GroupBox grpProperties;
    private PropertyGrid propertyGrid;
    private Button btnFetchData;

    public FastReport.Dialog.GridControl Grid
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return this.gridControl;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        this.gridControl = value;
        // The copy is made before PopulateColumns hands the live columns to the list and property
        // grid, so it holds the state from before any edits.
        this.originalGrid = new FastReport.Dialog.GridControl();
        this.originalGrid.Assign(value);
        this.PopulateColumns();
        // Fetch Data reads the data source's columns, so the button is offered only when a data
        // source is set.
        this.btnFetchData.Enabled = this.gridControl.DataSource != null;
      }
    }

    private FastReport.Dialog.GridControlColumnCollection Columns
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return this.gridControl.Columns;
      }
    }

    /// <summary>
    /// Returns null when nothing is selected or the Tag is not a grid column. UpdateControls uses
    /// the result as its test for whether anything is selected.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private FastReport.Dialog.GridControlColumn GetSelectedColumn()
    {
      if (this.lvColumns.SelectedItems.Count == 0)
        return null;
      return this.lvColumns.SelectedItems[0].Tag as FastReport.Dialog.GridControlColumn;
    }

    /// <summary>
    /// Rebuilds the list in column order, so item index equals column index, which btnUp_Click and
    /// btnDown_Click rely on. The first item is preselected so the property grid has something to
    /// show.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void PopulateColumns()
    {
      this.lvColumns.Items.Clear();
      foreach (FastReport.Dialog.GridControlColumn column in this.Columns)
        this.lvColumns.Items.Add(column.HeaderText, 113).Tag = column;
      if (this.lvColumns.Items.Count > 0)
        this.lvColumns.Items[0].Selected = true;
      this.UpdateControls();
      this.lvColumns.Focus();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void UpdateControls()
    {
      // One selected column is enough to enable all editing buttons, even with several selected.
      // Up and Down then return early unless exactly one item is selected.
      bool hasSelection = this.GetSelectedColumn() != null;
      this.btnRemove.Enabled = hasSelection;
      this.btnUp.Enabled = hasSelection;
      this.btnDown.Enabled = hasSelection;
      this.grpProperties.Enabled = hasSelection;
      List<object> selectedObjects = new List<object>();
      foreach (ListViewItem selectedItem in this.lvColumns.SelectedItems)
        selectedObjects.Add(selectedItem.Tag);
      // Handing over every selected column lets the PropertyGrid edit their shared properties
      // together.
      this.propertyGrid.SelectedObjects = selectedObjects.ToArray();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void btnAdd_Click(object sender, EventArgs e)
    {
      FastReport.Dialog.GridControlColumn column = new FastReport.Dialog.GridControlColumn();
      column.HeaderText = "Column";
      this.Columns.Add(column);
      ListViewItem listViewItem = this.lvColumns.Items.Add(column.HeaderText, 113);
      listViewItem.Tag = column;
      // Opens in-place renaming at once; the typed text is applied in lvColumns_AfterLabelEdit.
      listViewItem.BeginEdit();
      this.UpdateControls();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void btnRemove_Click(object sender, EventArgs e)
    {
      // Removing an item drops it from SelectedItems, so index 0 always points to the next
      // selected item and the loop ends when the selection is empty.
      while (this.lvColumns.SelectedItems.Count > 0)
      {
        FastReport.Dialog.GridControlColumn column = this.lvColumns.SelectedItems[0].Tag as FastReport.Dialog.GridControlColumn;
        this.Columns.Remove(column);
        this.lvColumns.Items.Remove(this.lvColumns.SelectedItems[0]);
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void btnFetchData_Click(object sender, EventArgs e)
    {
      // Replaces all existing columns with one column per data-source column. For example, source
      // alias Orders with column Id gives header Id bound to Orders.Id.
      this.gridControl.Columns.Clear();
      foreach (FastReport.Data.Column column in this.gridControl.DataSource.Columns)
      {
        FastReport.Dialog.GridControlColumn controlColumn = new FastReport.Dialog.GridControlColumn();
        controlColumn.HeaderText = column.Alias;
        controlColumn.DataColumn = this.gridControl.DataSource.Alias + "." + column.Alias;
        this.gridControl.Columns.Add(controlColumn);
      }
      this.PopulateColumns();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void btnUp_Click(object sender, EventArgs e)
    {
      if (this.lvColumns.SelectedItems.Count != 1)
        return;
      // Moves the item and its column one slot up in both the list and Columns. For example, index
      // 2 is removed and reinserted at 1, keeping list and grid aligned.
      int selectedIndex = this.lvColumns.SelectedIndices[0];
      if (selectedIndex <= 0)
        return;
      ListViewItem selectedItem = this.lvColumns.SelectedItems[0];
      this.lvColumns.Items.Remove(selectedItem);
      this.lvColumns.Items.Insert(selectedIndex - 1, selectedItem);
      FastReport.Dialog.GridControlColumn column = this.Columns[selectedIndex];
      this.Columns.Remove(column);
      this.Columns.Insert(selectedIndex - 1, column);
      this.gridControl.Assign(this.gridControl);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void btnDown_Click(object sender, EventArgs e)
    {
      if (this.lvColumns.SelectedItems.Count != 1)
        return;
      // The last item, at Count - 1, cannot move down, so the method returns for it.
      int selectedIndex = this.lvColumns.SelectedIndices[0];
      if (selectedIndex >= this.lvColumns.Items.Count - 1)
        return;
      ListViewItem selectedItem = this.lvColumns.SelectedItems[0];
      this.lvColumns.Items.Remove(selectedItem);
      this.lvColumns.Items.Insert(selectedIndex + 1, selectedItem);
      FastReport.Dialog.GridControlColumn column = this.Columns[selectedIndex];
      this.Columns.Remove(column);
      this.Columns.Insert(selectedIndex + 1, column);
      this.gridControl.Assign(this.gridControl);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void lvColumns_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Start does not restart a Forms timer that is already running, so a burst of selection
      // changes gives one refresh at the next tick.
      this.selectionTimer.Start();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void selectionTimer_Tick(object sender, EventArgs e)
    {
      this.UpdateControls();
      // Stopping after the refresh makes the timer fire once per burst of selection changes.
      this.selectionTimer.Stop();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void lvColumns_AfterLabelEdit(object sender, LabelEditEventArgs e)
    {
      // The label is null when the edit is cancelled, and then the header is left untouched.
      if (e.Label == null)
        return;
      if (e.Label == "")
      {
        // Empty headers are refused, so the item keeps its previous text.
        e.CancelEdit = true;
      }
      else
      {
        (this.lvColumns.Items[e.Item].Tag as FastReport.Dialog.GridControlColumn).HeaderText = e.Label;
        this.UpdateControls();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
    {
      // Any selected column edited in the property grid has its list text resynced from
      // HeaderText, because the list item text is a separate copy.
      List<object> selectedObjects = new List<object>();
      selectedObjects.AddRange(this.propertyGrid.SelectedObjects);
      foreach (ListViewItem listViewItem in this.lvColumns.Items)
      {
        FastReport.Dialog.GridControlColumn controlColumn = listViewItem.Tag as FastReport.Dialog.GridControlColumn;
        if (selectedObjects.Contains(controlColumn))
          listViewItem.Text = controlColumn.HeaderText;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ColumnEditorForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Cancel or closing the window undoes every edit by clearing the live grid and copying the
      // snapshot back, so the caller's grid reference stays valid.
      if (this.DialogResult != DialogResult.OK)
      {
        this.gridControl.Clear();
        this.gridControl.Assign(this.originalGrid);
      }
      this.selectionTimer.Dispose();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes("ComponentEditors,GridControlColumnEditor");
      this.Text = res.Get("");
      this.grpColumns.Text = res.Get("Columns");
      this.grpProperties.Text = res.Get("Properties");
      this.btnAdd.Text = res.Get("Add");
      this.btnRemove.Text = res.Get("Remove");
      this.btnFetchData.Text = res.Get("FetchData");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void UpdateDpiDependencies()
    {
      base.UpdateDpiDependencies();
      // Called at the end of the constructor after the controls exist. It reloads the icons so
      // they match the current DPI.
      this.btnUp.Image = this.GetImage(208);
      this.btnDown.Image = this.GetImage(209);
      this.lvColumns.SmallImageList = this.GetImages();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ColumnEditorForm()
    {
      this.InitializeComponent();
      this.Localize();
      // The 50 ms interval is the delay between a selection change and the refresh of the buttons
      // and property grid.
      this.selectionTimer = new Timer();
      this.selectionTimer.Interval = 50;
      this.selectionTimer.Tick += new EventHandler(this.selectionTimer_Tick);
      FastReport.Utils.UIUtils.CheckRTL(this);
      this.UpdateDpiDependencies();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.grpColumns = new GroupBox();
      this.btnDown = new Button();
      this.btnUp = new Button();
      this.btnRemove = new Button();
      this.btnAdd = new Button();
      this.lvColumns = new ListView();
      this.grpProperties = new GroupBox();
      this.propertyGrid = new PropertyGrid();
      this.btnFetchData = new Button();
      this.grpColumns.SuspendLayout();
      this.grpProperties.SuspendLayout();
      this.SuspendLayout();
      this.btnOk.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btnOk.Location = new System.Drawing.Point(392, 319);
      this.btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
      this.btnCancel.Location = new System.Drawing.Point(472, 319);
      this.grpColumns.Controls.Add(this.btnFetchData);
      this.grpColumns.Controls.Add(this.btnDown);
      this.grpColumns.Controls.Add(this.btnUp);
      this.grpColumns.Controls.Add(this.btnRemove);
      this.grpColumns.Controls.Add(this.btnAdd);
      this.grpColumns.Controls.Add(this.lvColumns);
      this.grpColumns.Location = new System.Drawing.Point(8, 4);
      this.grpColumns.Name = "grpColumns";
      this.grpColumns.Size = new System.Drawing.Size(276, 304);
      this.grpColumns.TabIndex = 1;
      this.grpColumns.TabStop = false;
      this.grpColumns.Text = "Columns";
      this.btnDown.Location = new System.Drawing.Point(172, 268);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(24, 24);
      this.btnDown.TabIndex = 4;
      this.btnDown.UseVisualStyleBackColor = true;
      this.btnDown.Click += new EventHandler(this.btnDown_Click);
      this.btnUp.Location = new System.Drawing.Point(172, 240);
      this.btnUp.Name = "btnUp";
      this.btnUp.Size = new System.Drawing.Size(24, 24);
      this.btnUp.TabIndex = 3;
      this.btnUp.UseVisualStyleBackColor = true;
      this.btnUp.Click += new EventHandler(this.btnUp_Click);
      this.btnRemove.Location = new System.Drawing.Point(172, 48);
      this.btnRemove.Name = "btnRemove";
      this.btnRemove.Size = new System.Drawing.Size(95, 23);
      this.btnRemove.TabIndex = 2;
      this.btnRemove.Text = "Remove";
      this.btnRemove.UseVisualStyleBackColor = true;
      this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
      this.btnAdd.Location = new System.Drawing.Point(172, 20);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(95, 23);
      this.btnAdd.TabIndex = 1;
      this.btnAdd.Text = "Add";
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
      this.lvColumns.HideSelection = false;
      this.lvColumns.LabelEdit = true;
      this.lvColumns.Location = new System.Drawing.Point(12, 20);
      this.lvColumns.Name = "lvColumns";
      this.lvColumns.Size = new System.Drawing.Size(152, 272);
      this.lvColumns.TabIndex = 0;
      this.lvColumns.UseCompatibleStateImageBehavior = false;
      this.lvColumns.View = View.List;
      this.lvColumns.SelectedIndexChanged += new EventHandler(this.lvColumns_SelectedIndexChanged);
      this.lvColumns.AfterLabelEdit += new LabelEditEventHandler(this.lvColumns_AfterLabelEdit);
      this.grpProperties.Controls.Add(this.propertyGrid);
      this.grpProperties.Location = new System.Drawing.Point(292, 4);
      this.grpProperties.Name = "grpProperties";
      this.grpProperties.Size = new System.Drawing.Size(256, 304);
      this.grpProperties.TabIndex = 2;
      this.grpProperties.TabStop = false;
      this.grpProperties.Text = "Properties";
      this.propertyGrid.CommandsActiveLinkColor = SystemColors.ActiveCaption;
      this.propertyGrid.CommandsDisabledLinkColor = SystemColors.ControlDark;
      this.propertyGrid.CommandsLinkColor = SystemColors.ActiveCaption;
      this.propertyGrid.LineColor = SystemColors.Control;
      this.propertyGrid.Location = new System.Drawing.Point(12, 20);
      this.propertyGrid.Name = "grid";
      this.propertyGrid.PropertySort = PropertySort.Alphabetical;
      this.propertyGrid.Size = new System.Drawing.Size(232, 272);
      this.propertyGrid.TabIndex = 0;
      this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
      this.btnFetchData.Location = new System.Drawing.Point(172, 76);
      this.btnFetchData.Name = "btnFetchData";
      this.btnFetchData.Size = new System.Drawing.Size(95, 23);
      this.btnFetchData.TabIndex = 5;
      this.btnFetchData.Text = "Fetch Data";
      this.btnFetchData.UseVisualStyleBackColor = true;
      this.btnFetchData.Click += new EventHandler(this.btnFetchData_Click);
      this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(556, 353);
      this.Controls.Add(this.grpProperties);
      this.Controls.Add(this.grpColumns);
      this.Name = "GridControlColumnEditor";
      this.Text = "Columns Editor";
      this.FormClosed += new FormClosedEventHandler(this.ColumnEditorForm_FormClosed);
      this.Controls.SetChildIndex(this.btnCancel, 0);
      this.Controls.SetChildIndex(this.btnOk, 0);
      this.Controls.SetChildIndex(this.grpColumns, 0);
      this.Controls.SetChildIndex(this.grpProperties, 0);
      this.grpColumns.ResumeLayout(false);
      this.grpProperties.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
