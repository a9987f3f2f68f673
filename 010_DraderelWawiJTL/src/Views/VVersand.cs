/*
 * Change-cache view for shipping information. GetAll pairs VersandInfo objects with their pending
 * action, and Insert queues a new shipping entry.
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
    public class VVersand : VChangeCache
    {
        public override bool AllowCaching => false;

        public override string TableName => "draderel_vVersand";

        public static Dictionary<VersandInfo, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VVersand, VersandInfo>(wawi);
        }

        /// <summary>
        /// Writes a row into the change-cache table, not into this view, with status New, type
        /// Versand and the current local time.
        /// </summary>
        public static void Insert(DatabaseConnector wawi, long wawiId)
        {
            TChangeCache tchangeCache = new TChangeCache
            {
                Status = ActionValue.New,
                Type = TChangeCache.TypeValue.Versand,
                WawiId = wawiId,
                Erstelldatum = DateTime.Now
            };
            wawi.Insert(tchangeCache);
        }
    }
}
