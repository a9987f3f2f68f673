/*
 * Caches paid translations in tTranslation, one per hash and sprache.Iso pair. GetTranslation
 * reads through the ten-minute table cache and returns string.Empty both when no row matches and
 * when the stored text is null. AddTranslation looks the pair up without the cache, then
 * overwrites the row it finds or builds a new one. Repeated calls for the same pair therefore
 * update one row instead of adding more.
 */
using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Translations already paid for (tTranslation), found by the hash of the source text and the
	/// target language.
	/// </summary>
	[Serializable]
	public sealed class UTranslation : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// Order matters: each member's int value is the index passed to RegisterColumn and
			/// read back by GetValue.
			/// </summary>
			ID, Hash, Sprache, Translation, Created
		}

		public UTranslation() : base(typeof(Columns)) { }

		public override string TableName => "tTranslation";

		public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(10);

		public string Hash { get => GetValue<string>(Columns.Hash); set => this[Columns.Hash] = value; }
		public string Sprache { get => GetValue<string>(Columns.Sprache); set => this[Columns.Sprache] = value; }
		public string Translation { get => GetValue<string>(Columns.Translation); set => this[Columns.Translation] = value; }
		public DateTime? Created { get => GetValue<DateTime?>(Columns.Created); set => this[Columns.Created] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Hash, "cHash");
			RegisterColumn((int)Columns.Sprache, "cSprache");
			RegisterColumn((int)Columns.Translation, "cTranslation");
			RegisterColumn((int)Columns.Created, "dCreated");
		}

		public static string GetTranslation(DatabaseConnector unicorn, string hash, Sprache sprache) =>
			unicorn.Select<UTranslation>().Where(Columns.Hash, hash).Where(Columns.Sprache, sprache.Iso).ExecuteFirst()?.Translation ?? string.Empty;

		public static void AddTranslation(DatabaseConnector unicorn, string hash, Sprache sprache, string translation)
		{
			var entry = unicorn.Select<UTranslation>().WithoutCache().Where(Columns.Hash, hash).Where(Columns.Sprache, sprache.Iso).ExecuteFirst()
						?? new UTranslation { Hash = hash, Sprache = sprache.Iso, Created = DateTime.Now };
			entry.Translation = translation;
			unicorn.Save(entry);
		}
	}
}
