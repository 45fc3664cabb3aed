using System.Xml.Linq;

namespace DevExpress.Utils.Design {
	internal sealed class DevExpressAppConfigDocument : IDevExpressAppConfigDocument {
		readonly XDocument document;
		public DevExpressAppConfigDocument(XDocument document) {
			this.document = document;
		}
		public XDocument Document {
			get { return document; }
		}
		XElement Section {
			get {
				if(document == null || document.Root == null)
					return null;
				return document.Root.GetElement(AppConfigSettings.ApplicationSettingsGroupName).GetElement(AppConfigSettings.SectionName);
			}
		}
		public bool IsEmpty {
			get { return Section == null; }
		}
		public string ReadPropertyValue(string name) {
			return Section.GetElementWithAttribute(AppConfigSettings.SettingElementName, "name", name).GetElement(AppConfigSettings.ValueElementName).GetValue();
		}
		public void WritePropertyValue(string name, string value) {
			var ns = document.Root.GetDefaultNamespace();
			var setting = Section.EnsureElementWithAttribute(AppConfigSettings.SettingElementName, "name", name,
				x => new XElement(ns + x, new XAttribute("name", name), new XAttribute("serializeAs", "String")));
			setting.EnsureElement(AppConfigSettings.ValueElementName, x => new XElement(ns + x)).Value = value ?? string.Empty;
		}
	}
}
