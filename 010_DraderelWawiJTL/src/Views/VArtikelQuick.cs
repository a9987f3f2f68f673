/*
 * Change-cache view for articles whose pending action is recomputed from stock. An article at or
 * below Artikel.QuickPrioLimit is reported as Change, any other as Insert.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VArtikelQuick : VChangeCache
    {
        public override bool AllowCaching => false;

        public override string TableName => "draderel_vArtikelQuick";

        /// <summary>
        /// Stock is read for each article through VLagerbestandEx. If that lookup throws, bestand
        /// keeps 99, so with a limit below 99 such an article comes out as Insert. result starts as
        /// its own read of the view, so an entry whose assignment throws keeps the status read
        /// there.
        /// </summary>
        public static Dictionary<Artikel, ActionValue> GetAll(DatabaseConnector wawi)
        {
            Dictionary<Artikel, ActionValue> all = GetAll<VArtikelQuick, Artikel>(wawi);
            Dictionary<Artikel, ActionValue> result = GetAll<VArtikelQuick, Artikel>(wawi);
            foreach (KeyValuePair<Artikel, ActionValue> keyValuePair in all)
            {
                Artikel artikel = new Artikel
                {
                    WawiId = keyValuePair.Key.WawiId
                };
                decimal bestand = new decimal(99);
                ExceptionUtils.DoCatched(delegate ()
                {
                    bestand = global::Draderel.Wawi.JTL.Table.VLagerbestandEx.GetLagerbestand(wawi, artikel);
                }, false, Log.LogLevel.Verbose);
                ExceptionUtils.DoCatched(delegate ()
                {
                    result[artikel] = (bestand <= Artikel.QuickPrioLimit) ? ActionValue.Change : ActionValue.Insert;
                }, false, Log.LogLevel.Verbose);
            }
            return result;
        }
    }
}
