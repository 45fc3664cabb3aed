/*
 * Lets the user edit a relation as pairs of parent and child column names, one pair per docked
 * row, each row offering the columns of two shared data sources. The outer panel owns the row list
 * and pushes each data source change to every row, which refills its combo boxes. The add and
 * remove buttons of a row call back into the outer panel through the row's Parent, so rows work
 * only while they are child controls of this panel. The panel's height follows the sum of its
 * rows' heights, so an enclosing layout grows and shrinks with it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DataRelationEditor
{
  internal class RelationEditorPanel : Panel
  {
    /// <summary>
    /// Rows in visual order from top to bottom. It is created in the constructor, before any data
    /// source setter or column getter can iterate it.
    /// </summary>
    private List<RelationRow> rows;
    private FastReport.Data.DataSourceBase parentDataSource;
    private FastReport.Data.DataSourceBase childDataSource;

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FastReport.Data.DataSourceBase ParentDataSource
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.parentDataSource;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.parentDataSource = value;
        // Each row refills its parent combo from the new source, so existing parent choices lose
        // their item lists.
        this.rows.ForEach((Action<RelationRow>) (p => p.ParentDataSource = value));
      }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public FastReport.Data.DataSourceBase ChildDataSource
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.childDataSource;
      [MethodImpl(MethodImplOptions.NoInlining)] set
      {
        this.childDataSource = value;
        this.rows.ForEach((Action<RelationRow>) (p => p.ChildDataSource = value));
      }
    }

        /// <summary>
        /// Each array is filtered on its own, so the Nth parent and child entries come from the
        /// same row only when no row has exactly one side empty.
        /// </summary>
        public string[] ParentColumns
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.rows.Select<RelationRow, string>((Func<RelationRow, string>) (p => p.GetParentColumn())).Where<string>((Func<string, bool>) (x => !string.IsNullOrEmpty(x))).ToArray<string>();
    }

        public string[] ChildColumns
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get => this.rows.Select<RelationRow, string>((Func<RelationRow, string>) (p => p.GetChildColumn())).Where<string>((Func<string, bool>) (x => !string.IsNullOrEmpty(x))).ToArray<string>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateHeight() => this.Height = this.rows.Sum<RelationRow>((Func<RelationRow, int>) (p => p.Height));

    [MethodImpl(MethodImplOptions.NoInlining)]
    private RelationRow InsertRow(RelationRow a)
    {
      // Copying both sources here fills the new row's combo boxes at once.
      RelationRow dest = new RelationRow()
      {
        ParentDataSource = this.ParentDataSource,
        ChildDataSource = this.ChildDataSource
      };
      if (a == null)
        this.rows.Add(dest);
      else
        this.rows.Insert(this.rows.IndexOf(a) + 1, dest);
      this.Controls.Add((Control) dest);
      // Top-docked controls are laid out from the highest child index down, so index 0 sits
      // lowest. Taking a's index pushes a up by one, which places the new row directly under a.
      this.Controls.SetChildIndex((Control) dest, a == null ? 0 : this.Controls.IndexOf((Control) a));
      // The row's layout uses fixed pixel values, so it is scaled by the panel's DPI multiplier in
      // both directions.
      dest.Scale(new System.Drawing.SizeF(FastReport.Utils.UIUtils.DpiMultiplier((Control) this), FastReport.Utils.UIUtils.DpiMultiplier((Control) this)));
      FastReport.Utils.UIUtils.CheckRTL((Control) dest);
      // Runs after scaling so images and item heights match the row's device.
      dest.LoadButtonImages();
      dest.Focus();
      this.UpdateHeight();
      return dest;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RemoveRow(RelationRow a)
    {
      if (this.rows.Count > 1)
      {
        this.rows.Remove(a);
        // Disposing the row also detaches it from this panel's Controls, so no separate
        // Controls.Remove is needed.
        a.Dispose();
        this.UpdateHeight();
      }
      else
      {
        a.SetParentColumn((string) null);
        a.SetChildColumn((string) null);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddRelation(string a, string b)
    {
      RelationRow row = this.InsertRow((RelationRow) null);
      row.SetParentColumn(a);
      row.SetChildColumn(b);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void EnsureRow()
    {
      if (this.rows.Count != 0)
        return;
      this.AddRelation("", "");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RefreshRows() => this.rows.ForEach((Action<RelationRow>) (p => p.LoadButtonImages()));

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RelationEditorPanel()
    {
      this.rows = new List<RelationRow>();
      this.Size = new System.Drawing.Size(445, 150);
    }

    private class RelationRow : Panel
    {
      private ComboBox cbParentColumn;
      private ComboBox cbChildColumn;
      private Button btnAdd;
      private Button btnRemove;
      private FastReport.Data.DataSourceBase parentDataSource;
      private FastReport.Data.DataSourceBase childDataSource;

      /// <summary>
      /// Returns null when the row is not hosted directly in a RelationEditorPanel, and the button
      /// handlers would then fail.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private RelationEditorPanel GetEditor() => this.Parent as RelationEditorPanel;

      public FastReport.Data.DataSourceBase ParentDataSource
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get => this.parentDataSource;
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          this.parentDataSource = value;
          this.FillColumns(value, this.cbParentColumn);
        }
      }

      public FastReport.Data.DataSourceBase ChildDataSource
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get => this.childDataSource;
        [MethodImpl(MethodImplOptions.NoInlining)] set
        {
          this.childDataSource = value;
          this.FillColumns(value, this.cbChildColumn);
        }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public string GetParentColumn() => this.cbParentColumn.Text;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetParentColumn(string a) => this.cbParentColumn.Text = a;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public string GetChildColumn() => this.cbChildColumn.Text;

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void SetChildColumn(string a) => this.cbChildColumn.Text = a;

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void FillColumns(FastReport.Data.DataSourceBase a, ComboBox b)
      {
        b.Items.Clear();
        if (a == null)
          return;
        foreach (FastReport.Data.Column column in a.Columns)
          b.Items.Add((object) column.Alias);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void btnAdd_Click(object a, EventArgs b) => this.GetEditor().InsertRow(this);

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void btnRemove_Click(object a, EventArgs b) => this.GetEditor().RemoveRow(this);

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void cbParentColumn_DrawItem(object a, DrawItemEventArgs b)
      {
        b.DrawBackground();
        // A negative index means there is no item to paint, so only the background is drawn.
        if (b.Index < 0)
          return;
        FastReport.Data.Column column = this.ParentDataSource.Columns[b.Index];
        FastReport.Utils.UIUtils.DrawImageAndText((Control) this, b, FastReport.Utils.UIUtils.GetImage((Control) this, column.GetImageIndex()), column.Alias);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void cbChildColumn_DrawItem(object a, DrawItemEventArgs b)
      {
        b.DrawBackground();
        if (b.Index < 0)
          return;
        FastReport.Data.Column column = this.ChildDataSource.Columns[b.Index];
        FastReport.Utils.UIUtils.DrawImageAndText((Control) this, b, FastReport.Utils.UIUtils.GetImage((Control) this, column.GetImageIndex()), column.Alias);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void LoadButtonImages()
      {
        // The images are looked up by index through UIUtils for this control.
        this.btnAdd.Image = FastReport.Utils.UIUtils.GetImage((Control) this, 213);
        this.btnRemove.Image = FastReport.Utils.UIUtils.GetImage((Control) this, 51);
        // The logical height of 16 is converted for the current device, so both combos list items
        // at the same scaled height.
        this.cbParentColumn.ItemHeight = this.cbChildColumn.ItemHeight = FastReport.Utils.UIUtils.LogicalToDevice((Control) this, 16);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public RelationRow()
      {
        this.Dock = DockStyle.Top;
        this.Height = 27;
        this.cbParentColumn = new ComboBox();
        this.cbParentColumn.DrawMode = DrawMode.OwnerDrawFixed;
        // DropDownList lets the user only pick listed aliases, not type a column name.
        this.cbParentColumn.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbParentColumn.Location = new System.Drawing.Point(3, 3);
        this.cbParentColumn.Size = new System.Drawing.Size(175, 21);
        this.cbParentColumn.DrawItem += new DrawItemEventHandler(this.cbParentColumn_DrawItem);
        this.cbChildColumn = new ComboBox();
        this.cbChildColumn.DrawMode = DrawMode.OwnerDrawFixed;
        this.cbChildColumn.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cbChildColumn.Location = new System.Drawing.Point(190, 3);
        this.cbChildColumn.Size = new System.Drawing.Size(175, 21);
        this.cbChildColumn.DrawItem += new DrawItemEventHandler(this.cbChildColumn_DrawItem);
        this.btnAdd = new Button();
        this.btnAdd.FlatStyle = FlatStyle.Flat;
        this.btnAdd.FlatAppearance.BorderSize = 0;
        this.btnAdd.Location = new System.Drawing.Point(372, 2);
        this.btnAdd.Size = new System.Drawing.Size(23, 23);
        this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
        this.btnRemove = new Button();
        this.btnRemove.FlatStyle = FlatStyle.Flat;
        this.btnRemove.FlatAppearance.BorderSize = 0;
        this.btnRemove.Location = new System.Drawing.Point(394, 2);
        this.btnRemove.Size = new System.Drawing.Size(23, 23);
        this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
        this.Controls.Add((Control) this.btnRemove);
        this.Controls.Add((Control) this.btnAdd);
        this.Controls.Add((Control) this.cbChildColumn);
        this.Controls.Add((Control) this.cbParentColumn);
      }
    }
  }
}
