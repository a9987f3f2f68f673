/*
 * Reads and writes one article's per-shop settings as typed properties over the string store of
 * SettingsBase, all in its default group. Load obtains an instance through SettingsConnector. Set
 * copies the user's Multi* values from an Artikel into the store, and Apply writes them back onto
 * one. Every getter parses the stored text on each read and every setter serializes on each write,
 * so nothing is cached here.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings of one article in one shop (table tEinstellungenArtikel); negative WawiIds hold the
    /// shipping-cost groups.
    /// </summary>
    [Serializable]
    public class ArtikelSettings : SettingsBase
    {
        public static ArtikelSettings Load(DatabaseConnector unicorn, UShop shop, Artikel artikel) => SettingsConnector.LoadSettings(unicorn, shop, artikel);

        /// <summary>
        /// Takes over the values the user set on the article (portal category and the other Multi* values).
        /// </summary>
        public void Set(Artikel artikel) => SetUserValues(artikel);

        /// <summary>
        /// Puts the stored user values on the article.
        /// </summary>
        public void Apply(Artikel artikel) => ApplyUserValues(artikel);

        /// <summary>
        /// Reads null both when the key was never stored and when it was set to null, because
        /// GetSetting treats the two cases alike.
        /// </summary>
        public string PortalId
        {
            get { return GetSetting("PortalId"); }
            set { SetSetting("PortalId", value); }
        }

        public string PortalName
        {
            get { return GetSetting("PortalName"); }
            set { SetSetting("PortalName", value); }
        }

        /// <summary>
        /// Unlike the mapping properties below, this returns null rather than an empty dictionary
        /// when nothing is stored, because GetCustomSetting yields default for empty text. Each get
        /// deserializes a new dictionary, so edits to the returned object are lost unless it is
        /// assigned back.
        /// </summary>
        public Dictionary<string, double> VersandkostenGroup
        {
            get { return GetCustomSetting<Dictionary<string, double>>("VersandkostenGroup"); }
            set { SetCustomSetting("VersandkostenGroup", value); }
        }

        public string VersandkostenGroupName
        {
            get { return GetSetting("VersandkostenGroupName"); }
            set { SetSetting("VersandkostenGroupName", value); }
        }

        /// <summary>
        /// Stored as invariant-culture text such as "25"; a missing key or text that does not parse
        /// as a long reads as 0.
        /// </summary>
        public long MaxMenge
        {
            get { return GetIntSetting("MaxMenge"); }
            set { SetSetting("MaxMenge", value); }
        }

        public string DeliveryMode
        {
            get { return GetSetting("DeliveryMode"); }
            set { SetSetting("DeliveryMode", value); }
        }

        /// <summary>
        /// The setter stores "True" or "False". The getter also accepts "1"/"Y" and "0"/"N", and
        /// reads anything else, including a missing key, as false.
        /// </summary>
        public bool FeatureBackGroundColor
        {
            get { return GetBoolSetting("FeatureBackGroundColor"); }
            set { SetSetting("FeatureBackGroundColor", value); }
        }

        public bool FeatureBoldTitle
        {
            get { return GetBoolSetting("FeatureBoldTitle"); }
            set { SetSetting("FeatureBoldTitle", value); }
        }

        public bool FeatureCategory
        {
            get { return GetBoolSetting("FeatureCategory"); }
            set { SetSetting("FeatureCategory", value); }
        }

        public bool FeatureGallery
        {
            get { return GetBoolSetting("FeatureGallery"); }
            set { SetSetting("FeatureGallery", value); }
        }

        public bool FeatureHomePage
        {
            get { return GetBoolSetting("FeatureHomePage"); }
            set { SetSetting("FeatureHomePage", value); }
        }

        public bool FeatureHomePageImage
        {
            get { return GetBoolSetting("FeatureHomePageImage"); }
            set { SetSetting("FeatureHomePageImage", value); }
        }

        public bool FeatureXxlImage
        {
            get { return GetBoolSetting("FeatureXxlImage"); }
            set { SetSetting("FeatureXxlImage", value); }
        }

        /// <summary>
        /// Stored as JSON with the long keys written as strings, so {3:"A"} is kept as {"3":"A"}.
        /// Reads as an empty dictionary when unset. As with every mapping here, change a copy and
        /// assign it back.
        /// </summary>
        public Dictionary<long, string> VersandKlassenMapping
        {
            get { return GetIsMapping("VersandKlassenMapping"); }
            set { SetMapping("VersandKlassenMapping", value); }
        }

        public Dictionary<long, string> VersandKlassenVersandkostenMapping
        {
            get { return GetIsMapping("VersandKlassenVersandkostenMapping"); }
            set { SetMapping("VersandKlassenVersandkostenMapping", value); }
        }

        public Dictionary<long, long> VersandKlassenLieferzeitAddMapping
        {
            get { return GetIiMapping("VersandKlassenLieferzeitAddMapping"); }
            set { SetMapping("VersandKlassenLieferzeitAddMapping", value); }
        }

        public Dictionary<long, long> VersandklassenLieferzeitBisAdditionMapping
        {
            get { return GetIiMapping("VersandklassenLieferzeitBisAdditionMapping"); }
            set { SetMapping("VersandklassenLieferzeitBisAdditionMapping", value); }
        }

        /// <summary>
        /// There is no long-to-bool mapping helper, so ?? gives the same empty-when-unset result as
        /// the Get*Mapping helpers. Assigning null stores null, which then reads back as an empty
        /// dictionary.
        /// </summary>
        public Dictionary<long, bool> VersandklassenSpeditionMapping
        {
            get { return GetCustomSetting<Dictionary<long, bool>>("VersandklassenSpeditionMapping") ?? new Dictionary<long, bool>(); }
            set { SetCustomSetting("VersandklassenSpeditionMapping", value); }
        }

    }
}
