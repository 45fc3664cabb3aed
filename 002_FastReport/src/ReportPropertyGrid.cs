/*
 * Property grid whose one added tab, and the tab it opens on, is PropertiesTab from
 * PropertyGridTabs.
 */
using System;
using System.Windows.Forms;

namespace ReportPropertyTabs
{
  internal class ReportPropertyGrid : PropertyGridStyling.StyledPropertyGrid
  {
    protected override Type DefaultTabType {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
                return typeof (PropertyGridTabs.PropertiesTab);
            }
        }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ReportPropertyGrid() : base()
    {
      // The base constructor has already removed the built-in properties tab, so this registers
      // the replacement as the grid's tab.
      this.PropertyTabs.AddTabType(typeof (PropertyGridTabs.PropertiesTab));
        }
  }
}
