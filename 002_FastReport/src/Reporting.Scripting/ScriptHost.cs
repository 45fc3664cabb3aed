using FastReport;

namespace Reporting.Scripting
{
    /// <summary>
    /// Holds the compiled report script's instance for the report that runs it.
    /// </summary>
    internal class ScriptHost
    {
        /// <summary>
        /// The compiled script object. When it is null, ScriptMethodInvoker returns null without
        /// invoking anything.
        /// </summary>
        private object instance;

        /// <summary>
        /// Gets the report whose script this is.
        /// </summary>
        public Report Report { get; private set; }

        /// <summary>
        /// Returns the instance of the compiled ReportScript class.
        /// </summary>
        public object GetScriptInstance()
        {
            return instance;
        }

        /// <summary>
        /// Initializes the host of a report's script instance.
        /// </summary>
        public ScriptHost(Report report, object instance)
        {
            Report = report;
            this.instance = instance;
        }
    }
}
