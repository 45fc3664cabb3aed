using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using EnvDTE;
using Microsoft.VisualStudio.Designer.Interfaces;
using Microsoft.VisualStudio.Shell.Interop;

namespace DevExpress.Utils.Design {
	public class ResourceProjectHelper {
		readonly IServiceProvider serviceProvider;
		readonly Project project;
		public ResourceProjectHelper(IServiceProvider serviceProvider) {
			this.serviceProvider = serviceProvider;
			project = DTEUtils.GetProject(serviceProvider, false);
		}
		public string ActiveProjectPath {
			get { return project == null ? null : Path.GetDirectoryName(project.FullName) + Path.DirectorySeparatorChar; }
		}
		public CodeDomProvider CodeProvider {
			get {
				var provider = serviceProvider.GetService(typeof(SVSMDCodeDomProvider)) as IVSMDCodeDomProvider;
				return provider != null ? (CodeDomProvider)provider.CodeDomProvider : new Microsoft.CSharp.CSharpCodeProvider();
			}
		}
		public Dictionary<string, string> GetProjectResXFileNames() {
			var result = new Dictionary<string, string>();
			if(project == null)
				return result;
			foreach(string path in Directory.GetFiles(ActiveProjectPath, "*.resx", SearchOption.AllDirectories).OrderBy(x => x)) {
				string name = Path.GetFileName(path);
				if(!result.ContainsKey(name))
					result.Add(name, path);
			}
			return result;
		}
		public TextReader GetTextReader(string path) {
			return new StreamReader(path);
		}
		public TextWriter GetTextWriter(string path) {
			return new StreamWriter(path);
		}
		public void AddResXFileToProject(string path) {
			AddProjectItem("EmbeddedResource", path);
		}
		public string AddFileToProject(string fileName) {
			string folder = Path.Combine(ActiveProjectPath, "Resources");
			string path = Path.Combine(folder, Path.GetFileName(fileName));
			if(!string.Equals(Path.GetFullPath(fileName), path, StringComparison.OrdinalIgnoreCase)) {
				Directory.CreateDirectory(folder);
				File.Copy(fileName, path, true);
			}
			AddProjectItem("None", path);
			return path;
		}
		public Type FindProjResourceType() {
			var typeResolution = serviceProvider.GetService(typeof(ITypeResolutionService)) as ITypeResolutionService;
			if(typeResolution == null || project == null)
				return null;
			XDocument document = XDocumentHelper.Load(project.FullName);
			string rootNamespace = document.Descendants().Where(x => x.Name.LocalName == "RootNamespace").Select(x => x.Value).FirstOrDefault() ?? project.Name;
			return typeResolution.GetType(rootNamespace + ".Properties.Resources");
		}
		void AddProjectItem(string itemType, string path) {
			if(project == null)
				return;
			string include = path.Substring(ActiveProjectPath.Length);
			XDocument document = XDocumentHelper.Load(project.FullName);
			XNamespace ns = document.Root.GetDefaultNamespace();
			if(document.Descendants(ns + itemType).Any(x => (string)x.Attribute("Include") == include))
				return;
			document.Root.Add(new XElement(ns + "ItemGroup", new XElement(ns + itemType, new XAttribute("Include", include))));
			document.Save(project.FullName);
		}
	}
}
