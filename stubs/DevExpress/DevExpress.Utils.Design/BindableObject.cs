// Stands in for DevExpress.Utils.Design.BindableObject (DevExpress.Design): an object that tells its property changes.
using System.ComponentModel;

namespace DevExpress.Utils.Design {
	public class BindableObject : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(string propertyName) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
