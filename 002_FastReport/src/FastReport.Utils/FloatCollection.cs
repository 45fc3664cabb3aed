using System.Collections.Generic;

namespace FastReport.Utils
{
    /// <summary>
    /// A list of float values (guide lines, column positions).
    /// </summary>
    public class FloatCollection : List<float>
    {
    }
}
