using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Marketplace.CDiscountAPI;

namespace Draderel.Marketplace.Cdiscount
{
	/// <summary>
	/// The state of one offer in a submitted package: what to do with the article (Flag), the
	/// marketplace's status text and the property errors reported for it.
	/// </summary>
	public class CdiscountOfferStatus
	{
		public CdiscountOfferStatus(OfferReportLog log)
		{
			Status = log?.OfferIntegrationStatus;
			ErrorList = log?.PropertyList?.Where(p => p.PropertyError != null || p.LogMessage != null)
				.Select(p => new Error { ErrorMessage = $"{p.Name}: {p.LogMessage ?? p.PropertyError}", ErrorType = ErrorTypeEnum.Other })
				.ToList() ?? new List<Error>();
		}

		public ArtikelFlag Flag { get; set; }
		public string Status { get; set; }
		public List<Error> ErrorList { get; set; }
	}
}
