using System;

namespace Draderel.Utils
{
	public static class MathUtils
	{
		public static bool IsApproximatelyEqual(this decimal value, decimal other, decimal epsilon = 0.0001m) => Math.Abs(value - other) <= epsilon;

		public static bool IsApproximatelyEqual(this double value, double other, double epsilon = 0.0001) => Math.Abs(value - other) <= epsilon;
	}
}
