// Stands in for Visual Studio's ResX global objects behind IReferenceService: "<resx>.<key>" names the value of a key in one of the project's .resx files.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.ComponentModel;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Design;

namespace DesignTimeHost {
	public class ResXReferenceService : IReferenceService {
		static ModuleBuilder module;
		readonly string projectFolder;
		public ResXReferenceService(string projectFolder) {
			this.projectFolder = Path.GetFullPath(projectFolder);
		}
		public object GetReference(string name) {
			int dot = name.IndexOf('.');
			if(dot < 0)
				return null;
			string resxName = name.Substring(0, dot), key = name.Substring(dot + 1);
			foreach(string path in Directory.GetFiles(projectFolder, resxName + ".resx", SearchOption.AllDirectories)) {
				using(var reader = new ResXResourceReader(path) { BasePath = Path.GetDirectoryName(path) }) {
					foreach(DictionaryEntry entry in reader) {
						if((string)entry.Key != key || entry.Value == null)
							continue;
						var globalObject = new ResXGlobalObject(GetResourceClass(path), resxName);
						TypeDescriptor.AddAttributes(entry.Value, new GlobalObjectDescriptionAttribute(globalObject, new Hashtable { { "ResXGlobalObject", globalObject }, { "ResourceName", key } }));
						return entry.Value;
					}
				}
			}
			return null;
		}
		Type GetResourceClass(string resxPath) {
			string folder = Path.GetDirectoryName(resxPath).Substring(projectFolder.Length).Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '.');
			string rootNamespace = Path.GetFileNameWithoutExtension(Directory.GetFiles(projectFolder, "*.csproj")[0]);
			string typeName = rootNamespace + (folder.Length > 0 ? "." + folder : string.Empty) + "." + Path.GetFileNameWithoutExtension(resxPath);
			if(module == null)
				module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ProjectResources"), AssemblyBuilderAccess.Run).DefineDynamicModule("ProjectResources");
			return module.GetType(typeName) ?? module.DefineType(typeName, TypeAttributes.Public | TypeAttributes.Class).CreateType();
		}
		public IComponent GetComponent(object reference) {
			return null;
		}
		public string GetName(object reference) {
			return null;
		}
		public object[] GetReferences() {
			return new object[0];
		}
		public object[] GetReferences(Type baseType) {
			return new object[0];
		}
		class ResXGlobalObject : GlobalObject {
			public ResXGlobalObject(Type objectType, string name) : base(objectType, name) { }
			public override object GetSerializerCore(Type serializerType) {
				return null;
			}
		}
	}
}
