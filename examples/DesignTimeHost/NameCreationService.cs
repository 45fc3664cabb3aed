// Stands in for Visual Studio's INameCreationService: a component added to the designer without a name gets its type's name with a lower-case first letter and the first free number (dragDropEvents1).
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace DesignTimeHost {
	public class NameCreationService : INameCreationService {
		public string CreateName(IContainer container, Type dataType) {
			string baseName = char.ToLowerInvariant(dataType.Name[0]) + dataType.Name.Substring(1);
			int number = 1;
			while(container != null && container.Components[baseName + number] != null)
				number++;
			return baseName + number;
		}
		public bool IsValidName(string name) {
			return CodeGenerator.IsValidLanguageIndependentIdentifier(name);
		}
		public void ValidateName(string name) {
			if(!IsValidName(name))
				throw new ArgumentException("'" + name + "' is not a valid name.");
		}
	}
}
