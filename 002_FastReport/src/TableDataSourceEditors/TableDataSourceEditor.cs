/*
 * Opens the table data source dialog for a TableDataSource instance, showing the panel with index
 * 1 and with its page control enabled. When the dialog ends with OK the report designer is marked
 * modified. Whatever the result, the property value itself is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using FastReport.Data;
using Localization4;
using TableDataSourceDialogs;

namespace TableDataSourceEditors
{
  /// <summary>
  /// The table data source editor.
  /// </summary>
  internal class TableDataSourceEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;

    #endregion // Fields

    #region Public Methods

    /// <inheritdoc/>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    /// <inheritdoc/>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
    {
      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      // Any other instance, a multi-selection array included, skips the dialog.
      TableDataSource table = context.Instance as TableDataSource;
      if (table != null)
      {
        using (TableDataSourceDialog form = new TableDataSourceDialog(table))
        {
          form.VisiblePanelIndex = 1;
          form.PageControl.Enabled = true;
          if (form.ShowDialog() == DialogResult.OK)
            table.Report.Designer.SetModified(null, StringTable.Get(15806));
        }
      }
      return Value;
    }
    #endregion // Public Methods
  }
}
