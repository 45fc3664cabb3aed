// Stands in for DevExpress's NotifyHelper (DevExpress.Mvvm POCO helpers): tells a view that a view model method's CanExecute may have changed.
using System;
using System.Linq.Expressions;

namespace DevExpress.Utils.Design {
	public static class NotifyHelper {
		public static event Action<object, string> CanExecuteChanged;
		public static void RaiseCanExecuteChanged(object viewModel, Expression<Action> methodExpression) {
			if(CanExecuteChanged != null)
				CanExecuteChanged(viewModel, ((MethodCallExpression)methodExpression.Body).Method.Name);
		}
	}
}
