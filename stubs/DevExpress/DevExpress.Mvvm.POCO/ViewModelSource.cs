// Stands in for DevExpress.Mvvm.POCO.ViewModelSource (DevExpress.Mvvm): makes a view model whose virtual properties call On<Name>Changed and raise PropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

namespace DevExpress.Mvvm.POCO {
	public static class ViewModelSource {
		static readonly Dictionary<Type, Type> proxyTypes = new Dictionary<Type, Type>();
		static ModuleBuilder module;
		public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class {
			var newExpression = (NewExpression)constructorExpression.Body;
			object[] args = newExpression.Arguments.Select(x => Expression.Lambda(x).Compile().DynamicInvoke()).ToArray();
			Type proxyType;
			lock(proxyTypes) {
				if(!proxyTypes.TryGetValue(typeof(T), out proxyType))
					proxyTypes[typeof(T)] = proxyType = CreateProxyType(typeof(T));
			}
			return (T)Activator.CreateInstance(proxyType, args);
		}
		static Type CreateProxyType(Type type) {
			if(module == null)
				module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("ViewModelSourceProxies"), AssemblyBuilderAccess.Run).DefineDynamicModule("ViewModelSourceProxies");
			TypeBuilder builder = module.DefineType(type.FullName + "_" + proxyTypes.Count, TypeAttributes.Public, type, new[] { typeof(INotifyPropertyChanged) });
			FieldBuilder handlerField = builder.DefineField("propertyChanged", typeof(PropertyChangedEventHandler), FieldAttributes.Private);
			var eventBuilder = builder.DefineEvent("PropertyChanged", EventAttributes.None, typeof(PropertyChangedEventHandler));
			eventBuilder.SetAddOnMethod(DefineHandlerAccessor(builder, handlerField, "add_PropertyChanged", "Combine"));
			eventBuilder.SetRemoveOnMethod(DefineHandlerAccessor(builder, handlerField, "remove_PropertyChanged", "Remove"));
			MethodBuilder raise = builder.DefineMethod("RaisePropertyChanged", MethodAttributes.Private, null, new[] { typeof(string) });
			ILGenerator il = raise.GetILGenerator();
			Label end = il.DefineLabel();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, handlerField);
			il.Emit(OpCodes.Brfalse, end);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, handlerField);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Newobj, typeof(PropertyChangedEventArgs).GetConstructor(new[] { typeof(string) }));
			il.Emit(OpCodes.Callvirt, typeof(PropertyChangedEventHandler).GetMethod("Invoke"));
			il.MarkLabel(end);
			il.Emit(OpCodes.Ret);
			foreach(ConstructorInfo ctor in type.GetConstructors()) {
				Type[] parameters = ctor.GetParameters().Select(x => x.ParameterType).ToArray();
				il = builder.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, parameters).GetILGenerator();
				for(int i = 0; i <= parameters.Length; i++)
					il.Emit(OpCodes.Ldarg, i);
				il.Emit(OpCodes.Call, ctor);
				il.Emit(OpCodes.Ret);
			}
			foreach(PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				MethodInfo getter = property.GetGetMethod(), setter = property.GetSetMethod();
				if(getter == null || setter == null || !setter.IsVirtual || setter.IsFinal)
					continue;
				MethodBuilder newSetter = builder.DefineMethod(setter.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName, null, new[] { property.PropertyType });
				il = newSetter.GetILGenerator();
				Label set = il.DefineLabel();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Call, getter);
				if(property.PropertyType.IsValueType)
					il.Emit(OpCodes.Box, property.PropertyType);
				il.Emit(OpCodes.Ldarg_1);
				if(property.PropertyType.IsValueType)
					il.Emit(OpCodes.Box, property.PropertyType);
				il.Emit(OpCodes.Call, typeof(object).GetMethod("Equals", new[] { typeof(object), typeof(object) }));
				il.Emit(OpCodes.Brfalse, set);
				il.Emit(OpCodes.Ret);
				il.MarkLabel(set);
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldarg_1);
				il.Emit(OpCodes.Call, setter);
				MethodInfo changed = type.GetMethod("On" + property.Name + "Changed", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if(changed != null && !changed.IsPrivate) {
					il.Emit(OpCodes.Ldarg_0);
					il.Emit(OpCodes.Callvirt, changed);
				}
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldstr, property.Name);
				il.Emit(OpCodes.Call, raise);
				il.Emit(OpCodes.Ret);
				builder.DefineMethodOverride(newSetter, setter);
			}
			return builder.CreateType();
		}
		static MethodBuilder DefineHandlerAccessor(TypeBuilder builder, FieldBuilder field, string name, string delegateMethod) {
			MethodBuilder method = builder.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.NewSlot | MethodAttributes.Final, null, new[] { typeof(PropertyChangedEventHandler) });
			ILGenerator il = method.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldfld, field);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Call, typeof(Delegate).GetMethod(delegateMethod, new[] { typeof(Delegate), typeof(Delegate) }));
			il.Emit(OpCodes.Castclass, typeof(PropertyChangedEventHandler));
			il.Emit(OpCodes.Stfld, field);
			il.Emit(OpCodes.Ret);
			return method;
		}
	}
}
