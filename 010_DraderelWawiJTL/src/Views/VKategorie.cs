using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    /// <summary>
    /// Change-queue view for categories, read as one action per category.
    /// </summary>
    [Serializable]
    public class VKategorie : VChangeCache
    {
        public override bool AllowCaching => false;

        public override string TableName => "draderel_vKategorie";

        public static Dictionary<Kategorie, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VKategorie, Kategorie>(wawi);
        }
    }
}
