/*
 * Offers a drop-down list of .NET types for a Type-valued property. The current Type is
 * preselected and the list is scaled for the host's device settings. The first change of selection
 * closes the drop-down through cbTypes_SelectedIndexChanged. The item selected at that moment is
 * returned.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace FastReport.TypeEditors
{
  /// <summary>
  /// The .NET type editor.
  /// </summary>
  public class DataTypeEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;

    #endregion // Fields

    #region Private Methods

    private void cbTypes_SelectedIndexChanged(object sender, EventArgs e)
    {
      service.CloseDropDown();
    }

    #endregion // Private Methods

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
        // A value that is not a Type becomes null here.
        Type val = Value as Type;
        TypeListControls.TypeListBox control = new TypeListControls.TypeListBox();
        control.BorderStyle = System.Windows.Forms.BorderStyle.None;
        // The preselection is set before the handler is attached, so it cannot close the drop-down
        // the moment it opens.
        control.SelectedItem = val;
        control.SelectedIndexChanged += new EventHandler(cbTypes_SelectedIndexChanged);
        // The editor service is passed through an as cast, so it arrives as a Control or as null.
        control.ApplyDeviceScaling(service as System.Windows.Forms.Control);
        service.DropDownControl(control);
        return control.SelectedItem;
    }
    #endregion // Public Methods
  }
}
