/*
 * Picks a data column name for a report object from a resizable drop-down tree that shows the data
 * sources, relations and columns of the report dictionary. The current value is preselected by
 * name. The drop-down closes only when a leaf column or a node with no tag is clicked, so data
 * sources and columns that have child columns can be expanded without closing it. The chosen item
 * string is returned, and the drop-down size persists in a static field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace FastReport.TypeEditors
{
  /// <summary>
  /// The <b>DataColumn</b> editor.
  /// </summary>
  public class DataColumnEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;
    static Size size = new Size(0, 0);

    #endregion // Fields

    #region Private Methods

    private void tv_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      // Because && binds tighter than ||, the test reads as (a column that is not a data source
      // and has no child columns) or (no tag).
      if (e.Node.Tag is Data.Column && !(e.Node.Tag is Data.DataSourceBase) &&
        (e.Node.Tag as Data.Column).Columns.Count == 0 || e.Node.Tag == null)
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
      if (context != null && context.Instance is Base)
      {
        Base baseObject = context.Instance as Base;
        Controls.DataTreeView tv = new Controls.DataTreeView();
        tv.BorderStyle = System.Windows.Forms.BorderStyle.None;
        tv.ShowRelations = true;
        tv.ShowColumns = true;
        tv.ShowEnabledOnly = true;
        tv.ShowNone = true;
        tv.CreateNodes(baseObject.Report.Dictionary);
        // The value is cast to string, so the property holds the column as text.
        tv.SelectedItem = (string)Value;
        tv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(tv_NodeMouseClick);
        if (size.Width > 0)
          tv.Size = size;
        service.DropDownControl(tv);
        size = tv.Size;
        return tv.SelectedItem;
      }

      return Value;
    }

    #endregion
  }
}
