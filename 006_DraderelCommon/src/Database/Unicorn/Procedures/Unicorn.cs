using System;

namespace Draderel.Common.Database.Unicorn.Procedures
{
	public static class Unicorn
	{
		/// <summary>
		/// Drops deletion records and queue entries of the shop that are older than 30 days.
		/// </summary>
		public static void ClearOldEntries(DatabaseConnector unicorn, long shopId)
		{
			var limit = DateTime.Now.AddDays(-30);
			unicorn.ExecuteWithParameters("DELETE FROM tDeletedObjects WHERE kShopId = @p0 AND dDeletionDate < @p1", shopId, limit);
			unicorn.ExecuteWithParameters("DELETE FROM tDeletionQueue WHERE kShopId = @p0 AND dAddedToQueue < @p1", shopId, limit);
		}
	}
}
