using System;
using System.Text.RegularExpressions;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Xunit;

namespace Draderel.Tests.Database
{
	/// <summary>
	/// Points the program's logins (kept in the registry) at the SQL Server stand-in that .ci/test
	/// starts (its address comes in DRADEREL_TEST_SQL) and creates the program's tables from its
	/// schema script.
	/// </summary>
	public class SqlServerFixture
	{
		public const string Password = "sa";

		public string Instance { get; } = Environment.GetEnvironmentVariable("DRADEREL_TEST_SQL") ?? "127.0.0.1,14330";

		public SqlServerFixture()
		{
			new UnicornLogin(true) { Instance = Instance, User = "sa", Password = Password };
			new LicenceLogin(true) { Password = Password };
			var tables = Regex.Split(Draderel.Properties.Resources.draderel1, @"(?=CREATE TABLE)");
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				foreach (var table in tables)
					if (table.StartsWith("CREATE TABLE"))
						Create(unicorn, table);
			});
			DatabaseConnector.DoWith(licence => Create(licence, Draderel.Properties.Resources.licence.Substring(Draderel.Properties.Resources.licence.IndexOf("CREATE TABLE"))), new LicenceLogin());
		}

		private static void Create(DatabaseConnector database, string table)
		{
			try
			{
				database.Execute(table);
			}
			catch (ReadException e) when (e.InnerException?.Message.Contains("already an object") == true)
			{
				// a server kept from an earlier run
			}
		}
	}

	[CollectionDefinition("SqlServer")]
	public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
	{
	}
}
