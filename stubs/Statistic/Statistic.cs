// Stand-in for the vendor's order-statistics service, which cannot be reached from here. Send
// builds the report of an imported order but transmits nothing and answers false ("not sent"),
// so callers never mark an order as reported. Compiled into 006_DraderelCommon.
namespace Draderel.Common
{
	using System.Diagnostics;

	using Draderel.Common.Database;
	using Draderel.Common.Database.Unicorn;
	using Draderel.Common.Interface;

	public static class Statistic
	{
		public static bool Send(Bestellung bestellung, string licence, Land haendlerLand, string haendlerPlz, DatabaseConnector unicorn, UShop shop)
		{
			Trace.WriteLine($"[order statistic, not sent] shop {shop?.Id} order {bestellung?.WawiId} merchant {haendlerPlz} {haendlerLand}");
			return false;
		}

		public static bool SendCancelled(Bestellung bestellung, string licence)
		{
			Trace.WriteLine($"[order statistic, not sent] cancelled order {bestellung?.WawiId}");
			return false;
		}
	}
}
