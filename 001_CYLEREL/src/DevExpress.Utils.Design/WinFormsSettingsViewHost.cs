/*
 * A WinForms control that shows one settings view at a time and swaps it through the View
 * property, disposing the view it replaces. Construction builds the service container, then the
 * controller, then asks the controller for the first view. The controller is then registered as
 * the view-switching service. Views reach the host's service provider and container through the
 * IWinFormsSettingsViewHost interface.
 */
using DevExpress.Design.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Design {
	[ToolboxItem(false)]
	public class WinFormsSettingsViewHost : WinSettingsViewBase, IWinFormsSettingsViewHost {
		readonly WinFormsSettingsViewHostController viewController;
		readonly WinFormsSettingsViewHostServiceContainer serviceContainer;
		WinSettingsViewBase view;
		public WinFormsSettingsViewHost(IServiceProvider host)
			: base(host) {
			// The container must exist before the controller: the controller resolves the
			// converter service from it lazily, and InitializeView asks the controller for a view
			// right away.
			serviceContainer = CreateServiceContainer();
			viewController = CreateViewController();
			InitializeView();
		}
		WinFormsSettingsViewHostController CreateViewController() {
			return new WinFormsSettingsViewHostController(this);
		}
		WinFormsSettingsViewHostServiceContainer CreateServiceContainer() {
			return new WinFormsSettingsViewHostServiceContainer(Host);
		}
		void InitializeView() {
			View = viewController.RequestDefaultView();
			serviceContainer.Register<IWinFormsSettingsViewHostService>(() => viewController);
		}
		public WinSettingsViewBase View {
			get { return view; }
			set {
				Guard.ArgumentNotNull(value, "value");
				// Assigning the current view again does nothing, so the view is not disposed.
				if(object.ReferenceEquals(View, value))
					return;
				OnViewChanging();
				view = value;
				OnViewChanged();
			}
		}
		void OnViewChanging() {
			var oldView = View;
			Controls.Clear();
			if(oldView != null)
				oldView.Dispose();
		}
		void OnViewChanged() {
			View.Dock = DockStyle.Fill;
			Controls.Add(View);
		}
		IServiceProvider IWinFormsSettingsViewHost.ServiceProvider {
			get { return Host; }
		}
		DevExpress.Design.UI.IServiceContainer IWinFormsSettingsViewHost.ServiceContainer {
			get { return serviceContainer; }
		}
	}
	public sealed class WinFormsSettingsViewHostServiceContainer : DevExpress.Design.UI.ServiceContainer {
		public WinFormsSettingsViewHostServiceContainer(IServiceProvider host)
			: base(null) {
			Register<IVsWinFormsProjectConverterService>(() => new DefaultVsWinFormsProjectConverterService(host));
		}
	}
}
