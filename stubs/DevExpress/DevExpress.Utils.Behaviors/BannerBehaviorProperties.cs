// Stands in for DevExpress.Utils.Behaviors.BannerBehaviorProperties (DevExpress.Utils): the images of a banner behavior, edited at design time by the editor and converter the runtime names by their assembly-qualified names.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace DevExpress.Utils.Behaviors {
	public class BannerBehaviorProperties : BehaviorProperties {
		public BannerBehaviorProperties() {
			Images = new Image[0];
		}
		[Editor("DevExpress.Utils.Behavior.Design.BannerBehaviorPropertiesImagesCollectionEditor, CYLEREL", typeof(UITypeEditor))]
		[TypeConverter("DevExpress.Utils.Behavior.Design.BannerBehaviorPropertiesImagesTypeConverter, CYLEREL")]
		public Image[] Images { get; set; }
		protected internal override void AssignCore(BehaviorProperties source) {
			Images = ((BannerBehaviorProperties)source).Images;
		}
	}
}
