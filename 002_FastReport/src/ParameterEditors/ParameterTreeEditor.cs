/*
 * Picks a report parameter name from a resizable drop-down tree that lists only the parameters of
 * the report dictionary plus a none entry. The current name is preselected. A mouse selection of a
 * parameter node, or of any node that is first among its siblings, closes the drop-down through
 * treeView_AfterSelect. The selected item string is returned, and the drop-down size is kept in a
 * static field across openings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace ParameterEditors
{
  /// <summary>
  /// Parameter editor.
  /// </summary>
  internal class ParameterTreeEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;
    static Size size = new Size(0, 0);

    #endregion // Fields

    #region Private Methods

    void treeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Only mouse selections count, so the programmatic preselection and keyboard navigation
      // leave the drop-down open.
      if (e.Action == TreeViewAction.ByMouse)
        if (e.Node.Tag is FastReport.Data.Parameter || e.Node.Index == 0)
          service.CloseDropDown();
    }
    #endregion // Private Methods

    #region Public Methods

    /// <inheritdoc/>
    public override bool IsDropDownResizable
    {
      get { return true; }
    }

    /// <inheritdoc/>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    /// <inheritdoc/>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
    {

      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      // With several objects selected, the instance is an object array and its first element is
      // used.
      FastReport.Base baseObj = context.Instance is FastReport.Base ? context.Instance as FastReport.Base : ((object[])context.Instance)[0] as FastReport.Base;
      // Without a report there is no dictionary to list, so the value is returned as is.
      if (baseObj != null && baseObj.Report != null)
      {
        FastReport.Controls.DataTreeView treeView = new FastReport.Controls.DataTreeView();
        treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
        treeView.ShowDataSources = false;
        treeView.ShowRelations = false;
        treeView.ShowColumns = false;
        treeView.ShowNone = true;
        treeView.ShowVariables = false;
        treeView.ShowParameters = true;
        treeView.ShowTotals = false;
        treeView.CreateNodes(baseObj.Report.Dictionary);
        treeView.SelectedItem = (string)Value;
        treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);
        if (size.Width > 0)
          treeView.Size = size;
        service.DropDownControl(treeView);
        size = treeView.Size;
        // The returned value is the name string held by the tree, matching the string cast used
        // for preselection.
        return treeView.SelectedItem;
      }
      return Value;
    }
    #endregion // Public Methods
  }
}
