// Stands in for DevExpress.Utils.Drawing.Animation.IAnimatedObject (DevExpress.Utils): a control that animations run on.
namespace DevExpress.Utils.Drawing.Animation {
	/// <summary>
	/// This stub declares no members, unlike the DevExpress interface.
	/// </summary>
	public interface IAnimatedObject {
	}
}
