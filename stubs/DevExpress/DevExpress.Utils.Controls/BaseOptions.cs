// Stands in for DevExpress.Utils.Controls.BaseOptions (DevExpress.Utils).
using System.ComponentModel;

namespace DevExpress.Utils.Controls {
	public class BaseOptions : INotifyPropertyChanged {
		BaseOptionChangedEventHandler changed;
		public event BaseOptionChangedEventHandler Changed {
			add { AddChangedCoreHandler(value); }
			remove { RemoveChangedCoreHandler(value); }
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnChanged(string name, object oldValue, object newValue) {
			RaiseOnChanged(new BaseOptionChangedEventArgs(name, oldValue, newValue));
			RaisePropertyChanged(name);
		}
		protected virtual void RaiseOnChanged(BaseOptionChangedEventArgs e) {
			if(changed != null)
				changed(this, e);
		}
		protected virtual void RaisePropertyChanged(string propertyName) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		protected virtual void AddChangedCoreHandler(BaseOptionChangedEventHandler handler) {
			changed += handler;
		}
		protected virtual void RemoveChangedCoreHandler(BaseOptionChangedEventHandler handler) {
			changed -= handler;
		}
	}
}
