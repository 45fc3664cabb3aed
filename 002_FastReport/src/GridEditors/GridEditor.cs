/*
 * Opens the modal column editor for a grid control, which the dialog receives through Grid, and
 * marks the report designer as modified when the dialog ends with OK. The property value passed in
 * is always returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using FastReport.Dialog;
using ColumnEditorDialogs;
using Localization4;

namespace GridEditors
{
  /// <summary>
  /// The grid columns editor.
  /// </summary>
  internal class GridEditor : UITypeEditor
  {
    #region Public Methods

    /// <inheritdoc/>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    /// <inheritdoc/>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
    {
      // A null context, or any instance other than a grid control, skips the dialog.
      if (context != null && context.Instance is GridControl)
      {
        using (ColumnEditorForm form = new ColumnEditorForm())
        {
          form.Grid = context.Instance as GridControl;
          if (form.ShowDialog() == DialogResult.OK)
            (context.Instance as GridControl).Report.Designer.SetModified(null, StringTable.Get(15806));
        }
      }
      return Value;
    }
    #endregion // Public Methods
  }
}
