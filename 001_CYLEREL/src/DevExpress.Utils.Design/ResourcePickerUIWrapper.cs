using System;
using DevExpress.Mvvm.POCO;

namespace DevExpress.Utils.Design {
	public class ResourcePickerUIWrapper {
		public ResourcePickerUIWrapper(object value, Type propertyType, IServiceProvider serviceProvider) {
			ViewModel = ViewModelSource.Create(() => new ImageEditorViewModel(value, propertyType, serviceProvider));
		}
		public ImageEditorViewModel ViewModel { get; private set; }
	}
}
