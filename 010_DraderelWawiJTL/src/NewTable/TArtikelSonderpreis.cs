/*
 * Maps tArtikelSonderpreis to typed properties. Its integer flag columns are exposed as bool, and
 * its date limits as nullable DateTime.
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

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Special offer of an article: active flag, optional date range and quantity limit.
    /// </summary>
    [Serializable]
    public sealed class TArtikelSonderpreis : WawiTable
    {
        /// <summary>
        /// The member order gives the indexes used by the properties and RegisterColumns. ID has no
        /// property and is read through the base Id.
        /// </summary>
        public enum Columns
        {
            ID,
            Artikel,
            Aktiv,
            Start,
            Ende,
            IstDatum,
            IstAnzahl,
            Anzahl,
        }

        public TArtikelSonderpreis() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelSonderpreis";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        /// <summary>
        /// Stored in the integer column nAktiv. DecodeIntBool and EncodeIntBool convert between
        /// that column and bool, as they do for IstDatum and IstAnzahl.
        /// </summary>
        public bool Aktiv { get => DecodeIntBool((int)Columns.Aktiv); set => EncodeIntBool((int)Columns.Aktiv, value); }
        /// <summary>
        /// Nullable, so a row can carry no start or end date.
        /// </summary>
        public DateTime? Start { get => GetValue<DateTime?>((int)Columns.Start); set => this[(int)Columns.Start] = value; }
        public DateTime? Ende { get => GetValue<DateTime?>((int)Columns.Ende); set => this[(int)Columns.Ende] = value; }
        public bool IstDatum { get => DecodeIntBool((int)Columns.IstDatum); set => EncodeIntBool((int)Columns.IstDatum, value); }
        public bool IstAnzahl { get => DecodeIntBool((int)Columns.IstAnzahl); set => EncodeIntBool((int)Columns.IstAnzahl, value); }
        /// <summary>
        /// A plain int read through GetValue, unlike the three flags.
        /// </summary>
        public int Anzahl { get => GetValue<int>((int)Columns.Anzahl); set => this[(int)Columns.Anzahl] = value; }

        protected override void RegisterColumns()
        {
            // The key column is kArtikelSonderpreis, and kArtikel links the offer to its article.
            RegisterColumn((int)Columns.ID, "kArtikelSonderpreis");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Aktiv, "nAktiv");
            RegisterColumn((int)Columns.Start, "dStart");
            RegisterColumn((int)Columns.Ende, "dEnde");
            RegisterColumn((int)Columns.IstDatum, "nIstDatum");
            RegisterColumn((int)Columns.IstAnzahl, "nIstAnzahl");
            RegisterColumn((int)Columns.Anzahl, "nAnzahl");
        }
    }
}
