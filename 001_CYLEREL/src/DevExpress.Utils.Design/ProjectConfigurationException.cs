using System;

namespace DevExpress.Utils.Design {
	/// <summary>
	/// Thrown when the project's app.config cannot be read or created.
	/// </summary>
	public class ProjectConfigurationException : Exception {
		public ProjectConfigurationException()
			: base("The project's app.config can't be read or created.") {
		}
	}
}
