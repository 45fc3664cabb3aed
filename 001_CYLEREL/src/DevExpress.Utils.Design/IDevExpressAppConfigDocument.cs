namespace DevExpress.Utils.Design {
	public interface IDevExpressAppConfigDocument {
		bool IsEmpty { get; }
		string ReadPropertyValue(string name);
		void WritePropertyValue(string name, string value);
	}
}
