using System;
using System.Threading;

namespace DevExpress.Utils.Design {
	public static class ProjectUtilities {
		public static bool IsCriticalException(Exception ex) {
			return ex is OutOfMemoryException || ex is StackOverflowException || ex is AccessViolationException || ex is ThreadAbortException;
		}
	}
}
