/*
 * Looks up an article's tax (Steuer) in the Wawi database, and also holds the article column enum,
 * a name lookup helper and a static table of number ranges. The public GetSteuer reorders its
 * country arguments and enters a chain of overloads. The Artikel overload either hands off to
 * TArtikel2 for databases below JtlConnector.MinVersion, or finds the article's tax class, falling
 * back to the standard class and then to 1. The tax-class overload then finds a tax zone from the
 * firm, shipping country and delivery country, falling back to zone 1, and reads the rate for that
 * zone and class. Every method except ToString is static and works only through its arguments and
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        /// <summary>
        /// Column identifiers used in queries, such as Columns.ID in the article lookup below.
        /// Members get consecutive integer values from 0 in declared order, so inserting one shifts
        /// the values of all members after it.
        /// </summary>
        public enum Columns
        {
            ID, ArtNr, VKNetto, UVP, Anmerkung, Preisliste, Aktiv,
            Lagerbestand, Mindestbestellmaenge, Barcode, Erloeskonto,
            TopArtikel, Inet, DelInet, Gewicht, Neu, LagerArtikel,
            Teilbar, LagerAktiv, LagerKleinerNull, Midestbestand,
            EKNetto, EbayPreis, LagerVariation, Delete, Mod, Packeinheit,
            VPE, VPEWert, Suchbegriffe, Taric, Herkunftsland, Steuerklasse,
            Erstelldatum, Erscheinungsdatum, Sort, Versandklasse, ArtGewicht,
            HAN, Serie, ISBN, UNNummer, Gefahrnr, ASIN, EigenschaftKombi, VaterArtikel,
            IstVater, IstMindestbestand, Abnahmeintervall, Stueckliste, UPC, Warengruppe,
            EPID, MHD, Charge, NichtBestellbar, AmazonVK, PufferTyp, Puffer, ProzentualePreisStaffelAktiv,
            SeriennummernVerfolgung, Hersteller, LieferStatus, MassEinheit, MassMenge, GrundPreisEinheit,
            GrundpreisMenge, Breite, Hoehe, Laenge, VPEEinheit, LiefertageWennAusverkauft, VerkaufsEinheit,
            Bearbeitungszeit, ZulaufVerfuegbarAm, AutomatischeLiefertageberechnung, LetzterEK, DLetzterEK, BenutzerLetzteAenderung,
            ZulaufVerfuegbarMenge, NeuImSortiment, EbayAbgleich, AmazonFNSKU, Zustand, Jfpid, PaketlaufzeitMin, PaketlaufzeitMax
        }

        /// <summary>
        /// Gets an article's name from its Wawi id alone, with no loaded row needed.
        /// </summary>
        private static string GetName(long wawiId, DatabaseConnector wawi, ShopSettings shopSettings)
        {
            // A throwaway Artikel carrying only WawiId is passed to UpdateBeschreibung, and its
            // Name is read afterwards, so the result is whatever that call sets. It gets an empty
            // language list and ArticleDetailsFromShop converted to int.
            var artikel = new Artikel
            {
                WawiId = wawiId
            };
            TArtikelBeschreibung.UpdateBeschreibung(wawi, artikel, new List<Sprache>(), Convert.ToInt32(shopSettings.ArticleDetailsFromShop), false);
            // Name is passed through WithFallback with "unknown" as the fallback text.
            return artikel.Name.WithFallback("unknown", false);
        }

        /// <summary>
        /// Derives the firm and both countries from shop settings, then defers to the overload that
        /// takes a tax class.
        /// </summary>
        private static Steuer GetSteuerWithFallbackDe(DatabaseConnector wawi, UShop shop, ShopSettings shopSettings, Land steuerRelevantesLand, int artikelSteuerklasse)
        {
            // The company id in the shop's JTL access settings selects the firm whose country is
            // the shipping origin. TFirma.GetLandIso is given "DE" as its default.
            var firma = (int)shopSettings.JtlAccess.Company;
            var versandAusLand = Land.GetLandFromIso(TFirma.GetLandIso(wawi, firma, "DE"));
            // A null steuerRelevantesLand, or one whose Iso2 is null, makes the delivery country
            // "DE".
            var lieferNachLand = Land.GetLandFromIso(steuerRelevantesLand?.Iso2 ?? "DE");
            return GetSteuerWithFallbackDe(wawi, shop, firma, versandAusLand, lieferNachLand, artikelSteuerklasse);
        }

        private static Steuer GetSteuerWithFallbackDe(DatabaseConnector wawi, UShop shop, int firma, Land versandAusLand, Land lieferNachLand, int artikelSteuerklasse)
        {
            // -1 means no zone was found. It stays -1 when GetSteuerzonen returns null or when the
            // lookup inside DoCatched does not finish.
            var steuerzone = -1L;
            ExceptionUtils.DoCatched(() =>
            {
                var steuerzonen = TSteuerzone.GetSteuerzonen(wawi, firma, versandAusLand.Iso2);
                if(steuerzonen == null)
                {
                    return;
                }
                steuerzone = TSteuerzoneLand.GetSteuerzone(wawi, shop, lieferNachLand, steuerzonen);
            }, false);
            // Any zone of 0 or below, for example the untouched -1, becomes zone 1, so
            // GetSteuersatz is always asked for a positive zone.
            if(steuerzone <= 0)
            {
                steuerzone = 1;
            }

            return Steuer.GetSteuer(TSteuersatz.GetSteuersatz(wawi, steuerzone, artikelSteuerklasse, 19m));
        }

        /// <summary>
        /// Resolves the article's tax class before asking for a rate, unless the database version
        /// requires the older path.
        /// </summary>
        private static Steuer GetSteuerWithFallbackDe(DatabaseConnector wawi, UShop shop, int firma, Land versandAusLand, Land lieferNachLand, Artikel artikel)
        {
            // Databases below JtlConnector.MinVersion take the TArtikel2 path. That path receives
            // only the delivery country and the article, so firma and versandAusLand play no part
            // there.
            if(TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
            {
                return TArtikel2.GetSteuer(wawi, shop, lieferNachLand, artikel);
            }
            var artikelSteuerklasse = -1;
            // Reads the article row by its WawiId. If no row is found, artikelSteuerklasse keeps
            // -1.
            var findArtikel = wawi.Select<TArtikel>().Where(Columns.ID, artikel.WawiId).ExecuteFirst();
            if(findArtikel != null)
            {
                artikelSteuerklasse = findArtikel.Steuerklasse;
            }

            // A missing row or a negative Steuerklasse falls back to the tax class flagged
            // Standard, reading only its ID column, and to class 1 when no such class exists. A
            // Steuerklasse of 0 is not below zero, so it is kept as is.
            if(artikelSteuerklasse < 0)
            {
                //Standardsteuerklasse
                var standardSteuerklasse = wawi.Select<TSteuerklasse>()
                    .ExplicitColumns(TSteuerklasse.Columns.ID)
                    .Where(TSteuerklasse.Columns.Standard, true)
                    .ExecuteFirst();
                artikelSteuerklasse = standardSteuerklasse == null ? 1 : (int)standardSteuerklasse.Id;
            }
            return GetSteuerWithFallbackDe(wawi, shop, firma, versandAusLand, lieferNachLand, artikelSteuerklasse);
        }

        /// <summary>
        /// Callers pass the delivery country before the shipping country. This call reorders them
        /// to match the overload's versandAusLand, lieferNachLand order.
        /// </summary>
        public static Steuer GetSteuer(DatabaseConnector wawi, UShop shop, Land lieferland, Land versandland, Artikel artikel, int firma)
        {
            return GetSteuerWithFallbackDe(wawi, shop, firma, versandland, lieferland, artikel);
        }

        /// <summary>
        /// Uses only Id and ArtNr from this instance, so it needs no database access. For example,
        /// Id 7 and ArtNr A-1 give text ending in "(ID:7, ArtNr:A-1)".
        /// </summary>
        public override string ToString()
        {
            return $"{string.Empty} (ID:{Id}, ArtNr:{ArtNr})";
        }

        /// <summary>
        /// Each entry is an Enumerable.Range, whose second argument is a count, so Range(a, n)
        /// yields the n consecutive integers starting at a. Being static, the list is built once
        /// and shared by all instances.
        /// </summary>
        private static List<IEnumerable<int>> validEanCountryPrefixList = new List<IEnumerable<int>>
        {
            Enumerable.Range(100, 139),
            Enumerable.Range(200, 299),
            Enumerable.Range(300, 379),
            Enumerable.Range(380, 380),
            Enumerable.Range(383, 383),
            Enumerable.Range(385, 385),
            Enumerable.Range(387, 387),
            Enumerable.Range(389, 389),
            Enumerable.Range(390, 390),
            Enumerable.Range(400, 413),
            Enumerable.Range(414, 414),
            Enumerable.Range(415, 418),
            Enumerable.Range(419, 419),
            Enumerable.Range(420, 433),
            Enumerable.Range(434, 434),
            Enumerable.Range(435, 438),
            Enumerable.Range(439, 439),
            Enumerable.Range(440, 440),
            Enumerable.Range(450, 459),
            Enumerable.Range(460, 469),
            Enumerable.Range(471, 471),
            Enumerable.Range(474, 474),
            Enumerable.Range(475, 475),
            Enumerable.Range(476, 476),
            Enumerable.Range(477, 477),
            Enumerable.Range(478, 478),
            Enumerable.Range(479, 479),
            Enumerable.Range(480, 480),
            Enumerable.Range(481, 481),
            Enumerable.Range(482, 482),
            Enumerable.Range(484, 484),
            Enumerable.Range(485, 485),
            Enumerable.Range(486, 486),
            Enumerable.Range(487, 487),
            Enumerable.Range(489, 489),
            Enumerable.Range(490, 499),
            Enumerable.Range(500, 509),
            Enumerable.Range(520, 520),
            Enumerable.Range(528, 528),
            Enumerable.Range(529, 529),
            Enumerable.Range(530, 530),
            Enumerable.Range(531, 531),
            Enumerable.Range(535, 535),
            Enumerable.Range(539, 539),
            Enumerable.Range(540, 549),
            Enumerable.Range(560, 560),
            Enumerable.Range(569, 569),
            Enumerable.Range(570, 579),
            Enumerable.Range(590, 590),
            Enumerable.Range(594, 594),
            Enumerable.Range(599, 599),
            Enumerable.Range(600, 601),
            Enumerable.Range(608, 608),
            Enumerable.Range(609, 609),
            Enumerable.Range(611, 611),
            Enumerable.Range(613, 613),
            Enumerable.Range(616, 616),
            Enumerable.Range(619, 619),
            Enumerable.Range(621, 621),
            Enumerable.Range(622, 622),
            Enumerable.Range(624, 624),
            Enumerable.Range(625, 625),
            Enumerable.Range(626, 626),
            Enumerable.Range(627, 627),
            Enumerable.Range(628, 628),
            Enumerable.Range(629, 629),
            Enumerable.Range(640, 649),
            Enumerable.Range(690, 699),
            Enumerable.Range(700, 709),
            Enumerable.Range(729, 729),
            Enumerable.Range(730, 739),
            Enumerable.Range(740, 740),
            Enumerable.Range(741, 741),
            Enumerable.Range(742, 742),
            Enumerable.Range(743, 743),
            Enumerable.Range(744, 744),
            Enumerable.Range(745, 745),
            Enumerable.Range(746, 746),
            Enumerable.Range(750, 750),
            Enumerable.Range(759, 759),
            Enumerable.Range(760, 769),
            Enumerable.Range(770, 770),
            Enumerable.Range(773, 773),
            Enumerable.Range(775, 775),
            Enumerable.Range(777, 777),
            Enumerable.Range(779, 779),
            Enumerable.Range(780, 780),
            Enumerable.Range(784, 784),
            Enumerable.Range(786, 786),
            Enumerable.Range(789, 790),
            Enumerable.Range(800, 839),
            Enumerable.Range(840, 849),
            Enumerable.Range(850, 850),
            Enumerable.Range(858, 858),
            Enumerable.Range(859, 859),
            Enumerable.Range(860, 860),
            Enumerable.Range(867, 867),
            Enumerable.Range(868, 869),
            Enumerable.Range(870, 879),
            Enumerable.Range(880, 880),
            Enumerable.Range(885, 885),
            Enumerable.Range(888, 888),
            Enumerable.Range(890, 890),
            Enumerable.Range(893, 893),
            Enumerable.Range(899, 899),
            Enumerable.Range(900, 919),
            Enumerable.Range(930, 939),
            Enumerable.Range(940, 949),
            Enumerable.Range(950, 950),
            Enumerable.Range(955, 955),
            Enumerable.Range(958, 958),
            Enumerable.Range(977, 977),
            Enumerable.Range(978, 979),
            Enumerable.Range(980, 980),
            Enumerable.Range(981, 983),
            Enumerable.Range(990, 999),
        };
    }
}
