namespace DevExpress.Utils.Design {
	public interface IWinFormsConfigurationOwner {
		IDevExpressAppConfigDocument RequestDocument();
		void BuildDefaultConfiguration();
		void SaveConfiguration(IDevExpressAppConfigDocument document);
	}
}
