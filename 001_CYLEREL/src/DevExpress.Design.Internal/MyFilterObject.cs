using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Design.Internal {
	public class MyFilterObject : ICustomTypeDescriptor {
		const int MaxLevel = 3;
		readonly string filter;
		readonly bool checkNested;
		public MyFilterObject(object sourceObject, string filter, bool checkNested) {
			SourceObject = sourceObject;
			this.filter = filter;
			this.checkNested = checkNested;
		}
		public object SourceObject { get; private set; }
		public static object Create(object sourceObject, string filter) {
			if(sourceObject == null)
				return null;
			IComponent component = sourceObject as IComponent;
			return component != null ? new MyFilterObjectComponent(component, filter) : new MyFilterObject(sourceObject, filter, true);
		}
		public bool HasProperties(Attribute[] attributes, int level) {
			return GetFilteredProperties(attributes, level).Count > 0;
		}
		PropertyDescriptorCollection GetFilteredProperties(Attribute[] attributes, int level) {
			var result = new List<PropertyDescriptor>();
			foreach(PropertyDescriptor pd in TypeDescriptor.GetProperties(SourceObject, attributes)) {
				if(pd.DisplayName.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
					result.Add(pd);
				else if(checkNested && level < MaxLevel && pd.Converter.GetPropertiesSupported() && GetValue(pd) != null) {
					var nested = new MyPropertyDescriptor(pd, SourceObject, filter);
					if(nested.HasProperties(attributes, level + 1))
						result.Add(nested);
				}
			}
			return new PropertyDescriptorCollection(result.ToArray());
		}
		object GetValue(PropertyDescriptor pd) {
			try {
				return pd.GetValue(SourceObject);
			} catch(Exception) {
				return null;
			}
		}
		public override string ToString() {
			return Convert.ToString(SourceObject);
		}
		AttributeCollection ICustomTypeDescriptor.GetAttributes() {
			return TypeDescriptor.GetAttributes(SourceObject);
		}
		string ICustomTypeDescriptor.GetClassName() {
			return TypeDescriptor.GetClassName(SourceObject);
		}
		string ICustomTypeDescriptor.GetComponentName() {
			return TypeDescriptor.GetComponentName(SourceObject);
		}
		TypeConverter ICustomTypeDescriptor.GetConverter() {
			return TypeDescriptor.GetConverter(SourceObject);
		}
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() {
			return null;
		}
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() {
			return null;
		}
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) {
			return TypeDescriptor.GetEditor(SourceObject, editorBaseType);
		}
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() {
			return EventDescriptorCollection.Empty;
		}
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) {
			return EventDescriptorCollection.Empty;
		}
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() {
			return GetFilteredProperties(null, 0);
		}
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) {
			return GetFilteredProperties(attributes, 0);
		}
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) {
			return SourceObject;
		}
	}
}
