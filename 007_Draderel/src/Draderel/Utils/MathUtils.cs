using System;

namespace Draderel.Utils
{
	public static class MathUtils
	{
		public static bool IsApproximatelyEqual(this decimal value, decimal other, decimal epsilon = 0.0001m) => Math.Abs(value - other) <= epsilon;

		/// <summary>
		/// The smaller of the values greater than zero; 0 when neither is.
		/// </summary>
		public static int MinGreaterZero(int a, int b) => a > 0 && b > 0 ? Math.Min(a, b) : Math.Max(Math.Max(a, b), 0);

		public static bool IsApproximatelyEqual(this double value, double other, double epsilon = 0.0001) => Math.Abs(value - other) <= epsilon;
	}
}
