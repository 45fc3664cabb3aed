using System.Collections.ObjectModel;

namespace DevExpress.Utils.Design {
	public class DesignerGroupCollection : Collection<DesignerGroup> {
		public DesignerGroup Add(string caption) {
			var group = new DesignerGroup(caption);
			Add(group);
			return group;
		}
	}
}
