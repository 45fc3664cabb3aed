using System;
using System.Collections.Generic;

namespace DevExpress.Design.UI {
	public class ServiceContainer : IServiceContainer {
		readonly IServiceContainer parent;
		readonly Dictionary<Type, Func<object>> factories = new Dictionary<Type, Func<object>>();
		readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
		public ServiceContainer(IServiceContainer parent) {
			this.parent = parent;
		}
		public void Register<T>(Func<T> factory) where T : class {
			factories[typeof(T)] = factory;
			services.Remove(typeof(T));
		}
		public T Resolve<T>() where T : class {
			object service;
			if(services.TryGetValue(typeof(T), out service))
				return (T)service;
			Func<object> factory;
			if(!factories.TryGetValue(typeof(T), out factory))
				return parent != null ? parent.Resolve<T>() : null;
			service = factory();
			services[typeof(T)] = service;
			return (T)service;
		}
	}
}
