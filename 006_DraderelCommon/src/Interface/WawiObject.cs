using System;

namespace Draderel.Common.Interface
{
	public interface Initializable<T>
	{
		void Init(T source);
	}

	/// <summary>
	/// Object that has a key (WawiId) in the merchandise system.
	/// </summary>
	[Serializable]
	public class WawiObject : Initializable<WawiObject>
	{
		public virtual long WawiId { get; set; }

		public void Init(WawiObject wawiObject)
		{
			WawiId = wawiObject?.WawiId ?? 0;
		}
	}
}
