/*
 * Chooses the report page a subreport object points to, from a resizable drop-down list of the
 * report's components. Pages that hold a selected subreport are removed from the list, and so are
 * the pages that hold the subreports enclosing those pages, up the whole chain. This keeps a
 * subreport from pointing at a page it sits in. A click closes the list through ccList_Click; the
 * chosen page is returned, or the old value when no page was picked. The drop-down size persists
 * in a static field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using FastReport;

namespace SubreportEditors
{
  /// <summary>
  /// The subreport property editor.
  /// </summary>
  internal class SubreportEditor : UITypeEditor
  {
    #region Fields

    private IWindowsFormsEditorService service;
    static Size size = new Size(0, 0);

    #endregion // Fields

    #region Private Methods

    void ccList_Click(object sender, EventArgs e)
    {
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
      if (context != null && context.Instance != null )
      {
        service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        SubreportObject ss = context.Instance as SubreportObject;
        // A single object is wrapped in an array, so the loop below handles single and multiple
        // selection alike.
        object[] selected = context.Instance as object[] ?? new object[] { ss };
        if (ss == null)
          ss = Array.Find(selected, o => o is SubreportObject) as SubreportObject;
        if (ss == null)
          return Value;
        ComponentReferencePickers.ComponentReferencePicker ccList = new ComponentReferencePickers.ComponentReferencePicker();
        // Candidates are the report's components of the edited property's type.
        ccList.FillComponents(ss.Report, context.PropertyDescriptor.PropertyType, null);
        foreach (object o in selected)
        {
          SubreportObject Obj = o as SubreportObject;
          while (Obj != null) 
          {
            if (ccList.Items.Contains(Obj.Page))
              ccList.Items.Remove(Obj.Page);
            // Moves up to the subreport recorded on this page, and stops when there is none.
            Obj = (Obj.Page as ReportPage).Subreport;
          }
        }
        if (Value != null)
          ccList.SelectedIndex = ccList.Items.IndexOf(Value);
        ccList.Click += new EventHandler(ccList_Click);
        if (size.Width > 0)
          ccList.Size = size;
        service.DropDownControl(ccList);
        size = ccList.Size;
        ReportPage res = ccList.GetSelectedComponent() as ReportPage;
        // No selection, or a selection that is not a page, keeps the old value.
        if(res == null)
          return Value;
        return res;
      }

      return Value;
    }
    #endregion // Public Methods
  }
}
