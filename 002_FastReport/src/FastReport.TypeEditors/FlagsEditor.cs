/*
 * Edits a flags enum value in a drop-down checked list. The list is loaded from the current enum
 * value, and once the drop-down closes the combined checked value is returned.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace FastReport.TypeEditors
{
  /// <summary>
  /// Flags editor.
  /// </summary>
  public class FlagsEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;

    #endregion

    #region Public Methods

    /// <inheritdoc/>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    /// <inheritdoc/>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
    {
      service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
      EnumCheckedList.EnumCheckedListBox control = new EnumCheckedList.EnumCheckedListBox();
      // A value that is not an Enum is passed in as null.
      control.LoadEnumType(Value as Enum);
      service.DropDownControl(control);
      return control.GetCheckedValue();
    }
    #endregion
  }
}
