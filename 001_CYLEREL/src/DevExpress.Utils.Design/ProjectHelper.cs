using System;
using System.Reflection;

namespace DevExpress.Utils.Design {
	public static class ProjectHelper {
		public static void EnsureAssemblyReference(IServiceProvider provider, string assemblyFullName) {
			if(DTEUtils.GetProject(provider, false) != null)
				DTEHelper.AddAssemblyToReferences(new AssemblyName(assemblyFullName), true);
		}
	}
}
