/*
 * Maps one row of the tSonderpreise table to typed properties and tells whether that special price
 * applies right now. RegisterColumns binds each Columns position to a database column. Each
 * property reads or writes its cell through that position. Laeuft combines the active flag with
 * the optional start and end dates. Get loads the first row stored for an article.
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
    /// Special price of an article in an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class TSonderpreis : WawiTable
    {
        /// <summary>
        /// Each member is cast to int and used as the cell index, both in the properties and in
        /// RegisterColumns. A member reaches a database column only through its RegisterColumn
        /// call.
        /// </summary>
        public enum Columns
        {
            ID,
            Artikel,
            NettoPreis,
            Aktiv,
            Start,
            Ende,
        }

        public TSonderpreis() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSonderpreise";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public decimal NettoPreis { get => GetValue<decimal>((int)Columns.NettoPreis); set => this[(int)Columns.NettoPreis] = value; }
        /// <summary>
        /// cAktiv holds the flag as text, so it goes through the string-bool helpers instead of a
        /// plain cast.
        /// </summary>
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }
        public DateTime? Start { get => GetValue<DateTime?>((int)Columns.Start); set => this[(int)Columns.Start] = value; }
        public DateTime? Ende { get => GetValue<DateTime?>((int)Columns.Ende); set => this[(int)Columns.Ende] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kSonderpreis");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.NettoPreis, "fNettoPreis");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Start, "dStart");
            RegisterColumn((int)Columns.Ende, "dEnde");
        }

        /// <summary>
        /// Start is compared with its time of day, but Ende counts as a whole day. An end of day D
        /// at 14:00 becomes midnight after D, so the price runs through all of D. A null Start or
        /// Ende leaves that side open.
        /// </summary>
        public bool Laeuft => Aktiv && (Start == null || Start <= DateTime.Now) && (Ende == null || Ende.Value.Date.AddDays(1) > DateTime.Now);

        /// <summary>
        /// Takes the first row for the article without filtering on Aktiv or dates, so callers
        /// still have to check Laeuft.
        /// </summary>
        public static TSonderpreis Get(DatabaseConnector wawi, long artikel)
        {
            return wawi.Select<TSonderpreis>().Where(Columns.Artikel, artikel).ExecuteFirst();
        }
    }
}
