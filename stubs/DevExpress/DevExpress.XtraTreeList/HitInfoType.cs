// Stands in for DevExpress.XtraTreeList.HitInfoType (DevExpress.XtraTreeList): what part of a tree list is under a point.
namespace DevExpress.XtraTreeList {
	public enum HitInfoType {
		None,
		Cell
	}
}
