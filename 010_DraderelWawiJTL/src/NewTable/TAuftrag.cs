/*
 * Maps three columns of Verkauf.tAuftrag and offers two bulk helpers. One filters order ids down
 * to those present in the Wawi. The other sets the invoice block on every order of a shop, writing
 * only the rows that change.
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
    /// Sales order (Verkauf.tAuftrag) with its invoice block.
    /// </summary>
    [Serializable]
    public sealed class TAuftrag : WawiTable
    {
        /// <summary>
        /// Only three columns are mapped, so rows loaded here carry just the key, kShop and
        /// nRechnungssperre.
        /// </summary>
        public enum Columns
        {
            ID,
            Shop,
            RechnungsSperre,
        }

        public TAuftrag() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Schema-qualified, unlike tBestellung, which carries no schema prefix.
        /// </summary>
        public override string TableName => "Verkauf.tAuftrag";

        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public bool RechnungsSperre { get => DecodeIntBool((int)Columns.RechnungsSperre); set => EncodeIntBool((int)Columns.RechnungsSperre, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kAuftrag");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.RechnungsSperre, "nRechnungssperre");
        }

        /// <summary>
        /// The ones of the given order ids that exist in this Wawi.
        /// </summary>
        public static List<long> GetIdsByIds(DatabaseConnector wawi, IEnumerable<long> ids)
        {
            // Duplicates are removed first, and an empty input returns an empty list without
            // querying.
            List<long> list = ids.Distinct().ToList();
            if (list.Count == 0)
                return new List<long>();
            // Only the ID column is read, and ids absent from the Wawi are dropped. Input [5, 5,
            // 9] with only 5 present gives [5].
            return wawi.Select<TAuftrag>().ExplicitColumns(Columns.ID).WhereIn(Columns.ID, list).Execute().Select(a => a.Id).ToList();
        }

        /// <summary>
        /// Blocks or releases the invoice of every order of the Wawi shop.
        /// </summary>
        public static void SetRechnungsSperreForSpecificWawiShop(DatabaseConnector wawi, long shopId, bool sperre)
        {
            foreach (TAuftrag auftrag in wawi.Select<TAuftrag>().Where(Columns.Shop, shopId).Execute())
            {
                // Rows already in the wanted state are skipped. With three orders, one of them
                // already blocked, and sperre true, two updates run.
                if (auftrag.RechnungsSperre == sperre)
                    continue;
                auftrag.RechnungsSperre = sperre;
                // One update statement per changed order.
                wawi.Update(auftrag).Execute();
            }
        }
    }
}
