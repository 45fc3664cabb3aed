/*
 * Shows a popup holding a data tree so a user can pick an item from a report's dictionary. The
 * constructor wraps the tree in a control host that becomes the popup's only item. BindReport
 * fills the tree's nodes, and ResizeTree sets its size. Each time the popup opens, it takes its
 * font and images from the owner control, if one is set. When a selection counts as a choice, the
 * popup closes and then calls the registered handlers, which can read Column.
 */
using FastReport;
using FastReport.Utils;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using FastReport.Controls;
using System.Drawing;
using FastReport.Data;

namespace DataTreeDialogs
{
  internal class DataTreeDropDown : ToolStripDropDown
  {
    #region Fields
    private ToolStripControlHost host;
    private DataTreeView tree;
    private EventHandler onItemChosen;
    private Control owner;
    #endregion

    #region Events
    /// <summary>
    /// Adds a handler that fires every time an item is chosen.
    /// </summary>
    public void AddItemChosen(EventHandler value)
    {
      // Delegate.Combine keeps earlier handlers, so adding the same handler twice makes it fire
      // twice.
      onItemChosen = (EventHandler)Delegate.Combine(onItemChosen, value);
    }

    /// <summary>
    /// Removes a handler added by <see cref="AddItemChosen"/>.
    /// </summary>
    public void RemoveItemChosen(EventHandler value)
    {
      // Removing a handler that was never added leaves the list unchanged.
      onItemChosen = (EventHandler)Delegate.Remove(onItemChosen, value);
    }
    #endregion

    #region Properties
    public Control GetOwner()
    {
      return owner;
    }

    public void SetOwner(Control value)
    {
      owner = value;
    }

    public DataTreeView GetTreeView()
    {
      return tree;
    }

    public DataSourceBase DataSource
    {
      get { return tree.DataSource; }
      set { tree.DataSource = value; }
    }

    public string Column
    {
      get { return tree.SelectedItem; }
      set { tree.SelectedItem = value; }
    }
    #endregion

    #region Private Methods
    private void tree_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // A data column counts as a choice, and so does a node whose Tag is null; any other
      // selection leaves the popup open.
      if (tree.SelectedItemType == FastReport.Controls.DataTreeSelectedItemType.DataColumn || (e.Node != null && e.Node.Tag == null))
      {
        // Closing comes before the handlers run, so they see the popup already hidden.
        Close();
        onItemChosen?.Invoke(this, EventArgs.Empty);
      }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Creates nodes on the base of dictionary.
    /// </summary>
    /// <param name="report"></param>
    public void BindReport(Report report)
    {
      // The nodes come from report.Dictionary, so a null report throws here.
      tree.CreateNodes(report.Dictionary);
    }

    /// <summary>
    /// Sets the dropdown size.
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public void ResizeTree(int width, int height)
    {
      // Two pixels come off the width: ResizeTree(200, 250) gives a tree of 198 by 250.
      tree.Size = new Size(width - 2, height);
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Sets the drop down list options.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnOpening(CancelEventArgs e)
    {
      base.OnOpening(e);
      // With no owner, the tree keeps the constructor's default font and gets no image list.
      if (GetOwner() != null)
      {
        tree.Font = GetOwner().Font;
        tree.ImageList = UIUtils.GetImages(GetOwner());
      }
    }
    #endregion

    #region Constructors
    public DataTreeDropDown()
    {
      tree = new DataTreeView();
      tree.Size = new Size(200, 250);
      tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
      tree.HideSelection = false;
      tree.ShowEnabledOnly = true;
      tree.ShowNone = true;
      tree.ShowRelations = true;
      tree.ShowVariables = false;
      tree.ShowParameters = false;
      tree.Font = DrawUtils.DefaultFont;
      tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);

      // The tree is shown only through this host, which is the popup's single item.
      host = new ToolStripControlHost(tree);
      Items.Add(host);
    }
    #endregion
  }
}
