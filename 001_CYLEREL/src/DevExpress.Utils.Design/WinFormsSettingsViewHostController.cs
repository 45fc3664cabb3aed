/*
 * Chooses which settings view the host shows and creates it. The detail view is used when the
 * converter service's IsDevExpressProject check returns true; otherwise the empty view is used.
 * The converter service is resolved from the host's service container on first use. Later
 * transitions can only go to the detail view, and any other kind throws InvalidOperationException.
 */
using DevExpress.Design.UI;
using System;

namespace DevExpress.Utils.Design {
	public class WinFormsSettingsViewHostController : IWinFormsSettingsViewHostService {
		readonly IWinFormsSettingsViewHost viewHost;
		readonly Lazy<IVsWinFormsProjectConverterService> projSvcLazy;
		public WinFormsSettingsViewHostController(IWinFormsSettingsViewHost viewHost) {
			this.viewHost = viewHost;
			// The lookup is deferred because it reads the host's service container, which is
			// reached only through the host passed in.
			projSvcLazy = new Lazy<IVsWinFormsProjectConverterService>(() => this.viewHost.ServiceContainer.Resolve<IVsWinFormsProjectConverterService>());
		}
		public WinSettingsViewBase RequestDefaultView() {
			if(projSvcLazy.Value.IsDevExpressProject()) {
				return CreateDetailView();
			}
			return CreateEmptyView();
		}
		void IWinFormsSettingsViewHostService.RequestTransition(WinFormsSettingsViewKind viewKind) {
			switch(viewKind) {
				case WinFormsSettingsViewKind.Detail: {
						viewHost.View = CreateDetailView();
						break;
					}
				case WinFormsSettingsViewKind.Empty:
				default:
					throw new InvalidOperationException();
			}
		}
		WinSettingsViewBase CreateDetailView() {
			return new WinFormsSettingsView(viewHost.ServiceProvider);
		}
		WinSettingsViewBase CreateEmptyView() {
			return new WinFormsSettingsEmptyView(viewHost.ServiceProvider, viewHost.ServiceContainer);
		}
	}
}
