using DevExpress.Utils.Base;

namespace DevExpress.Utils.Design {
	public abstract class ImageTreeViewModelBase : ImageListImageViewModelBase<DPIAwareImageBase> {
		protected ImageTreeViewModelBase(int id, int parentID, DPIAwareImageBase image) : base(image) {
			ID = id;
			ParentID = parentID;
		}
		public int ID { get; private set; }
		public int ParentID { get; private set; }
		public abstract string Name { get; }
		public int SortOrder {
			get {
				IXtraCollection owner = Image.OwnerCollection;
				for(int i = 0; i < owner.Count; i++)
					if(ReferenceEquals(owner[i], Image)) return i;
				return -1;
			}
		}
	}
}
