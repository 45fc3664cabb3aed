using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Utils.Design {
	public class EditFormGridView : GridView {
		public EditFormGridView() {
			CustomUnboundColumnData += (s, e) => {
				var viewModel = e.Row as ImageListDefaultImageViewModel;
				if(viewModel != null && e.Column.Tag is int)
					e.Value = viewModel.Image.GetImage((int)e.Column.Tag) != null;
			};
		}
	}
}
