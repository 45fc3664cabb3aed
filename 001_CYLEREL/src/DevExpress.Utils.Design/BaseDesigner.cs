using System;

namespace DevExpress.Utils.Design {
	public class BaseDesigner : IDisposable {
		readonly DesignerGroupCollection groups = new DesignerGroupCollection();
		public DesignerGroupCollection Groups {
			get { return groups; }
		}
		internal object SmallImages {
			get { return SmallImageList; }
		}
		protected virtual object SmallImageList {
			get { return null; }
		}
		protected virtual void CreateGroups() {
		}
		public void Init() {
			CreateGroups();
		}
		public virtual void Dispose() {
			groups.Clear();
		}
	}
}
