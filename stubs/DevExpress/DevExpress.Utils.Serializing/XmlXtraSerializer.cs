// Stands in for DevExpress.Utils.Serializing.XmlXtraSerializer (DevExpress.Data): writes an object's [XtraSerializableProperty] properties to an XML file and reads them back.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;

namespace DevExpress.Utils.Serializing {
	public class XmlXtraSerializer {
		public void SerializeObject(object obj, string path, string appName) {
			var root = new XElement("XtraSerializer", new XAttribute("application", appName));
			Write(root, obj);
			root.Save(path);
		}
		public void DeserializeObject(object obj, string path, string appName) {
			XElement root = XElement.Load(path);
			if((string)root.Attribute("application") != appName)
				throw new InvalidDataException(path + " does not hold " + appName);
			Read(root, obj);
		}
		static void Write(XElement parent, object obj) {
			foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(obj)) {
				var attribute = (XtraSerializablePropertyAttribute)pd.Attributes[typeof(XtraSerializablePropertyAttribute)];
				if(attribute == null || attribute.Visibility == XtraSerializationVisibility.Hidden)
					continue;
				object value = pd.GetValue(obj);
				var element = new XElement("property", new XAttribute("name", pd.Name));
				if(value == null)
					element.Add(new XAttribute("isnull", "true"));
				else if(attribute.Visibility == XtraSerializationVisibility.Content)
					Write(element, value);
				else
					element.Value = pd.Converter.ConvertToInvariantString(value);
				parent.Add(element);
			}
		}
		static void Read(XElement element, object obj) {
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(obj);
			var contents = new List<XElement>();
			foreach(XElement child in element.Elements("property")) {
				PropertyDescriptor pd = properties[(string)child.Attribute("name")];
				if(pd == null)
					continue;
				if(child.HasElements)
					contents.Add(child);
				else if(!pd.IsReadOnly)
					pd.SetValue(obj, (string)child.Attribute("isnull") == "true" ? null : pd.Converter.ConvertFromInvariantString(child.Value));
			}
			foreach(XElement child in contents) {
				object value = properties[(string)child.Attribute("name")].GetValue(obj);
				if(value != null)
					Read(child, value);
			}
		}
	}
}
