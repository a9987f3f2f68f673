/*
 * Maps the Wawi's parcel table and builds the shipping data sent to the marketplace. ToVersandInfo
 * turns one parcel into a VersandInfo by looking up its shipping method for the carrier name and
 * tracking link. GetNonTrackingIdBestellVersandInfos starts from parcels with an empty tracking
 * code. It walks from each parcel to its delivery note, the note's order and the order's delivery
 * address, and gathers the results per order. Every step is a separate query against the same wawi
 * connector.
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
    /// Parcel of a delivery note with its tracking code.
    /// </summary>
    [Serializable]
    public sealed class TVersand : WawiTable
    {
        /// <summary>
        /// Member values are the column indexes used by the properties and by RegisterColumns;
        /// changing their order changes which database column each property reads.
        /// </summary>
        public enum Columns
        {
            ID,
            Lieferschein,
            VersandArt,
            IdentCode,
            Versendet,
            Gewicht,
        }

        public TVersand() : base(typeof(Columns))
        {
        }

        public override string TableName => "tVersand";

        /// <summary>
        /// Foreign key to the delivery note; GetNonTrackingIdBestellVersandInfos uses it to find
        /// the note.
        /// </summary>
        public long Lieferschein { get => GetValue<long>((int)Columns.Lieferschein); set => this[(int)Columns.Lieferschein] = value; }
        /// <summary>
        /// Key of the shipping method; ToVersandInfo looks up tVersandart by it.
        /// </summary>
        public long VersandArt { get => GetValue<long>((int)Columns.VersandArt); set => this[(int)Columns.VersandArt] = value; }
        public string IdentCode { get => (string)this[(int)Columns.IdentCode]; set => this[(int)Columns.IdentCode] = value; }
        public DateTime? Versendet { get => GetValue<DateTime?>((int)Columns.Versendet); set => this[(int)Columns.Versendet] = value; }
        public decimal Gewicht { get => GetValue<decimal>((int)Columns.Gewicht); set => this[(int)Columns.Gewicht] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kVersand");
            RegisterColumn((int)Columns.Lieferschein, "kLieferschein");
            RegisterColumn((int)Columns.VersandArt, "kVersandArt");
            RegisterColumn((int)Columns.IdentCode, "cIdentCode");
            RegisterColumn((int)Columns.Versendet, "dVersendet");
            RegisterColumn((int)Columns.Gewicht, "fGewicht");
        }

        /// <summary>
        /// The parcel for the marketplace: tracking number, carrier (the shipping method's name) and the tracking link
        /// from the shipping method's template.
        /// </summary>
        public VersandInfo ToVersandInfo(DatabaseConnector wawi, string plz, long bestellungId, UShop shop)
        {
            // ExecuteFirst can return null when no shipping method matches, and the
            // null-conditional operators then leave both the carrier and the tracking URL null
            // instead of throwing.
            TVersandart art = wawi.Select<TVersandart>().Where(TVersandart.Columns.ID, VersandArt).ExecuteFirst();
            // The tracking URL substitutes %ID% with the tracking code and %PLZ% with the
            // postcode, using an empty string for either when it is null. For example, with the
            // template "…?id=%ID%&zip=%PLZ%", code "ABC1" and postcode "12345", the URL becomes
            // "…?id=ABC1&zip=12345".
            return new VersandInfo
            {
                WawiId = Id,
                TrackingNummer = IdentCode,
                Versanddienstleister = art?.Name,
                TrackingUrl = art?.TrackingUrlTemplate?.Replace("%ID%", IdentCode ?? string.Empty).Replace("%PLZ%", plz ?? string.Empty)
            };
        }

        /// <summary>
        /// Orders of the program shipped without a tracking code (logistics partners): one entry per order with its
        /// delivery notes and parcels.
        /// </summary>
        public static List<BestellVersandInfo> GetNonTrackingIdBestellVersandInfos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Land steuerRelevantesLand)
        {
            // Keyed by the Wawi order id so that several parcels of one order end up in a single
            // BestellVersandInfo.
            var result = new Dictionary<long, BestellVersandInfo>();
            // Queries only the parcels whose IdentCode column is matched by the empty string given
            // to Where.
            foreach (TVersand versand in wawi.Select<TVersand>().Where(Columns.IdentCode, "").Execute())
            {
                Table.TLieferschein lieferschein = wawi.Select<Table.TLieferschein>().Where(Table.TLieferschein.Columns.ID, versand.Lieferschein).ExecuteFirst();
                // A parcel whose delivery note cannot be found is skipped without adding anything
                // to the result.
                if (lieferschein == null)
                    continue;
                // The order must also carry the platform value JtlConnector.PlatformDraderel; a
                // parcel belonging to an order of any other platform is skipped here.
                TBestellung bestellung = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, lieferschein.Bestellung).Where(TBestellung.Columns.Platform, JtlConnector.PlatformDraderel).ExecuteFirst();
                if (bestellung == null)
                    continue;
                BestellVersandInfo info;
                // The first parcel of an order creates its entry from the order's Wawi id and
                // InetBestellNr; later parcels reuse that entry.
                if (!result.TryGetValue(bestellung.Id, out info))
                    result[bestellung.Id] = info = new BestellVersandInfo(new Bestellung { WawiId = bestellung.Id, ShopId = bestellung.InetBestellNr });
                // A new LieferscheinVersandInfo is built for each parcel and holds just that
                // parcel's VersandInfo.
                LieferscheinVersandInfo lvi = lieferschein.ToLieferscheinVersandInfo();
                // If no delivery address is found, the postcode passed on is null, so %PLZ% in the
                // tracking URL is replaced by an empty string.
                TLieferadresse adresse = wawi.Select<TLieferadresse>().Where(TLieferadresse.Columns.ID, bestellung.LieferAdresse).ExecuteFirst();
                lvi.VersandInfos.Add(versand.ToVersandInfo(wawi, adresse?.PLZ, bestellung.Id, shop));
                info.LieferscheinVersandInfos.Add(lvi);
            }
            return result.Values.ToList();
        }
    }
}
