using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Scores how alike two strings are: 2 * longest common substring / total length, so 1 means
	/// equal and 0 means no common character.
	/// </summary>
	public class MyStringComparer
	{
		public bool IgnoreCase { get; set; }

		public float IsEqual(string a, string b)
		{
			if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
				return 0f;
			if (IgnoreCase)
			{
				a = a.ToLowerInvariant();
				b = b.ToLowerInvariant();
			}
			var longest = 0;
			var previous = new int[b.Length + 1];
			for (var i = 1; i <= a.Length; i++)
			{
				var current = new int[b.Length + 1];
				for (var j = 1; j <= b.Length; j++)
				{
					if (a[i - 1] != b[j - 1])
						continue;
					current[j] = previous[j - 1] + 1;
					longest = Math.Max(longest, current[j]);
				}
				previous = current;
			}
			return 2f * longest / (a.Length + b.Length);
		}
	}
}
