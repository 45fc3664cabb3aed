// Stands in for DevExpress.Utils.Base.IXtraCollection (DevExpress.Utils): a list whose changes are told by ListChanged.
namespace DevExpress.Utils.Base {
	public interface IXtraCollection {
		int Count { get; }
		object this[int index] { get; }
	}
}
