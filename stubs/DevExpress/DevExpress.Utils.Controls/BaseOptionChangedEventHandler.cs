// Stands in for DevExpress.Utils.Controls.BaseOptionChangedEventHandler (DevExpress.Utils).
namespace DevExpress.Utils.Controls {
	public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);
}
