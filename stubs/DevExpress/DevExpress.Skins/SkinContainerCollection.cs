// Stands in for DevExpress.Skins.SkinContainerCollection (DevExpress.Utils).
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.Skins {
	public class SkinContainerCollection : Collection<SkinContainer> {
		public SkinContainer this[string skinName] {
			get { return this.FirstOrDefault(x => string.Equals(x.SkinName, skinName, StringComparison.OrdinalIgnoreCase)); }
		}
	}
}
