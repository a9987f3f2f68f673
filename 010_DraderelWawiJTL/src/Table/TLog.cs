/*
 * Writes entries into the Wawi history log table, one row per event. Each row holds the local
 * time, a numeric type for order, customer or article, the affected key and a text. The public
 * helpers build a German message for each event and pass it to Write, which prefixes the shop name
 * and runs the text through TextUtils.Cut with a limit of 4000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Wawi history log; the program notes here what it changed on orders, customers and articles.
    /// </summary>
    [Serializable]
    public sealed class TLog : WawiTable
    {
        public enum Columns
        {
            ID,
            Datum,
            Typ,
            Key,
            Text,
        }

        public TLog() : base(typeof(Columns))
        {
        }

        public override string TableName => "tLog";

        public DateTime Datum { get => GetValue<DateTime>((int)Columns.Datum); set => this[(int)Columns.Datum] = value; }
        public int Typ { get => GetValue<int>((int)Columns.Typ); set => this[(int)Columns.Typ] = value; }
        public long Key { get => GetValue<long>((int)Columns.Key); set => this[(int)Columns.Key] = value; }
        public string Text { get => (string)this[(int)Columns.Text]; set => this[(int)Columns.Text] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLog");
            RegisterColumn((int)Columns.Datum, "dDatum");
            RegisterColumn((int)Columns.Typ, "nTyp");
            RegisterColumn((int)Columns.Key, "kKey");
            RegisterColumn((int)Columns.Text, "cText");
        }

        /// <summary>
        /// These are the values written to nTyp: 1 for orders, 2 for customers and 3 for articles.
        /// Key then holds that object's Wawi key.
        /// </summary>
        private const int TypBestellung = 1, TypKunde = 2, TypArtikel = 3;

        /// <summary>
        /// Datum is the local time of the call. Example: a shop named "Main" and the text "x" give
        /// "unicorn 2 (Main): x", and a null shop gives "unicorn 2 (): x".
        /// </summary>
        private static void Write(DatabaseConnector wawi, UShop shop, int typ, long key, string text)
        {
            wawi.Insert(new TLog
            {
                Datum = DateTime.Now,
                Typ = typ,
                Key = key,
                Text = TextUtils.Cut($"unicorn 2 ({shop?.Name}): {text}", 4000, Points.Ende, true)
            });
        }

        /// <summary>
        /// A null order yields "Auftrag  (kBestellung = )", with both values empty.
        /// </summary>
        private static string Order(Bestellung bestellung) => $"Auftrag {bestellung?.ShopId} (kBestellung = {bestellung?.WawiId})";

        /// <summary>
        /// Key falls back to 0 for a null order, and Trim removes the trailing space left when
        /// annotation is null or empty. Example: ShopId A1, WawiId 42 and no annotation give
        /// "Auftrag A1 (kBestellung = 42) angelegt".
        /// </summary>
        public static void OrderAdded(DatabaseConnector wawi, UShop shop, Bestellung bestellung, string annotation)
            => Write(wawi, shop, TypBestellung, bestellung?.WawiId ?? 0, $"{Order(bestellung)} angelegt {annotation}".Trim());

        public static void OrderChanged(DatabaseConnector wawi, UShop shop, Bestellung bestellung, string annotation)
            => Write(wawi, shop, TypBestellung, bestellung?.WawiId ?? 0, $"{Order(bestellung)} geändert {annotation}".Trim());

        public static void OrderSetPaid(DatabaseConnector wawi, UShop shop, Bestellung bestellung, string annotation)
            => Write(wawi, shop, TypBestellung, bestellung?.WawiId ?? 0, $"{Order(bestellung)} als bezahlt markiert {annotation}".Trim());

        public static void OrderRollup(DatabaseConnector wawi, UShop shop, Bestellung bestellung, string annotation)
            => Write(wawi, shop, TypBestellung, bestellung?.WawiId ?? 0, $"{Order(bestellung)} zurückgerollt {annotation}".Trim());

        /// <summary>
        /// The annotation parameter is optional only in the customer helpers. The text uses
        /// Kundennummer, while Key takes WawiId.
        /// </summary>
        public static void CustomerAdded(DatabaseConnector wawi, UShop shop, Kunde kunde, string annotation = null)
            => Write(wawi, shop, TypKunde, kunde?.WawiId ?? 0, $"Kunde {kunde?.Kundennummer} angelegt {annotation}".Trim());

        public static void CustomerChanged(DatabaseConnector wawi, UShop shop, Kunde kunde, string annotation = null)
            => Write(wawi, shop, TypKunde, kunde?.WawiId ?? 0, $"Kunde {kunde?.Kundennummer} geändert {annotation}".Trim());

        /// <summary>
        /// The article text names both the article number and kArtikel; a null article writes Key
        /// 0.
        /// </summary>
        public static void ArticleChanged(DatabaseConnector wawi, UShop shop, Artikel artikel, string annotation)
            => Write(wawi, shop, TypArtikel, artikel?.WawiId ?? 0, $"Artikel {artikel?.ArtikelNummer} (kArtikel = {artikel?.WawiId}) geändert {annotation}".Trim());
    }
}
