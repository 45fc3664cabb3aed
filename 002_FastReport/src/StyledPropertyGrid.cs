/*
 * Base property grid that sorts entries alphabetically, draws text with GDI and holds a UIStyle
 * value. It also removes the standard properties tab, so subclasses must add the tab they want
 * shown.
 */
using System.Windows.Forms;

namespace PropertyGridStyling
{
  internal class StyledPropertyGrid : PropertyGrid
  {
    /// <summary>
    /// Set and read only through Style; nothing here redraws the grid when it changes.
    /// </summary>
    private FastReport.Utils.UIStyle style;

    public FastReport.Utils.UIStyle Style {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
        return style;
            }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
                style = value;
            }
        }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public StyledPropertyGrid() : base()
    {
      // False selects GDI-based TextRenderer drawing instead of GDI+ for the grid's text.
      this.UseCompatibleTextRendering = false;
      this.PropertySort = PropertySort.Alphabetical;
      this.PropertyTabs.RemoveTabType(typeof (System.Windows.Forms.PropertyGridInternal.PropertiesTab));
        }
  }
}
