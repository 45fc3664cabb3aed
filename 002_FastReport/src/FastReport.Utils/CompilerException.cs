using System;

namespace FastReport.Utils
{
    /// <summary>
    /// The error thrown when the report script or an expression doesn't compile.
    /// </summary>
    public class CompilerException : Exception
    {
        /// <summary>
        /// Initializes the exception with the compiler's message.
        /// </summary>
        public CompilerException(string message) : base(message)
        {
        }
    }
}
