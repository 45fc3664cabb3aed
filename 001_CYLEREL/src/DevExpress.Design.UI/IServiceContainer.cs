using System;

namespace DevExpress.Design.UI {
	public interface IServiceContainer {
		void Register<T>(Func<T> factory) where T : class;
		T Resolve<T>() where T : class;
	}
}
