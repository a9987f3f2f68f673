/*
 * Maps four unicorn database tables to UnicornTable row classes and adds the queries around them.
 * Wawi deletion rows track articles removed from a Wawi shop. Insert and Delete update that row
 * and then pass the change to the matching unicorn article through UDeletionQueue and CheckAction;
 * Insert also passes it to the variant of a child article. Log rows point by id to shared message
 * rows. They are read oldest first in batches for upload and pruned, together with the messages,
 * through a master login that uses the licence sa password, with a truncate when a prune times
 * out.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Common.Database.Licence;
using System.Linq;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// One row per shop and Wawi article pair. Insert reuses an existing row for the pair, so
	/// repeated deletions refresh it rather than duplicate it.
	/// </summary>
	[Serializable]
	public class UWawiDeletion : UnicornTable
	{
		public UWawiDeletion() : base(typeof(Columns)) { }

		public enum Columns
		{
			ID, ShopId, WawiId, ArtNr, DeletionDate
		}

		public override string TableName { get { return "tWawiDeletion"; } }

		/// <summary>
		/// Private because it is only set in Insert's initializer; queries filter on the column
		/// through Columns.ShopId.
		/// </summary>
		private long ShopId { get { return GetValue<long>((int)Columns.ShopId); } set { this[(int)Columns.ShopId] = value; } }
		public long WawiId { get { return GetValue<long>((int)Columns.WawiId); } set { this[(int)Columns.WawiId] = value; } }
		public string ArtNr { get { return GetValue<string>((int)Columns.ArtNr); } set { this[(int)Columns.ArtNr] = value; } }
		public DateTime DeletionDate { get { return (DateTime)this[(int) Columns.DeletionDate]; } set { this[(int)Columns.DeletionDate] = value; } }

		protected override void RegisterColumns()
		{
			RegisterColumn (0, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.WawiId, "kWawiId");
			RegisterColumn((int)Columns.ArtNr, "cArtNr");
			RegisterColumn((int)Columns.DeletionDate, "dDeletionDate");
		}

		public static List<Artikel> GetDeletedArticles(DatabaseConnector unicorn, WawiShop wawiShop)
		{
			var result = new List<Artikel>();
			try
			{
				// The shared locker serialises this read with Insert's read-then-save and Delete's
				// delete within the process.
				lock (locker)
				{
					// Only the id and article number are loaded, and only rows whose deletion date
					// is more than a day old count. A row saved at 10:00 is returned from 10:00
					// the next day.
					var deletions = unicorn
						.Select<UWawiDeletion>()
						.ExplicitColumns(Columns.WawiId, Columns.ArtNr)
						.Where(Columns.ShopId, wawiShop.WawiId)
						.WhereRaw("AND GETDATE() > DATEADD(day, 1, dDeletionDate)")
							.Execute();
					if (deletions != null)
						foreach (var delete in deletions)
						{
							// Each row is converted inside ExceptionUtils.DoCatched, and the long
							// id is narrowed to int for Artikel.
							ExceptionUtils.DoCatched(() =>
							{
								result.Add(new Artikel
								{
									WawiId = (int)delete.WawiId,
									ArtikelNummer = delete.ArtNr
								});
							});
						}
				}
			}
			catch (Exception ex)
			{
				// Failures are only logged. The returned list holds whatever rows were added
				// before the failure, possibly none.
				Log.Warning(ex);
			}
			return result;
		}

		/// <summary>
		/// The deletion rows of the Wawi shop for the GUI list, with article numbers containing the pattern, ordered by
		/// "ArtNr" or "DeletionDate". The rows carry no unicorn shop id, so unicornShopId selects nothing further.
		/// </summary>
		public static List<UWawiDeletion> GetDeletedArticles(DatabaseConnector unicorn, long wawiShopId, long unicornShopId, string orderByColumn, bool asc, string pattern)
		{
			var select = unicorn.Select<UWawiDeletion>().Where(Columns.ShopId, wawiShopId);
			// The pattern is wrapped in % on both sides, so "12" matches "A120"; a null or empty
			// pattern adds no filter.
			if (!string.IsNullOrEmpty(pattern))
				select = select.Where(Columns.ArtNr, "LIKE", "%" + pattern + "%");
			// Any orderByColumn other than "DeletionDate" sorts by article number. When asc is
			// false "DESC" is passed, and when true null is passed for the default direction.
			return select.OrderBy(orderByColumn == "DeletionDate" ? Columns.DeletionDate : Columns.ArtNr, asc ? null : "DESC").Execute();
		}

		/// <summary>
		/// Undoes a deletion. It removes the tracking row, then calls UDeletionQueue.DeleteManually
		/// and re-runs CheckAction with ActionValue.Add for the matching unicorn article.
		/// </summary>
		public static void Delete(DatabaseConnector unicorn, WawiShop wawiShop, Artikel artikel, UShop uShop)
		{
			try
			{
				lock (locker)
				{
					// Deletes every row for the shop and article pair; the second try block below
					// runs even if this one fails.
					unicorn.Execute(
						string.Format(
							"DELETE FROM tWawiDeletion WHERE kShopId = {0} AND kWawiId = {1}",
							wawiShop.WawiId,
							artikel.WawiId));
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
			try
			{
				// Nothing further happens when the article has no unicorn counterpart.
				var uArtikel = UArtikel.GetFromWawiId(unicorn, uShop, artikel);
				if (uArtikel != null)
				{
					UDeletionQueue.DeleteManually(unicorn, uShop, uArtikel);
					UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Add, true, false, true, uArtikel, "UWawiDeletion", true, false);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// Records a deletion. It upserts the tracking row, queues the unicorn article and, for a
		/// child article, the unicorn variant too, each in its own try block so one failure does
		/// not stop the next step.
		/// </summary>
		public static void Insert(DatabaseConnector unicorn, WawiShop wawiShop, Artikel artikel, UShop uShop)
		{
			try
			{
				lock (locker)
				{
					// Reuses the existing row for the shop and article pair, otherwise builds a
					// new one. The lock keeps two inserts in this process from both creating a
					// row.
					var uDeletion = unicorn
						.Select<UWawiDeletion>()
						.Where(Columns.ShopId, wawiShop.WawiId)
						.Where(Columns.WawiId, artikel.WawiId)
						.ExecuteFirst() ?? new UWawiDeletion
						{
							ShopId = wawiShop.WawiId,
							WawiId = artikel.WawiId
						};
					uDeletion.ArtNr = artikel.ArtikelNummer;
					// Refreshing the date on every call restarts the one-day wait used by the
					// first GetDeletedArticles.
					uDeletion.DeletionDate = DateTime.Now;
					unicorn.Save(uDeletion);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
			try
			{
				var uArtikel = UArtikel.GetFromWawiId(unicorn, uShop, artikel);
				if (uArtikel != null)
				{
					UDeletionQueue.InsertManually(unicorn, uShop, uArtikel);
					UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Del, true, false, true, uArtikel, "UWawiDeletion", true, false);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}
			// Articles whose parent has a positive WawiId are also handled as variants: a
			// VakoArtikel is built from the parent but carries the child's WawiId for the variant
			// lookup.
			if (artikel.Parent != null && artikel.Parent.WawiId > 0)
			{
				try
				{
					var vakoArtikel = new VakoArtikel(artikel.Parent) { WawiId = artikel.WawiId };
					var uVariant = UVariant.GetFromWawiId(unicorn, uShop, vakoArtikel);
					if (uVariant != null)
					{
						UDeletionQueue.InsertManually(unicorn, uShop, uVariant);
						UVariant.CheckAction(unicorn, uShop, vakoArtikel, ActionValue.Del, false);
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
			}
		}

		private static readonly object locker = new object();
	}

	/// <summary>
	/// Stores each distinct log text once; ULog rows refer to it through kMessage.
	/// </summary>
	[Serializable]
	public class ULogMessage : UnicornTable
	{
		public ULogMessage() : base(typeof(Columns)) { }

		public enum Columns
		{
			ID, Message
		}

		public override string TableName { get { return "tLogMessage"; } }

		public string Message { get { return (string)this[(int)Columns.Message]; } set { this[(int)Columns.Message] = value; } }

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.ID, "kId");
			RegisterColumn((int) Columns.Message, "cMessage");
		}

		/// <summary>
		/// Deletes message rows that no ULog row refers to. It connects as MasterLogin with the
		/// licence sa password and the unicorn database and instance.
		/// </summary>
		public static void Clear()
		{
            try
            {
                var masterLogin = new MasterLogin();
                var unicornLogin = new UnicornLogin();
                masterLogin.Password = new LicenceLogin().Password;
                masterLogin.Database = unicornLogin.Database;
                masterLogin.Instance = unicornLogin.Instance;

                DatabaseConnector.DoWith(unicorn =>
                {
                    unicorn.Execute("DELETE FROM " + new ULogMessage().TableName +
                                    " WHERE kId NOT IN (SELECT DISTINCT kMessage FROM " +
                                    new ULog().TableName + ")");
                }, masterLogin);
            }
            catch (Exception ex)
            {
                // Only a failure whose message contains "timeout", in any case, falls back to
                // TRUNCATE, which empties the whole table, referenced rows included. Other
                // failures are just logged.
                if (ex.Message.HasContent() && ex.Message.ToLower().Contains("timeout"))
                {
                    try
                    {
                        var masterLogin = new MasterLogin();
                        var unicornLogin = new UnicornLogin();
                        masterLogin.Password = new LicenceLogin().Password;
                        masterLogin.Database = unicornLogin.Database;
                        masterLogin.Instance = unicornLogin.Instance;

                        DatabaseConnector.DoWith(unicorn =>
                        {
                            unicorn.Execute("TRUNCATE TABLE " + new ULogMessage().TableName);
                        }, masterLogin);
                    }
                    catch (Exception ex2)
                    {
                        Log.Warning(ex2);
                    }
                }
                else
                {
                    Log.Warning(ex);
                }
            }
		}

		// Lock to prevent double messages
		private static readonly object messageLocker = new object();

		public static ULogMessage GetOrCreate(DatabaseConnector unicorn, string message)
		{
			ULogMessage uLogMessage = null;
			try
			{
				lock (messageLocker)
				{
					// Cutting to 8000 characters before the lookup makes the search compare the
					// same text that would be stored, so long messages still find their row.
					message = TextUtils.Cut(message, 8000);
					uLogMessage = unicorn
										.Select<ULogMessage>()
										.Where(Columns.Message, message)
										.ExecuteFirst();
					if (uLogMessage == null)
					{
						uLogMessage = new ULogMessage
										{
											Message = message
										};
						unicorn.Save(uLogMessage);
					}
				}
			}
			catch (Exception ex)
			{
				// The warning is logged and the method carries on; when the select throws, null is
				// returned.
				Log.Warning(ex);
			}

			return uLogMessage;
		}
	}

	/// <summary>
	/// One log entry: its level, time, shop and marketplace, the id of its ULogMessage text and an
	/// upload flag.
	/// </summary>
	[Serializable]
	public class ULog : UnicornTable
	{
		public ULog() : base(typeof(Columns)) { }

		public enum Columns
		{
			ID, LogType, Occurred, Message, MarketplaceId, ShopId, ShopName, Uploaded
		}

		public override string TableName { get { return "tLog"; } }

		/// <summary>
		/// The level is stored as an int and read back through Convert.ToInt16 before the enum
		/// cast.
		/// </summary>
		public Log.LogLevel LogType { get { return (Log.LogLevel)Convert.ToInt16(this[(int)Columns.LogType]); } set { this[(int)Columns.LogType] = (int)value; } }
		public DateTime Occurred { get { return (DateTime)this[(int)Columns.Occurred]; } set { this[(int)Columns.Occurred] = value; } }
		public int Message { get { return GetValue<int>((int)Columns.Message); } set { this[(int)Columns.Message] = value; } }
		public int MarketplaceId { get { return GetValue<int>((int)Columns.MarketplaceId); } set { this[(int)Columns.MarketplaceId] = value; } }
		public int ShopId { get { return GetValue<int>((int)Columns.ShopId); } set { this[(int)Columns.ShopId] = value; } }
		public string ShopName { get { return (string)this[(int)Columns.ShopName]; } set { this[(int)Columns.ShopName] = value; } }
		/// <summary>
		/// A null or non-bool value reads as false, matching the not-uploaded filter used for
		/// batching.
		/// </summary>
		public bool Uploaded { get { return (this[(int)Columns.Uploaded] as bool?).GetValueOrDefault(false); } set { this[(int)Columns.Uploaded] = value; } }

		protected override void RegisterColumns()
		{
			RegisterColumn(0, "kId");
			RegisterColumn((int)Columns.LogType, "kLogType");
			RegisterColumn((int)Columns.Occurred, "dOccurred");
			RegisterColumn((int)Columns.Message, "kMessage");
			RegisterColumn((int)Columns.MarketplaceId, "kMarketplaceId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.ShopName, "cShopName");
			RegisterColumn((int)Columns.Uploaded, "bUploaded");
		}

		/// <summary>
		/// Builds the upload record by loading the message text by id. It returns null when the
		/// text row is missing or anything throws, and the exception is dropped without logging.
		/// </summary>
		public LogUploadBatchEntity ToLogUploadBatchEntity(DatabaseConnector unicorn)
		{
			try
			{
				var message = unicorn
					.Select<ULogMessage>()
							.Where(ULogMessage.Columns.ID, Message)
							.ExecuteFirst();
				if (message == null)
					return null;
				var result = new LogUploadBatchEntity
				{
					ShopId = ShopId,
					LogType = (int)LogType,
					Marketplace = MarketplaceId,
					Message = message.Message,
					ShopName = ShopName
				};
				if (!result.ShopName.HasContent())
					result.ShopName = "unknown";
				// HH gives 24-hour time, so 2:05:09 PM becomes 14:05:09 in the time part.
				result.Occurred = Occurred.ToString("yyyy-MM-dd HH:mm:ss");
				return result;
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// The 250 oldest rows not yet uploaded, in batches of 25.
		/// </summary>
		public static IEnumerable<List<ULog>> GetTop250NotUploadedIn25Batches(DatabaseConnector unicorn)
		{
			// Rows with a null bUploaded count as not uploaded. The query runs when enumeration
			// starts, and 60 matching rows would yield batches of 25, 25 and 10.
			var rows = unicorn.Select<ULog>().WhereRaw("(bUploaded = 0 OR bUploaded IS NULL)").OrderBy(Columns.Occurred).Top(250).Execute();
			for (int i = 0; i < rows.Count; i += 25)
				yield return rows.Skip(i).Take(25).ToList();
		}

		public static void DeleteRaw(DatabaseConnector unicorn, List<ULog> rows)
		{
			// An empty list skips the call, so no DELETE with an empty id set is sent.
			if (rows.Count > 0)
				unicorn.Delete<ULog>().WhereIn(Columns.ID, rows.Select(r => r.Id)).Execute();
		}

		/// <summary>
		/// Prunes tLog of uploaded rows and rows older than a day, using the same login and timeout
		/// fallback as ULogMessage.Clear, then optionally prunes messages.
		/// </summary>
		public static void Clear(bool alsoClearLogMessage = true)
		{
            try
            {
                var masterLogin = new MasterLogin();
                var unicornLogin = new UnicornLogin();
                masterLogin.Password = new LicenceLogin().Password;
                masterLogin.Database = unicornLogin.Database;
                masterLogin.Instance = unicornLogin.Instance;

                DatabaseConnector.DoWith(unicorn =>
                {
                    unicorn.Execute("DELETE FROM " + new ULog().TableName +
                                    " WHERE bUploaded = 1 OR dOccurred < DATEADD(day,-1, GETDATE())");
                }, masterLogin);
            }
            catch (Exception ex)
            {
                if (ex.Message.HasContent() && ex.Message.ToLower().Contains("timeout"))
                {
                    try
                    {
                        var masterLogin = new MasterLogin();
                        var unicornLogin = new UnicornLogin();
                        masterLogin.Password = new LicenceLogin().Password;
                        masterLogin.Database = unicornLogin.Database;
                        masterLogin.Instance = unicornLogin.Instance;

                        DatabaseConnector.DoWith(unicorn =>
                        {
                            unicorn.Execute("TRUNCATE TABLE " + new ULog().TableName);
                        }, masterLogin);
                    }
                    catch (Exception ex2)
                    {
                        Log.Warning(ex2);
                    }
                }
                else
                {
                    Log.Warning(ex);
                }
            }
		    // Runs after the log prune, even if that prune failed, so message rows it just left
		    // unreferenced are removed in the same call.
		    if (alsoClearLogMessage)
		        ULogMessage.Clear();
		}
	}

	/// <summary>
	/// Row for tPortalNeu holding a marketplace, portal id and EAN. Sync is write-only, so its
	/// value is set but never read back through this class.
	/// </summary>
	[Serializable]
	public sealed class UPortalNeu : UnicornTable
	{
		public UPortalNeu()
			: base(typeof(Columns))
		{ }

		public enum Columns
		{
			ID, Marketplace, PortalId, Ean, Sync
		}

		public override string TableName { get { return "tPortalNeu"; } }

		public string Marketplace { get { return (string)this[(int)Columns.Marketplace]; } set { this[(int)Columns.Marketplace] = value; } }
		public string PortalId { get { return (string)this[(int)Columns.PortalId]; } set { this[(int)Columns.PortalId] = value; } }
		public string Ean { get { return (string)this[(int)Columns.Ean]; } set { this[(int)Columns.Ean] = value; } }
		public bool Sync { set { this[(int)Columns.Sync] = value; } }


		protected override void RegisterColumns()
		{
			RegisterColumn(0, "kId");
			RegisterColumn(1, "cMarketplace");
			RegisterColumn(2, "cPortalId");
			RegisterColumn(3, "cEan");
			RegisterColumn(4, "bSync");
		}
	}
}
