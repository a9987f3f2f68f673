using System;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Results of checking links (tLinkCache): whether the page answered and whether it is a
	/// JTL shop page. A result counts for one day.
	/// </summary>
	[Serializable]
	public sealed class ULinkCache : UnicornTable
	{
		public enum Columns
		{
			ID, Url, Online, JtlShop, Checked
		}

		public ULinkCache() : base(typeof(Columns)) { }

		public override string TableName => "tLinkCache";

		public string Url { get => GetValue<string>(Columns.Url); set => this[Columns.Url] = value; }
		public bool Online { get => GetValue<bool>(Columns.Online); set => this[Columns.Online] = value; }
		public bool? JtlShop { get => GetValue<bool?>(Columns.JtlShop); set => this[Columns.JtlShop] = value; }
		public DateTime? Checked { get => GetValue<DateTime?>(Columns.Checked); set => this[Columns.Checked] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Url, "cUrl");
			RegisterColumn((int)Columns.Online, "bOnline");
			RegisterColumn((int)Columns.JtlShop, "bJtlShop");
			RegisterColumn((int)Columns.Checked, "dChecked");
		}

		private static ULinkCache Get(DatabaseConnector unicorn, string url) =>
			unicorn.Select<ULinkCache>().Where(Columns.Url, url).Where(Columns.Checked, ">", DateTime.Now.AddDays(-1)).ExecuteFirst();

		/// <summary>
		/// Null when the link was not checked within the last day.
		/// </summary>
		public static bool? IsOnline(DatabaseConnector unicorn, string url) => Get(unicorn, url)?.Online;

		public static bool? IsJtlShop(DatabaseConnector unicorn, string url) => Get(unicorn, url)?.JtlShop;

		public static void AddUrl(DatabaseConnector unicorn, string url, bool online, bool jtlShop = false)
		{
			var entry = unicorn.Select<ULinkCache>().WithoutCache().Where(Columns.Url, url).ExecuteFirst() ?? new ULinkCache { Url = url };
			entry.Online = online;
			entry.JtlShop = jtlShop;
			entry.Checked = DateTime.Now;
			unicorn.Save(entry);
		}
	}
}
