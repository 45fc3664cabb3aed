/*
 * Opens the display format dialog for the objects selected in the report designer. A format
 * applier gathers the current selection, and its first object seeds the dialog. On OK the formats
 * are applied to the selection and the designer is marked modified. The property value itself is
 * always returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using FastReport.Design;
using Localization4;

namespace FormatEditors
{
  /// <summary>
  /// The display format editor.
  /// </summary>
  internal class FormatEditor : UITypeEditor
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
      // A multi-selection arrives as an object array, and its first element provides the report.
      FastReport.Report report = context.Instance is FastReport.Base ?
        (context.Instance as FastReport.Base).Report :
        (((object[])context.Instance)[0] as FastReport.Base).Report;
      CellFormatApplier applier = new CellFormatApplier(report.Designer);
      applier.Update();
      using (FormatEditorDialog form = new FormatEditorDialog())
      {
        form.SetTextObject(applier.First);
        if (form.ShowDialog() == DialogResult.OK)
        {
          applier.SetFormats(form.Formats);
          report.Designer.SetModified(null, StringTable.Get(15806));
        }
      }
      return Value;
    }
    #endregion // Public Methods
  }
}
