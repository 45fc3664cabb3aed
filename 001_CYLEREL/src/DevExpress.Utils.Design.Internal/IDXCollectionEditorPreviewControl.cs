using System.Windows.Forms;

namespace DevExpress.Utils.Design.Internal {
	public interface IDXCollectionEditorPreviewControl {
		Control Control { get; }
		void OnCollectionChanged(CollectionChangedEventArgs args);
		void OnCollectionChanging(CollectionChangingEventArgs args);
		void OnItemChanged(PropertyItemChangedEventArgs args);
		void OnSelectedItemChanged(SelectedItemChangedEventArgs args);
	}
}
