using System.Windows.Forms;

namespace FastReport.Controls
{
    /// <summary>
    /// The tree of data items (data sources, columns, functions, variables) the editors insert from.
    /// </summary>
    public class DataTreeView : TreeView
    {
    }
}
