using System.Collections.Generic;

namespace FastReport.Format
{
    /// <summary>
    /// The formats of a text object's expressions, in order.
    /// </summary>
    public class FormatCollection : List<FormatBase>
    {
    }
}
