using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace DevExpress.Utils.Design {
	public sealed class WinFormsConfigurationOwner : IWinFormsConfigurationOwner {
		const string AppConfigFileName = "App.config";
		readonly string path;
		public WinFormsConfigurationOwner(string projectDirectory) {
			path = Directory.GetFiles(projectDirectory).FirstOrDefault(x => string.Equals(Path.GetFileName(x), AppConfigFileName, System.StringComparison.OrdinalIgnoreCase))
				?? Path.Combine(projectDirectory, AppConfigFileName);
		}
		XDocument LoadDocument() {
			if(!File.Exists(path))
				return null;
			try {
				return XDocumentHelper.Load(path);
			} catch(XmlException) {
				return null;
			}
		}
		public IDevExpressAppConfigDocument RequestDocument() {
			return new DevExpressAppConfigDocument(LoadDocument());
		}
		public void BuildDefaultConfiguration() {
			var document = File.Exists(path) ? LoadDocument() : new XDocument();
			if(document == null)
				return;
			document.EnsureDefaultDeclation();
			var root = document.EnsureRootElement(AppConfigSettings.ConfigurationElementName);
			var ns = root.GetDefaultNamespace();
			var group = root.EnsureElementFirst(AppConfigSettings.ConfigSectionsElementName, x => new XElement(ns + x))
				.EnsureElementWithAttribute(AppConfigSettings.SectionGroupElementName, "name", AppConfigSettings.ApplicationSettingsGroupName,
					x => new XElement(ns + x, new XAttribute("name", AppConfigSettings.ApplicationSettingsGroupName), new XAttribute("type", AppConfigSettings.ApplicationSettingsGroupType)));
			group.EnsureElementWithAttribute(AppConfigSettings.SectionElementName, "name", AppConfigSettings.SectionName,
				x => new XElement(ns + x, new XAttribute("name", AppConfigSettings.SectionName), new XAttribute("type", AppConfigSettings.SectionType), new XAttribute("requirePermission", "false")));
			root.EnsureElement(AppConfigSettings.ApplicationSettingsGroupName, x => new XElement(ns + x))
				.EnsureElement(AppConfigSettings.SectionName, x => new XElement(ns + x));
			Save(document);
		}
		public void SaveConfiguration(IDevExpressAppConfigDocument document) {
			Save(((DevExpressAppConfigDocument)document).Document);
		}
		void Save(XDocument document) {
			File.WriteAllText(path, XDocumentHelper.ReadXml(document));
		}
	}
}
