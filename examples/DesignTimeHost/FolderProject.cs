// Stands in for Visual Studio's EnvDTE.Project: the .csproj found in a folder.
using System;
using System.IO;
using EnvDTE;

namespace DesignTimeHost {
	public class FolderProject : Project {
		const string CSharpProjectKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
		readonly string fullName;
		public FolderProject(string folder) {
			fullName = Path.GetFullPath(Directory.GetFiles(folder, "*.csproj")[0]);
		}
		public string Name {
			get { return Path.GetFileNameWithoutExtension(fullName); }
			set { throw new NotSupportedException(); }
		}
		public string FullName {
			get { return fullName; }
		}
		public string FileName {
			get { return fullName; }
		}
		public string UniqueName {
			get { return Path.GetFileName(fullName); }
		}
		public string Kind {
			get { return CSharpProjectKind; }
		}
		public bool IsDirty { get; set; }
		public bool Saved {
			get { return !IsDirty; }
			set { IsDirty = !value; }
		}
		public void Save(string FileName) {
			IsDirty = false;
		}
		public Projects Collection { get { throw new NotSupportedException(); } }
		public DTE DTE { get { throw new NotSupportedException(); } }
		public ProjectItems ProjectItems { get { throw new NotSupportedException(); } }
		public Properties Properties { get { throw new NotSupportedException(); } }
		public object Object { get { throw new NotSupportedException(); } }
		public object ExtenderNames { get { throw new NotSupportedException(); } }
		public string ExtenderCATID { get { throw new NotSupportedException(); } }
		public ConfigurationManager ConfigurationManager { get { throw new NotSupportedException(); } }
		public Globals Globals { get { throw new NotSupportedException(); } }
		public ProjectItem ParentProjectItem { get { throw new NotSupportedException(); } }
		public CodeModel CodeModel { get { throw new NotSupportedException(); } }
		public object get_Extender(string ExtenderName) {
			throw new NotSupportedException();
		}
		public void SaveAs(string NewFileName) {
			throw new NotSupportedException();
		}
		public void Delete() {
			throw new NotSupportedException();
		}
	}
}
