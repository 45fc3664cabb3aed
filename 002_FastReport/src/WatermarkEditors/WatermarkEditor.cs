/*
 * Edits a watermark in a modal dialog with the apply-to-all check hidden. The current watermark is
 * handed to the form. Only on OK is the form's watermark read back and returned; on cancel the
 * watermark that was passed in is returned.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace WatermarkEditors
{
  /// <summary>
  /// The Watermark editor.
  /// </summary>
  internal class WatermarkEditor : UITypeEditor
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
      // A value that is not a Watermark becomes null and is handed to the form as such.
      FastReport.Watermark watermark = Value as FastReport.Watermark;
      using (WatermarkDialogs.WatermarkEditorForm form = new WatermarkDialogs.WatermarkEditorForm())
      {
        form.Watermark = watermark;
        form.HideApplyToAllCheck();
        if (form.ShowDialog() == DialogResult.OK)
        {
          watermark = form.Watermark;
        }
      }
        return watermark;
    }
    #endregion // Public Methods

  }
}
