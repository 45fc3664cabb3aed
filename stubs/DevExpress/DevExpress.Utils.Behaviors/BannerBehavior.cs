// Stands in for DevExpress.Utils.Behaviors.BannerBehavior (DevExpress.Utils): a behavior that holds the images of a banner shown on the control it is attached to.
using System;
using System.ComponentModel;

namespace DevExpress.Utils.Behaviors {
	[DisplayName("Banner Behavior")]
	public class BannerBehavior : Behavior {
		public BannerBehavior(Type sourceType) : base(sourceType, new BannerBehaviorProperties()) { }
		public new BannerBehaviorProperties Properties { get { return (BannerBehaviorProperties)base.Properties; } }
		protected override BehaviorProperties CreateProperties() {
			return new BannerBehaviorProperties();
		}
	}
}
