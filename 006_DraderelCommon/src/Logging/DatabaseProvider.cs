/*
 * Writes log messages to the application's SQL Server database along two routes. Update-level
 * messages go straight into tLastError over a short-lived connection built from UnicornLogin.
 * Warning and higher become ULog rows, written through DatabaseConnector.DoWithUnicorn, that point
 * at a ULogMessage text entry. A static MemoryCache, keyed on the scrubbed text plus level and
 * shop data, stops the same message being inserted more than once per ten seconds. Messages that
 * match LogProvider.ExclusionMessages skip both routes, and the message is returned unchanged.
 */
namespace Draderel.Common.Logging
{
	using System;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Runtime.Caching;

	using Draderel.Common.Database;
	using Draderel.Common.Database.Unicorn;
	using Draderel.Common.Logging;
	using Draderel.Common.Settings;
	using Draderel.Common.Utils;

	public class DatabaseProvider : LogProvider
	{
		private static readonly MemoryCache databaseProviderCache = new MemoryCache("LogProvider.DatabaseProvider");
		
		private static readonly TimeSpan cacheLifeTime = TimeSpan.FromSeconds(10);

		/// <summary>
		/// Static, so every instance shares it. It keeps the cache check and the following Add
		/// together; without it, two threads could both insert the same message.
		/// </summary>
		private static readonly object locker = new object();

		public DatabaseProvider()
			: base(false)
		{
		}

		/// <inheritdoc />
		protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
		{
			// Case-insensitive substring match against each exclusion entry; a hit returns before
			// any database work.
			if (LogProvider.ExclusionMessages.Any(msg => message.Message.ToLower().Contains(msg.ToLower())))
			{
				return message;
			}

			if (message.Level == Log.LogLevel.Update)
			{
				ILogin login = new UnicornLogin();
				using (SqlConnection conn =
					new SqlConnection(
						$"user id={login.User};password={login.Password};server={login.Instance};Trusted_Connection=no;database={login.Database};connection timeout={3}"))
				{
					SqlCommand sqlCommand = null;
					try
					{
						conn.Open();
						sqlCommand = new SqlCommand("INSERT INTO tLastError (dDateTime, kType, cMessage) VALUES (@dDateTime, @kType, @cMessage)", conn);
						sqlCommand.Parameters.AddWithValue("@dDateTime", message.TimeStamp);
						sqlCommand.Parameters.AddWithValue("@kType", message.Level);
						sqlCommand.Parameters.AddWithValue("@cMessage", message.Message);
						sqlCommand.ExecuteNonQuery();
						ExceptionUtils.DoCatched(() => sqlCommand.Dispose());
						ExceptionUtils.DoCatched(() => sqlCommand = null);
					}
					catch (SqlException e)
					{
						log.Error("Could add logentry to tLastError");
						log.Error(e);
						if (sqlCommand != null)
						{
							ExceptionUtils.DoCatched(() => sqlCommand.Dispose());
						}

						if (sqlCommand != null)
						{
							ExceptionUtils.DoCatched(() => sqlCommand = null);
						}
					}

					finally
					{
						try
						{
							conn.Close();
						}
						catch (SqlException)
						{
						}

						if (sqlCommand != null)
						{
							ExceptionUtils.DoCatched(() => sqlCommand.Dispose());
						}

						if (sqlCommand != null)
						{
							ExceptionUtils.DoCatched(() => sqlCommand = null);
						}
					}
				}
			}

			// Update (2) lies below Warning (4), so Update messages reach only tLastError above.
			// This block takes Warning and every higher value.
			if (message.Level >= Log.LogLevel.Warning)
			{
				try
				{
					lock (locker)
					{
						DatabaseConnector.DoWithUnicorn(unicorn =>
															{
																// StringsToHide are removed before the key is built,
																// so neither the cache key nor the stored text
																// contains them.
																var enhancedMessage = message.Message;
																foreach (var replacement in LogProvider.StringsToHide)
																{
																	enhancedMessage = enhancedMessage.Replace(replacement, string.Empty);
																}

																var s = $"Level: {message.Level} Marketplace: {(int)message.MarketplaceId} Shop: {(int)message.ShopId} ShopName: {message.ShopName} Message: {enhancedMessage}";

																// Example: the same Warning for the same shop logged
																// 50 times within three seconds gives one ULog row.
																// A different ShopName makes another key and so
																// another row.
																if (!databaseProviderCache.Contains(s))
																{
																	ULogMessage logMessage = ULogMessage.GetOrCreate(unicorn, enhancedMessage);
																	// A null result writes and caches nothing, so the
																	// next identical message tries again.
																	if (logMessage != null)
																	{
																		ULog uMessage = new ULog
																						{
																							LogType = message.Level,
																							Occurred
																								= message
																									.TimeStamp,
																							Message = (int)logMessage.Id,
																							MarketplaceId
																								= (int)
																								message.MarketplaceId,
																							ShopId = (int)message.ShopId,
																							ShopName
																								= message.ShopName,
																							Uploaded = false
																						};

																		unicorn.Insert(uMessage);
																		// Later checks look only at whether the key is
																		// present; the stored Id is never read back.
																		databaseProviderCache.Add(s, uMessage.Id, new CacheItemPolicy { AbsoluteExpiration = DateTimeOffset.Now.Add(cacheLifeTime) });
																	}
																}
															});
					}
				}
				catch (Exception)
				{
					// Do not log exceptions here or else neverending loop
				}
			}

			return message;
		}
	}
}
