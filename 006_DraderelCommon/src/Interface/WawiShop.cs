using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// A shop of the merchandise system (kShop) an article is assigned to.
	/// </summary>
	[Serializable]
	public class WawiShop
	{
		public WawiShop(long wawiId, string name = null)
		{
			WawiId = wawiId;
			Name = name;
		}

		public long WawiId { get; set; }
		public string Name { get; set; }
		public string MarketplaceName { get; set; }

		public override bool Equals(object obj) => obj is WawiShop other && other.WawiId == WawiId;

		public override int GetHashCode() => WawiId.GetHashCode();

		public override string ToString() => $"WawiShop({WawiId}, {Name})";
	}
}
