/*
 * Property grid that adds EventsTab from PropertyGridTabs and opens on it; its base has already
 * removed the built-in properties tab.
 */
using System;
using System.Windows.Forms;

namespace AltPropertyTabs
{
  internal class SecondaryPropertyGrid : PropertyGridStyling.StyledPropertyGrid
  {
    /// <summary>
    /// PropertyGrid shows this tab type first, so this grid opens on the events view.
    /// </summary>
    protected override Type DefaultTabType {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get {
                return typeof (PropertyGridTabs.EventsTab);
            }
        }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public SecondaryPropertyGrid() : base()
    {
      this.PropertyTabs.AddTabType(typeof (PropertyGridTabs.EventsTab));
        }
  }
}
