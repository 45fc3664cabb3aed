/*
 * Shows an angle selector drop-down with its back-angle part hidden, seeds it with the current
 * integer value, and returns the angle the selector holds once the drop-down closes.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace FastReport.TypeEditors
{
  /// <summary>
  /// Angle editor.
  /// </summary>
  public class AngleEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;

    #endregion // Fields

    #region Public Methods

    /// <inheritdoc/>
    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    /// <inheritdoc/>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
    {
      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      AngleSelectors.AngleSelector form = new AngleSelectors.AngleSelector();
      form.ShowBackAngle(false);
      // The value is unboxed straight to int, so the edited property must hold an int.
      form.Angle = (int)Value;
      // No handler closes the drop-down here; the call returns only once the drop-down is closed.
      service.DropDownControl(form);
      return form.Angle;
    }
    #endregion // Public Methods

  }
}
