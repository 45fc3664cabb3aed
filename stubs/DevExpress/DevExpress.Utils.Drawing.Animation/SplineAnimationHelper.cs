// Stands in for DevExpress.Utils.Drawing.Animation.SplineAnimationHelper (DevExpress.Utils): eases a value from a start to an end along a smooth curve.
namespace DevExpress.Utils.Drawing.Animation {
	public class SplineAnimationHelper {
		double start, end, scale;
		public void Init(double start, double end, double scale) {
			this.start = start;
			this.end = end;
			this.scale = scale;
		}
		public double CalcSpline(float position) {
			double t = position * scale;
			return start + (end - start) * t * t * (3 - 2 * t);
		}
	}
}
