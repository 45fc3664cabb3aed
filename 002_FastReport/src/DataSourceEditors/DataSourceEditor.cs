/*
 * Provides a resizable drop-down for choosing the data source of a report object in a property
 * grid. EditValue builds a data tree from the report dictionary and preselects the current source
 * by its full alias. It then blocks in DropDownControl until tv_NodeMouseClick closes the
 * drop-down, which happens on a click on a data source node or on a node with no tag. The last
 * drop-down size is kept in a static field, so later openings reuse it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace DataSourceEditors
{
  /// <summary>
  /// Data source base property editor.
  /// </summary>
  internal class DataSourceEditor : UITypeEditor
  {
    #region Fields

    /// <summary>
    /// Set on each EditValue call so the click handler can close the drop-down that call opened.
    /// </summary>
    private IWindowsFormsEditorService service;
    /// <summary>
    /// Shared by all instances of this editor; a zero width means no size has been remembered yet.
    /// </summary>
    static Size size = new Size(0, 0);

    #endregion // Fields

    #region Private Methods

    private void tv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      // Clicks on other nodes leave the drop-down open, so they can be expanded; a node with no
      // tag closes it as well.
      if (e.Node.Tag is FastReport.Data.DataSourceBase || e.Node.Tag == null)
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
      if (context != null && context.Instance != null)
      {
        FastReport.Base baseObject = context.Instance as FastReport.Base;
        // When several objects are selected, Instance is an object array, and its first element
        // supplies the report.
        if (baseObject == null)
          baseObject = ((object[])context.Instance)[0] as FastReport.Base;
        FastReport.Controls.DataTreeView tv = new FastReport.Controls.DataTreeView();
        tv.BorderStyle = System.Windows.Forms.BorderStyle.None;
        tv.ShowColumns = false;
        tv.ShowEnabledOnly = true;
        tv.ShowNone = true;
        tv.CreateNodes(baseObject.Report.Dictionary);
        // A null value is passed to the tree as an empty string.
        tv.SelectedItem = (Value == null ? "" : (Value as FastReport.Data.DataSourceBase).GetFullAlias());
        tv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tv_NodeMouseClick);
        if (size.Width > 0)
          tv.Size = size;
        // Blocks until the drop-down closes; the size is read afterwards so a resize made by the
        // user carries over to the next opening.
        service.DropDownControl(tv);
        size = tv.Size;
        return tv.SelectedNode.Tag as FastReport.Data.DataSourceBase;
      }

      return Value;
    }

    #endregion // Public Methods
  }
}
