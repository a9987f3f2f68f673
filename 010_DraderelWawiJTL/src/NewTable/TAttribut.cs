/*
 * Maps rows of the tAttribut table onto a column-indexed record and adds static helpers that read,
 * create and delete attributes. Each property reads or writes a slot of the base record by the
 * position of its Columns member, and RegisterColumns pairs those positions with database column
 * names, so the enum order, the properties and the registrations must stay in step. The create
 * helpers first call a procedure wrapper that adds the attribute, then find its id again through
 * its language name and link it to a shop through TAttributShop. DeleteUnusedAttributes works the
 * other way: it starts from a shop's links and removes attributes that no article row refers to.
 */
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Procedures;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TAttribut : WawiTable
    {
        #region Columns

        /// <summary>
        /// Slot positions in the base record: Id is 0 and each following member takes the next
        /// number, which must match the order used in RegisterColumns.
        /// </summary>
        public enum Columns
        {
            Id = 0,
            IstMehrsprachig,
            IstFreifeld,
            Sortierung,
            Beschreibung,
            Bezugstyp,
            Ausgabeweg,
            IstStandard,
            FeldTyp,
            RegEx,
            GruppeName,
            ReadOnly
        }

        #endregion

        /// <summary>
        /// Passes the Columns enum type to the base constructor, which ties this record to the
        /// positions listed above.
        /// </summary>
        public TAttribut()
            : base(typeof(Columns))
        {
        }

        public static List<long> GetIds(DatabaseConnector wawi)
        {
            // Only the Id column is selected, so the list holds one entry per row in the table; an
            // empty table gives an empty list.
            return wawi.Select<TAttribut>().ExplicitColumns(Columns.Id).Execute().Select(a => a.Id).ToList();
        }

        /// <summary>
        /// Removes the attributes linked to the shop that no article uses any more, with their names and shop links.
        /// </summary>
        public static void DeleteUnusedAttributes(DatabaseConnector wawi, long shopId)
        {
            // Each link row is checked on its own, so an attribute linked to the shop more than
            // once is tested once per link.
            foreach (TAttributShop link in wawi.Select<TAttributShop>().Where(TAttributShop.Columns.Shop, shopId).Execute())
            {
                // One TArtikelAttribut row for the attribute is enough to keep it, so the lookup
                // stops at the first match.
                if (wawi.Select<TArtikelAttribut>().Where(TArtikelAttribut.Columns.Attribut, link.Attribut).ExecuteFirst() != null)
                    continue;
                // The link and language rows are removed before the attribute row. This delete
                // filters only by attribute, so it also drops that attribute's links to other
                // shops.
                wawi.Delete<TAttributShop>().Where(TAttributShop.Columns.Attribut, link.Attribut).Execute();
                wawi.Delete<TAttributSprache>().Where(TAttributSprache.Columns.Attribut, link.Attribut).Execute();
                wawi.Delete<TAttribut>().Where(Columns.Id, link.Attribut).Execute();
            }
        }


        public override string TableName
        {
            get { return "tAttribut"; }
        }

        /// <summary>
        /// Flag columns such as this one are stored as byte; CreateEigenesFeldIfNotExist in
        /// TAttributSprache writes 0 or 1 into them.
        /// </summary>
        public byte IstMehrsprachig
        {
            get { return GetValue<byte>((int)Columns.IstMehrsprachig); }
            set { this[(int)Columns.IstMehrsprachig] = value; }
        }

        public byte IstFreifeld
        {
            get { return GetValue<byte>((int)Columns.IstFreifeld); }
            set { this[(int)Columns.IstFreifeld] = value; }
        }

        public int Sortierung
        {
            get { return GetValue<int>((int)Columns.Sortierung); }
            set { this[(int)Columns.Sortierung] = value; }
        }

        public string Beschreibung
        {
            // String columns are cast straight from the indexer, while numeric columns go through
            // GetValue.
            get { return (string)this[(int)Columns.Beschreibung]; }
            set { this[(int)Columns.Beschreibung] = value; }
        }

        public byte Bezugstyp
        {
            get { return GetValue<byte>((int)Columns.Bezugstyp); }
            set { this[(int)Columns.Bezugstyp] = value; }
        }

        public byte Ausgabeweg
        {
            get { return GetValue<byte>((int)Columns.Ausgabeweg); }
            set { this[(int)Columns.Ausgabeweg] = value; }
        }

        public byte IstStandard
        {
            get { return GetValue<byte>((int)Columns.IstStandard); }
            set { this[(int)Columns.IstStandard] = value; }
        }

        public int FeldTyp
        {
            get { return GetValue<int>((int)Columns.FeldTyp); }
            set { this[(int)Columns.FeldTyp] = value; }
        }

        public string RegEx
        {
            get { return (string)this[(int)Columns.RegEx]; }
            set { this[(int)Columns.RegEx] = value; }
        }

        public string GruppeName
        {
            get { return (string)this[(int)Columns.GruppeName]; }
            set { this[(int)Columns.GruppeName] = value; }
        }

        public byte ReadOnly
        {
            get { return GetValue<byte>((int)Columns.ReadOnly); }
            set { this[(int)Columns.ReadOnly] = value; }
        }

        /// <summary>
        /// Binds each enum position to its column name. These strings must equal the table's column
        /// names exactly, including the k, n and c prefixes.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kAttribut");
            RegisterColumn((int)Columns.IstMehrsprachig, "nIstMehrsprachig");
            RegisterColumn((int)Columns.IstFreifeld, "nIstFreifeld");
            RegisterColumn((int)Columns.Sortierung, "nSortierung");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
            RegisterColumn((int)Columns.Bezugstyp, "nBezugstyp");
            RegisterColumn((int)Columns.Ausgabeweg, "nAusgabeweg");
            RegisterColumn((int)Columns.IstStandard, "nIstStandard");
            RegisterColumn((int)Columns.FeldTyp, "kFeldTyp");
            RegisterColumn((int)Columns.RegEx, "cRegEx");
            RegisterColumn((int)Columns.GruppeName, "cGruppeName");
            RegisterColumn((int)Columns.ReadOnly, "nReadOnly");
        }

        /// <summary>
        /// Creates or updates the attribute with its values through the procedure wrapper. Only
        /// when a shop with a positive WawiId is given does it then find the attribute's id by name
        /// and link it to that shop. A null shop, or a lookup that finds nothing, ends the method
        /// after the first step and leaves the attribute unlinked.
        /// </summary>
        public static void CreateNewWawiAttribute(DatabaseConnector wawi, WawiShop wawiShop, string name, string beschreibung, System.Collections.Generic.List<string> werte, string gruppe = "unicorn 2", Sprache sprache = null)
        {
            Procedures.Wawi.AddOrUpdateAttribut(wawi, gruppe, name, beschreibung, werte, sprache);
            if (wawiShop == null || wawiShop.WawiId <= 0)
            {
                return;
            }

            // The wrapper call yields no id here, so the attribute is found again by its language
            // name.
            var attributId = GetAttributId(wawi, gruppe, name);
            if (!attributId.HasValue)
            {
                return;
            }

            TAttributShop.GetOrCreate(wawi, attributId.Value, wawiShop.WawiId);
        }

        /// <summary>
        /// A marketplace attribute under its name in the given language (else its default name), with its values in that language (else the default language's).
        /// </summary>
        public static void CreateNewWawiAttribute(DatabaseConnector wawi, WawiShop wawiShop, Common.Interface.MarketplaceAttribute attribute, string gruppe = "unicorn 2", Sprache sprache = null)
        {
            // With sprache null, the default language is used for both lookups. Example: if Names
            // has no entry for that language, DefaultName is used; if Values for it hold "a", "",
            // "a", "b", the list passed on is "a", "b".
            var lang = sprache ?? Common.Interface.MarketplaceAttribute.DEFAULT_LANGUAGE;
            string name = attribute.Names.ContainsKey(lang) && !string.IsNullOrEmpty(attribute.Names[lang]) ? attribute.Names[lang] : attribute.DefaultName;
            // Values fall back to the default language only when the requested language has no
            // entry or a null one. When neither exists, the call below passes an empty list rather
            // than null.
            var values = attribute.Values.ContainsKey(lang) && attribute.Values[lang] != null ? attribute.Values[lang]
                : attribute.Values.ContainsKey(Common.Interface.MarketplaceAttribute.DEFAULT_LANGUAGE) ? attribute.Values[Common.Interface.MarketplaceAttribute.DEFAULT_LANGUAGE] : null;
            // The caller's sprache, possibly null, is passed on rather than the resolved lang.
            CreateNewWawiAttribute(wawi, wawiShop, name, attribute.Description, values?.Where(v => !string.IsNullOrEmpty(v.Value)).Select(v => v.Value).Distinct().ToList() ?? new System.Collections.Generic.List<string>(), gruppe, sprache);
        }

        /// <summary>
        /// Same flow as the first CreateNewWawiAttribute, but the attribute is made through
        /// AddFunktionsAttribut with no value list.
        /// </summary>
        public static void CreateNewWawiFunktionsAttribute(DatabaseConnector wawi, WawiShop wawiShop, string name, string beschreibung, string wert, string gruppe = "unicorn 2")
        {
            Procedures.Wawi.AddFunktionsAttribut(wawi, gruppe, name, beschreibung);
            if (wawiShop == null || wawiShop.WawiId <= 0)
            {
                return;
            }

            var attributId = GetAttributId(wawi, gruppe, name);
            if (!attributId.HasValue)
            {
                return;
            }

            TAttributShop.GetOrCreate(wawi, attributId.Value, wawiShop.WawiId);
        }

        /// <summary>
        /// Returns the first attribute with Bezugstyp 0 and IstFreifeld 0 whose language row
        /// carries the name, so free fields made by CreateEigenesFeldIfNotExist never match. Single
        /// quotes in the name are doubled for the SQL literal: O'Neil becomes O''Neil. A null name
        /// yields an empty literal.
        /// </summary>
        private static long? GetAttributId(DatabaseConnector wawi, string gruppe, string name)
        {
            // Only the id column is loaded because only the id is returned; no match gives null.
            return wawi.Select<TAttribut>()
                .ExplicitColumns(Columns.Id)
                .Join(new TAttributSprache(), TAttributSprache.Columns.Attribut, Columns.Id)
                .Where(Columns.Bezugstyp, 0)
                .Where(Columns.IstFreifeld, 0)
                .WhereRaw("AND tAttributSprache.cName = '" + name?.Replace("'", "''") + "'")
                .ExecuteFirst()?.Id;
        }

        /// <summary>
        /// Same filter as GetAttributId, but the whole row is loaded; null when nothing matches.
        /// </summary>
        public static TAttribut GetAttribut(DatabaseConnector wawi, string gruppe, string name)
        {
            return wawi.Select<TAttribut>()
                .Join(new TAttributSprache(), TAttributSprache.Columns.Attribut, Columns.Id)
                .Where(Columns.Bezugstyp, 0)
                .Where(Columns.IstFreifeld, 0)
                .WhereRaw("AND tAttributSprache.cName = '" + name?.Replace("'", "''") + "'")
                .ExecuteFirst();
        }
    }
}
