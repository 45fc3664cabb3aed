using System;
using System.Linq;
using System.Xml.Linq;
using EnvDTE;

namespace DevExpress.Utils.Design {
	internal static class DTEUtils {
		public static Project GetProject(IServiceProvider serviceProvider, bool throwIfNotFound) {
			var project = serviceProvider == null ? null : serviceProvider.GetService(typeof(Project)) as Project;
			if(project == null && throwIfNotFound)
				throw new InvalidOperationException("The designer host provides no project.");
			if(project != null)
				DTEHelper.ActiveProject = project;
			return project;
		}
		public static bool ContainsDevExpressReferences(Project project) {
			if(project == null)
				return false;
			var document = XDocumentHelper.Load(project.FullName);
			return document.Descendants()
				.Where(x => x.Name.LocalName.EndsWith("Reference", StringComparison.Ordinal))
				.Any(x => ((string)x.Attribute("Include") ?? string.Empty).StartsWith("DevExpress", StringComparison.OrdinalIgnoreCase));
		}
	}
}
