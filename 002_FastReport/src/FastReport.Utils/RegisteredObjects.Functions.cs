using System.Collections.Generic;
using System.Reflection;

namespace FastReport.Utils
{
    partial class RegisteredObjects
    {
        /// <summary>
        /// Gets the report functions that expressions may call by name, as the data dictionary lists them:
        /// the public static methods of <see cref="StdFunctions"/>.
        /// </summary>
        public static List<MethodInfo> Functions { get; } = new List<MethodInfo>(typeof(StdFunctions).GetMethods(BindingFlags.Public | BindingFlags.Static));
    }
}
