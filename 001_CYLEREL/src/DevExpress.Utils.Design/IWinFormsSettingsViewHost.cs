using System;

namespace DevExpress.Utils.Design {
	public interface IWinFormsSettingsViewHost {
		WinSettingsViewBase View { get; set; }
		IServiceProvider ServiceProvider { get; }
		DevExpress.Design.UI.IServiceContainer ServiceContainer { get; }
	}
}
