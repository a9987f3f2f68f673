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

		/// <summary>
		/// Objects of one type with the same key are the same object of the merchandise system; the
		/// change caches and deletion queues key their results so.
		/// </summary>
		public override bool Equals(object obj) => obj != null && obj.GetType() == GetType() && ((WawiObject)obj).WawiId == WawiId;

		public override int GetHashCode() => WawiId.GetHashCode();
	}
}
