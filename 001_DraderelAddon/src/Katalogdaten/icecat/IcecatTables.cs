/*
 * Maps Wawi database tables used by the catalogue-data lookup to row classes. Each class names its
 * table, lists its columns in a Columns enum and maps each enum member to a database column name
 * in RegisterColumns. Its properties read and write the row through that same enum index.
 */
using System;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Addon.Katalogdaten.icecat
{
	/// <summary>
	/// Attribute of an article in the old Wawi schema; its text lives in tTextattr (Text), a short value
	/// in a string attribute (String, 0 when the text is used).
	/// </summary>
	[Serializable]
	public sealed class TAttribut : WawiTable
	{
		/// <summary>
		/// The member order gives the index that the properties and RegisterColumns share, so a new
		/// column needs both an enum member and a RegisterColumn call.
		/// </summary>
		public enum Columns { Id, Artikel, CName, Text, String }

		public TAttribut() : base(typeof(Columns)) { }

		public override string TableName => "tAttribut";

		public long Artikel { get => GetValue<long>((int) Columns.Artikel); set => this[(int) Columns.Artikel] = value; }
		public string Name { get => GetValue<string>((int) Columns.CName); set => this[(int) Columns.CName] = value; }
		/// <summary>
		/// Text and String hold ids (kTextattr, kStringattr), not the values; the text itself is
		/// found in the tTextattr row with that id.
		/// </summary>
		public long Text { get => GetValue<long>((int) Columns.Text); set => this[(int) Columns.Text] = value; }
		public long String { get => GetValue<long>((int) Columns.String); set => this[(int) Columns.String] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.Id, "kAttribut");
			RegisterColumn((int) Columns.Artikel, "kArtikel");
			RegisterColumn((int) Columns.CName, "cName");
			RegisterColumn((int) Columns.Text, "kTextattr");
			RegisterColumn((int) Columns.String, "kStringattr");
		}
	}

	/// <summary>
	/// One text value per kTextattr id; a TAttribut points here through its Text property.
	/// </summary>
	[Serializable]
	public sealed class TTextattr : WawiTable
	{
		public enum Columns { Id, Value }

		public TTextattr() : base(typeof(Columns)) { }

		public override string TableName => "tTextattr";

		/// <summary>
		/// Value is the whole text behind one kTextattr id.
		/// </summary>
		public string Value { get => GetValue<string>((int) Columns.Value); set => this[(int) Columns.Value] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.Id, "kTextattr");
			RegisterColumn((int) Columns.Value, "cValue");
		}
	}

	/// <summary>
	/// Free name/value attribute of an article (the catalogue lookup keeps its date stamp here).
	/// </summary>
	[Serializable]
	public sealed class TArtikelAttribute : WawiTable
	{
		public enum Columns { Id, Artikel, Name, Value }

		public TArtikelAttribute() : base(typeof(Columns)) { }

		public override string TableName => "tArtikelAttribute";

		/// <summary>
		/// Unlike TAttribut, the value is stored in this row's own cValue, with no second table.
		/// </summary>
		public long Artikel { get => GetValue<long>((int) Columns.Artikel); set => this[(int) Columns.Artikel] = value; }
		public string Name { get => GetValue<string>((int) Columns.Name); set => this[(int) Columns.Name] = value; }
		public string Value { get => GetValue<string>((int) Columns.Value); set => this[(int) Columns.Value] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.Id, "kArtikelAttribute");
			RegisterColumn((int) Columns.Artikel, "kArtikel");
			RegisterColumn((int) Columns.Name, "cName");
			RegisterColumn((int) Columns.Value, "cValue");
		}
	}

	/// <summary>
	/// Picture row of the old schema with its data, shop slot (cInetPict) and running number.
	/// </summary>
	[Serializable]
	public sealed class TArtikelBildFull : WawiTable
	{
		/// <summary>
		/// Enum names differ from the property names: FArtikel backs Artikel and BInet backs Size.
		/// </summary>
		public enum Columns { Id, FArtikel, Nr, Path, Pict, BInet, DelInet, Inet, InetPict, Mod, MainArtikelBild, ArtikelBildLfd }

		public TArtikelBildFull() : base(typeof(Columns)) { }

		public override string TableName => "tArtikelbild";

		public long Artikel { get => GetValue<long>((int) Columns.FArtikel); set => this[(int) Columns.FArtikel] = value; }
		/// <summary>
		/// As a byte, Nr holds picture numbers 0 to 255 only.
		/// </summary>
		public byte Nr { get => GetValue<byte>((int) Columns.Nr); set => this[(int) Columns.Nr] = value; }
		public string Path { get => GetValue<string>((int) Columns.Path); set => this[(int) Columns.Path] = value; }
		/// <summary>
		/// bBild holds the picture data itself, next to its path in cPfad.
		/// </summary>
		public byte[] Pict { get => GetValue<byte[]>((int) Columns.Pict); set => this[(int) Columns.Pict] = value; }
		public int Size { get => GetValue<int>((int) Columns.BInet); set => this[(int) Columns.BInet] = value; }
		public string DelInet { get => GetValue<string>((int) Columns.DelInet); set => this[(int) Columns.DelInet] = value; }
		public string Inet { get => GetValue<string>((int) Columns.Inet); set => this[(int) Columns.Inet] = value; }
		public string InetPict { get => GetValue<string>((int) Columns.InetPict); set => this[(int) Columns.InetPict] = value; }
		public string Mod { get => GetValue<string>((int) Columns.Mod); set => this[(int) Columns.Mod] = value; }
		public int MainArtikelBild { get => GetValue<int>((int) Columns.MainArtikelBild); set => this[(int) Columns.MainArtikelBild] = value; }
		public long ArtikelBildLfd { get => GetValue<long>((int) Columns.ArtikelBildLfd); set => this[(int) Columns.ArtikelBildLfd] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.Id, "kArtikelbild");
			RegisterColumn((int) Columns.FArtikel, "kArtikel");
			RegisterColumn((int) Columns.Nr, "nNr");
			RegisterColumn((int) Columns.Path, "cPfad");
			RegisterColumn((int) Columns.Pict, "bBild");
			// BInet is mapped to nSize, the column behind the Size property.
			RegisterColumn((int) Columns.BInet, "nSize");
			RegisterColumn((int) Columns.DelInet, "cDelInet");
			RegisterColumn((int) Columns.Inet, "cInet");
			RegisterColumn((int) Columns.InetPict, "cInetPict");
			RegisterColumn((int) Columns.Mod, "dMod");
			RegisterColumn((int) Columns.MainArtikelBild, "kMainArtikelbild");
			RegisterColumn((int) Columns.ArtikelBildLfd, "nArtikelBildLfd");
		}
	}
}
