using System.Collections.Generic;

namespace FastReport.Design
{
    /// <summary>
    /// The objects selected in the designer.
    /// </summary>
    public class SelectedObjectCollection : List<Base>
    {
    }
}
