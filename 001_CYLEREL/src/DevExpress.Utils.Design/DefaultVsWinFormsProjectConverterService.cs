/*
 * Adds a fixed set of DevExpress assemblies to the host's Visual Studio project references, and
 * reports whether that project already has DevExpress references. The assembly list is built once
 * per instance, while the project is looked up only when it is first needed.
 */
using System;
using System.Reflection;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using EnvDTE;

namespace DevExpress.Utils.Design {
    internal sealed class DefaultVsWinFormsProjectConverterService : IVsWinFormsProjectConverterService {
        private readonly IServiceProvider host;
        private readonly Assembly[] assemblies;
        private readonly Lazy<Project> projectLazy;

        public DefaultVsWinFormsProjectConverterService(IServiceProvider host) {
            this.host = host;
            // The project lookup is deferred until the first IsDevExpressProject call, and Lazy
            // returns that same project on every later call.
            projectLazy = new Lazy<Project>(() => DTEUtils.GetProject(host, true));
            assemblies = BuildAssemblyList();
        }

        void IVsWinFormsProjectConverterService.ToDevExpressProject() {
            try {
                // Any exception from adding a reference is caught and dropped. The assemblies
                // after the failing one are skipped, and the caller sees no error.
                Array.ForEach(assemblies, x => DTEHelper.AddAssemblyToReferences(x.GetName(), false));
            }
            catch {
            }
        }
        bool IVsWinFormsProjectConverterService.IsDevExpressProject() {
            return DTEUtils.ContainsDevExpressReferences(projectLazy.Value);
        }

        private static Assembly[] BuildAssemblyList() {
            return new Assembly[] {
                typeof(IListAdapter).Assembly,
                typeof(PanelControl).Assembly,
                typeof(BaseEdit).Assembly,
                typeof(BarManager).Assembly
            };
        }
    }
}
