using System;
using System.Drawing;
using Draderel.Common.Interface;

namespace Draderel.Common.Exchange.Logistiker
{
	/// <summary>
	/// A parcel carrier: recognises its name in free text and builds tracking links.
	/// </summary>
	public interface ILogistiker
	{
		string Name { get; }
		Bitmap Logo { get; }
		string TrackingUrl { get; }
		bool IsLogistiker(string name);
		bool IsDeliveredToday(Sending sending);
	}

	/// <summary>
	/// One shipment: the tracking code, when it was sent and to whom.
	/// </summary>
	[Serializable]
	public class Sending
	{
		public string IdentCode { get; set; }
		public DateTime? SendDate { get; set; }
		public DateTime OrderDate { get; set; }
		public Kunde Kunde { get; set; }
		public string Marketplace { get; set; }
		public string MarketplaceOrderId { get; set; }
	}
}
