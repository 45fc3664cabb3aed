// Does Visual Studio's part for 001_CYLEREL: a design surface with the services the designers ask for and the project folder given on the command line.
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils.Design;

namespace DesignTimeHost {
	public static class Program {
		[STAThread]
		static int Main(string[] args) {
			if(args.Length > 0 && args[0] == "--appearances")
				return AppearancesDemo.Run();
			if(args.Length == 0 || !Directory.Exists(args[0]) || Directory.GetFiles(args[0], "*.csproj").Length == 0) {
				Console.Error.WriteLine("usage: DesignTimeHost <folder with a .csproj> [--legacy]");
				return 1;
			}
			Application.EnableVisualStyles();
			WindowsFormsSynchronizationContext.AutoInstall = false;
			var uiService = new DesignerUIService();
			Application.ThreadException += (s, e) => uiService.ShowError(e.Exception);
			using(var surface = CreateSurface(args[0], uiService)) {
				if(Array.IndexOf(args, "--components") > 0)
					Application.Run(ComponentsWindow.Create(surface));
				else if(Array.IndexOf(args, "--legacy") > 0) {
					var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
					new LegacyProjectSettingsHelper(host.CreateComponent(typeof(Component))).Check(true);
				} else {
					WinFormsSettingsDesigner.Show(surface);
				}
			}
			return 0;
		}
		public static DesignSurface CreateSurface(string projectFolder, IUIService uiService) {
			var services = new ServiceContainer();
			services.AddService(typeof(EnvDTE.Project), new FolderProject(projectFolder));
			services.AddService(typeof(IUIService), uiService);
			services.AddService(typeof(System.ComponentModel.Design.Serialization.INameCreationService), new NameCreationService());
			services.AddService(typeof(IReferenceService), new ResXReferenceService(projectFolder));
			services.AddService(typeof(Microsoft.VisualStudio.Shell.Interop.SVSMDCodeDomProvider), new CodeDomProviderService());
			var surface = new DesignSurface(services);
			// as Visual Studio's designer host, unloading passes over a component that a designer has already removed (a behavior's events)
			surface.Unloading += (s, e) => {
				var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				foreach(IComponent component in host.Container.Components.Cast<IComponent>().Where(x => x != host.RootComponent).ToArray())
					if(component.Site != null)
						host.Container.Remove(component);
			};
			surface.BeginLoad(typeof(Form));
			return surface;
		}
	}
}
