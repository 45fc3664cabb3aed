// Stands in for DevExpress.Utils.Design.PropertyStore (DevExpress.Utils): named values kept under HKEY_CURRENT_USER (Mono keeps that registry in a file).
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;

namespace DevExpress.Utils.Design {
	public class PropertyStore {
		readonly string registryPath;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public PropertyStore(string registryPath) {
			this.registryPath = registryPath;
		}
		public void Restore() {
			properties.Clear();
			using(var key = Registry.CurrentUser.OpenSubKey(registryPath)) {
				if(key == null)
					return;
				foreach(var name in key.GetValueNames())
					properties[name] = key.GetValue(name);
			}
		}
		public void Store() {
			using(var key = Registry.CurrentUser.CreateSubKey(registryPath)) {
				foreach(var pair in properties)
					key.SetValue(pair.Key, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
		}
		public void AddProperty(string name, object value) {
			properties[name] = value;
		}
		public bool RestoreProperty(string name, bool defaultValue) {
			return (bool)RestoreProperty(name, (object)defaultValue);
		}
		public object RestoreProperty(string name, object defaultValue) {
			object value;
			if(defaultValue == null || !properties.TryGetValue(name, out value) || value == null)
				return defaultValue;
			try {
				var type = defaultValue.GetType();
				return type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			} catch(FormatException) {
				return defaultValue;
			} catch(ArgumentException) {
				return defaultValue;
			}
		}
	}
}
