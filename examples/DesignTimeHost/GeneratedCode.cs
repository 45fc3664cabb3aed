// Does the part of Visual Studio's code DOM designer loader that writes InitializeComponent: each component's statements through its CodeDomSerializer, as C#.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;

namespace DesignTimeHost {
	public static class GeneratedCode {
		public static string InitializeComponent(DesignSurface surface) {
			var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			var manager = new DesignerSerializationManager(surface);
			var code = new StringWriter();
			using(manager.CreateSession()) {
				Type providerType = typeof(CodeDomSerializer).Assembly.GetType("System.ComponentModel.Design.Serialization.CodeDomSerializationProvider");
				((IDesignerSerializationManager)manager).AddSerializationProvider((IDesignerSerializationProvider)Activator.CreateInstance(providerType, true));
				((IDesignerSerializationManager)manager).Context.Push(new RootContext(new CodeThisReferenceExpression(), host.RootComponent));
				foreach(IComponent component in host.Container.Components.Cast<IComponent>().Where(x => x != host.RootComponent)) {
					var serializer = (CodeDomSerializer)manager.GetSerializer(component.GetType(), typeof(CodeDomSerializer));
					var statements = serializer.Serialize((IDesignerSerializationManager)manager, component) as CodeStatementCollection;
					if(statements == null)
						continue;
					foreach(CodeStatement statement in statements)
						new Microsoft.CSharp.CSharpCodeProvider().GenerateCodeFromStatement(statement, code, new CodeGeneratorOptions());
				}
			}
			return code.ToString();
		}
	}
}
