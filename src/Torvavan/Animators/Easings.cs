/*
 * Collects easing curves, each mapping the elapsed fraction t to a progress multiplier that the
 * animators multiply into their start-to-destination difference. Every function in Easings has no
 * constant term and coefficients summing to one, so each returns 0 at t = 0 and 1 at t = 1. Values
 * in between can leave that range.
 */
namespace Torvavan.Animators {
	public delegate float Easing(float t);

	public static class Easings {
		public static float Linear(float t) {
			return t;
		}

		public static float Bounce(float t) {
			var t2 = t * t;
			var t3 = t2 * t;
			return 33f*t3*t2 + -106f*t3*t + 126f*t3 + -67*t2 + 15*t;
		}

		public static float RunningStart(float t) {
			var t2 = t * t;
			var t3 = t2 * t;
			return 4f*t3*t2 + -9f*t2*t2 + 9f*t3 + -3f*t2;
		}

		public static float RunningStart2(float t) {
			var t2 = t * t;
			var t3 = t2 * t;
			return 3.65f*t3*t2 + -5.5f*t2*t2 + 4.3f*t3 + -1.5f*t2 + 0.05f*t;
		}

		public static float Smooth(float t) {
			var t2 = t * t;
			var t3 = t2 * t;
			return 5.0025f*t3*t2 + -12.5025f*t2*t2 + 7f*t3 + 2*t2 - 0.5f*t;
		}

		/// <summary>
		/// Equals 1 - (1 - t)^5: fast at first, slowing to a stop.
		/// </summary>
		public static float OutQuintic(float t) {
			var t2 = t*t;
			var t3 = t2*t;
			return t3*t2 + -5*t2*t2 + 10*t3 + -10*t2 + 5*t;
		}

		public static float InQuadric(float t) {
			var t2 = t*t;
			return t2*t2;
		}

		/// <summary>
		/// 6t^5 - 15t^4 + 10t^3 has zero slope at both ends and is symmetric about the middle, so t
		/// = 0.5 gives 0.5.
		/// </summary>
		public static float InOutQuintic(float t) {
			var t2 = t*t;
			var t3 = t2*t;
			return 6*t3*t2 + -15*t2*t2 + 10*t3;
		}

		public static float SuperBounce(float t) {
			var t2 = t*t;
			var t3 = t2*t;
			// The -0.35t term makes the result dip below zero just after t = 0, so animated values
			// first move away from the destination.
			return 3.9025f*t3*t2 + 3.1425f*t2*t2 + -19.69f*t3 + 13.995f*t2 - 0.35f*t;
		}

		public static float SuperDuperBounce(float t) {
			var t2 = t*t;
			var t3 = t2*t;
			return 1.5525f*t3*t2 + 13.5925f*t2*t2 + -34.09f*t3 + 20.295f*t2 - 0.35f*t;
		}

		public static float SuperDuperMegaBounce(float t) {
			var t2 = t*t;
			var t3 = t2*t;
			return -3.4475f*t3*t2 + 30.9425f*t2*t2 + -52.99f*t3 + 25.595f*t2 + 0.9f*t;
		}

		public static float ReverseSuperDuperMegaBounce(float t) {
			var t2 = t*t;
			var t3 = t2*t;
			return 4.4025f*t3*t2 + -37.3525f*t2*t2 + 59.1f*t3 + -25.1f*t2 - 0.05f*t;
		}

		public static float Falling4(float t) {
			var t2 = t*t;
			return t2*t2;
		}
	}

	/// <summary>
	/// These curves do not end at 1: BellCurve gives 0 at both ends and 1 at t = 0.5, and Bounce
	/// returns 0 at both t = 0 and t = 1.
	/// </summary>
	public static class Effects {
		public static float BellCurve(float t) {
			t = 2*t-1;
			return -t*t + 1;
		}

		public static float Bounce2(float t) {
			t = 0.9f*t + 0.11f;
			var t2 = t * t;
			var t3 = t2 * t;
			return 198f*t3*t2 + -636f*t2*t2 + 126f*t3 + -67*t2 + 15*t - 6f;
		}

		public static float Bounce(float t) {
			var t2 = t * t;
			var t3 = t2 * t;
			return -7.2f*t3*t2 + -16.2425f*t2*t2 + 63.485f*t3 + -53.79f*t2 + 14.7475f*t - t;
		}
	}
}
