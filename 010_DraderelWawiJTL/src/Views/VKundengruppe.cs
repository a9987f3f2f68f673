using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    /// <summary>
    /// Change-queue view for customer groups, read as one action per group.
    /// </summary>
    [Serializable]
    public class VKundengruppe : VChangeCache
    {
        public override bool AllowCaching => false;

        public override string TableName => "draderel_vKundengruppe";

        public static Dictionary<Kundengruppe, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VKundengruppe, Kundengruppe>(wawi);
        }
    }
}
