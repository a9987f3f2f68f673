using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// One parcel of a delivery note: carrier and tracking number.
	/// </summary>
	[Serializable]
	public class VersandInfo : WawiObject
	{
		public string Versanddienstleister { get; set; }
		public string TrackingNummer { get; set; }
		public string TrackingUrl { get; set; }
	}

	/// <summary>
	/// A delivery note of an order with its parcels and articles.
	/// </summary>
	[Serializable]
	public class LieferscheinVersandInfo
	{
		public LieferscheinVersandInfo()
		{
			VersandInfos = new List<VersandInfo>();
			Artikel = new List<Artikel>();
		}

		public long WawiId { get; set; }
		public string LieferscheinNr { get; set; }
		public string Hinweis { get; set; }
		public DateTime? Erstellt { get; set; }
		public DateTime? Gedruckt { get; set; }
		public DateTime? MailVersand { get; set; }
		public bool IstFulfillment { get; set; }
		public int LieferantenBestellung { get; set; }
		public List<VersandInfo> VersandInfos { get; set; }
		public List<Artikel> Artikel { get; set; }

		public override string ToString() => $"Lieferschein({WawiId}, {LieferscheinNr})";
	}
}
