using System;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Shipping class of the merchandise system (tVersandklasse).
	/// </summary>
	[Serializable]
	public class Versandklasse : WawiObject
	{
		public string Name { get; set; }

		public override string ToString() => Name;
	}
}
