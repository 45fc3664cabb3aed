using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using EnvDTE;

namespace DevExpress.Utils.Design {
	internal static class DTEHelper {
		public static Project ActiveProject { get; set; }
		public static void AddAssemblyToReferences(AssemblyName assemblyName, bool copyLocal) {
			var project = ActiveProject;
			if(project == null)
				throw new InvalidOperationException("There is no active project.");
			var document = XDocumentHelper.Load(project.FullName);
			var ns = document.Root.GetDefaultNamespace();
			bool referenced = document.Descendants(ns + "Reference")
				.Any(x => string.Equals(((string)x.Attribute("Include") ?? string.Empty).Split(',')[0].Trim(), assemblyName.Name, StringComparison.OrdinalIgnoreCase));
			if(referenced)
				return;
			var reference = new XElement(ns + "Reference", new XAttribute("Include", assemblyName.FullName));
			if(assemblyName.CodeBase != null)
				reference.Add(new XElement(ns + "HintPath", new Uri(assemblyName.CodeBase).LocalPath));
			if(!copyLocal)
				reference.Add(new XElement(ns + "Private", "False"));
			document.Root.Add(new XElement(ns + "ItemGroup", reference));
			document.Save(project.FullName);
		}
	}
}
