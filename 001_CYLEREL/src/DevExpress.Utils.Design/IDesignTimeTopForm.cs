namespace DevExpress.Utils.Design {
	public interface IDesignTimeTopForm {
	}
}
