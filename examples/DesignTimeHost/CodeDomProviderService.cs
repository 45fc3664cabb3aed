// Stands in for Visual Studio's SVSMDCodeDomProvider service: the C# code DOM provider of the project being designed.
using Microsoft.VisualStudio.Designer.Interfaces;

namespace DesignTimeHost {
	public class CodeDomProviderService : IVSMDCodeDomProvider, Microsoft.VisualStudio.Shell.Interop.SVSMDCodeDomProvider {
		readonly Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
		public object CodeDomProvider { get { return provider; } }
	}
}
