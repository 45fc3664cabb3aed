/*
 * Lets a report component pick a reference to another component of the same type on its own band,
 * from a resizable drop-down list. The list is filled from the component's band and the current
 * value is preselected. Any click on the list closes it through ccList_Click, and the picked
 * component is then returned. The drop-down size is remembered in a static field across openings.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace FastReport.TypeEditors
{
  /// <summary>
  /// Band component reference editor.
  /// </summary>
  public class BandComponentRefEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;

    #endregion // Fields

    #region Private Methods

    private void ccList_Click(object sender, EventArgs e)
    {
      service.CloseDropDown();
    }

    #endregion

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
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, 
      object Value)
    {
      // Other instances, multi-selection arrays among them, get the value back unchanged.
      if (context != null && context.Instance is FastReport.ReportComponentBase)
      {
        service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        ComponentReferencePickers.ComponentReferencePicker ccList = new ComponentReferencePickers.ComponentReferencePicker();
        ccList.FillComponents((context.Instance as ReportComponentBase).Band,
          context.Instance.GetType(), context.Instance);
        if (Value != null)
          ccList.SelectedIndex = ccList.Items.IndexOf(Value);
        ccList.Click += new EventHandler(ccList_Click);
        if (size.Width > 0)
          ccList.Size = size;
        service.DropDownControl(ccList);
        size = ccList.Size;
        return ccList.GetSelectedComponent();
      }

      return Value;
    }

    #endregion // Public Methods
    /// <summary>
    /// Shared by all instances; a zero width means no size has been remembered yet.
    /// </summary>
    static Size size = new Size(0, 0);
  }
}
