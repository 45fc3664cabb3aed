// Stands in for DevExpress.Utils.Drawing.Animation.XtraAnimator (DevExpress.Utils): runs animations frame by frame on a UI timer.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing.Animation {
	public class XtraAnimator {
		public static readonly XtraAnimator Current = new XtraAnimator();
		public void AddAnimation(BaseAnimationInfo info) {
			var timer = new Timer { Interval = Math.Max(1, info.TicksPerFrame / 10000) };
			timer.Tick += (s, e) => {
				info.CurrentFrame++;
				info.FrameStep();
				if(info.IsFinalFrame)
					timer.Dispose();
			};
			timer.Start();
		}
	}
}
