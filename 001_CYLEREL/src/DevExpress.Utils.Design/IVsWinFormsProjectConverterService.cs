namespace DevExpress.Utils.Design {
	/// <summary>
	/// Checks whether a project is a DevExpress project, and converts it.
	/// </summary>
	public interface IVsWinFormsProjectConverterService {
		void ToDevExpressProject();
		bool IsDevExpressProject();
	}
}
