/*
 * Invokes a named method on the script instance held by a ScriptHost, finding it by reflection and
 * caching it after the first success. While the call runs, the report's script restrictions, if
 * set, are denied, and the deny is reverted afterwards.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;

namespace Reporting.Scripting
{
    internal class ScriptMethodInvoker
    {
        private string methodName;

        private MethodInfo method;

        private ScriptHost scriptHost;

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MethodName()
        {
            return methodName;
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMethodName(string value)
        {
            methodName = value;
        }

        /// <summary>
        /// Returns null when there is no host, no script instance or no instance method of that
        /// name, public or not. A failed lookup is not cached and is retried next time; once found,
        /// the cached method is used even if MethodName changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object InvokeMethod(object[] parameters)
        {
            if (scriptHost == null || scriptHost.GetScriptInstance() == null)
            {
                return null;
            }
            if (method == null)
            {
                method = ((object)scriptHost.GetScriptInstance()).GetType().GetMethod(MethodName(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null)
            {
                return null;
            }
            PermissionSet val = scriptHost.Report.ScriptRestrictions;
            if (val != null)
            {
                val.Deny();
            }
            // The finally block reverts the deny even when the invoked method throws, so the
            // restriction ends with this call.
            try
            {
                return method.Invoke(scriptHost.GetScriptInstance(), parameters);
            }
            finally
            {
                if (val != null)
                {
                    CodeAccessPermission.RevertDeny();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScriptMethodInvoker(ScriptHost host)
        {
            scriptHost = host;
        }
    }
}
