// Stands in for DevExpress.Utils.BaseAppearanceCollection (DevExpress.Utils): named appearances of a control.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Utils {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class BaseAppearanceCollection {
		readonly Dictionary<string, AppearanceObject> names = new Dictionary<string, AppearanceObject>();
		protected Dictionary<string, AppearanceObject> Names {
			get { return names; }
		}
		protected void ValidateAppearanceName(string name) {
			if(string.IsNullOrEmpty(name) || names.ContainsKey(name))
				throw new ArgumentException("The appearance name is empty or already used: " + name);
		}
		protected void InitAppearance(AppearanceObject appearance, string name) {
			names[name] = appearance;
		}
		protected AppearanceObject CreateAppearance(string name) {
			var appearance = new AppearanceObject();
			ValidateAppearanceName(name);
			InitAppearance(appearance, name);
			return appearance;
		}
		public AppearanceObject GetAppearance(string name) {
			AppearanceObject appearance;
			return names.TryGetValue(name, out appearance) ? appearance : null;
		}
		public override string ToString() {
			return string.Empty;
		}
	}
}
