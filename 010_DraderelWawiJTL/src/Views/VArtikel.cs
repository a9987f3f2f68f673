/*
 * Change-cache view for articles. GetAll turns its rows into Artikel objects that carry only the
 * WawiId, each paired with its pending action, through VChangeCache.GetAll.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VArtikel : VChangeCache
    {
        public override bool AllowCaching => false;

        public override string TableName => "draderel_vArtikel";

        public static Dictionary<Artikel, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VArtikel, Artikel>(wawi);
        }
    }
}
