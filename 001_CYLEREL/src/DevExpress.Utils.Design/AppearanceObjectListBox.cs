/*
 * Image list box that exposes a view info recalculation and the item height produced by that
 * calculation.
 */
namespace DevExpress.Utils.Design {
	using DevExpress.Utils.Design.AppearanceObjectEditorExtend;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.ViewInfo;


	public class AppearanceObjectListBox : ImageListBoxControl {
		public void CalculateViewInfo() {
			ViewInfo.CalcViewInfo();
		}
		public int RealItemHeight { get { return base.ViewInfo.ItemHeight; } }

	}
}
