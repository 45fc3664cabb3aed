/*
 * Opens the modal expression editor for a string property of a report object and returns the
 * edited text; when no report can be found, the value is returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace FastReport.TypeEditors
{
  /// <summary>
  /// The expression editor.
  /// </summary>
  public class ExpressionEditor : UITypeEditor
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
      string expression = (string)Value;
      // A null context, or an instance that is not a report object, yields no report.
      Report report = context != null && context.Instance is Base ? (context.Instance as Base).Report : null;
      if (report != null)
        return FastReport.Utils.Editors.EditExpression(report, expression);
      return Value;
    }
    #endregion // Public Methods
  }
}
