// Stands in for DevExpress.Utils.Drawing.Animation.BaseAnimationInfo (DevExpress.Utils): an animation of a number of frames, each a given number of ticks long.
namespace DevExpress.Utils.Drawing.Animation {
	public abstract class BaseAnimationInfo {
		protected BaseAnimationInfo(IAnimatedObject animatedObject, object animationId, int ticksPerFrame, int frameCount) {
			AnimatedObject = animatedObject;
			AnimationId = animationId;
			TicksPerFrame = ticksPerFrame;
			FrameCount = frameCount;
		}
		public IAnimatedObject AnimatedObject { get; private set; }
		public object AnimationId { get; private set; }
		public int TicksPerFrame { get; private set; }
		public int FrameCount { get; private set; }
		public int CurrentFrame { get; internal set; }
		public bool IsFinalFrame { get { return CurrentFrame >= FrameCount; } }
		public abstract void FrameStep();
	}
}
