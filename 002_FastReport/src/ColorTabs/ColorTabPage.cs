/*
 * Defines the base page for the colour picker, whose default SelectColor accepts no colour and
 * whose DPI update does nothing.
 */
namespace ColorTabs
{
  internal class ColorTabPage : System.Windows.Forms.UserControl
  {
    public virtual bool SelectColor(System.Drawing.Color color)
    {
      return false;
    }

    public virtual void UpdateDpiDependencies(System.Windows.Forms.Control parent)
    {
    }

    public ColorTabPage()
    {
    }
  }
}
