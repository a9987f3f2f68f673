/*
 * Maps a Wawi view that pairs a marketplace and an EAN with two eBay portal IDs. Each property
 * reads or writes the column slot registered under the same index. The layout matches
 * VAmazonPortalId plus a fourth column.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VEbayPortalId : WawiTable
    {
        public VEbayPortalId() : base(typeof(Columns))
        {
        }

        public override string TableName => "draderel_vEbayPortalId";

        public string Marketplace
        {
            get
            {
                return (string)this[0];
            }
            set
            {
                base[0] = value;
            }
        }

        public string Ean
        {
            get
            {
                return (string)this[1];
            }
            set
            {
                base[1] = value;
            }
        }

        public string PortalId1
        {
            get
            {
                return (string)this[2];
            }
            set
            {
                base[2] = value;
            }
        }

        /// <summary>
        /// The second portal ID lives in slot 3, which is registered as cPortalId2.
        /// </summary>
        public string PortalId2
        {
            get
            {
                return (string)this[3];
            }
            set
            {
                base[3] = value;
            }
        }

        /// <summary>
        /// These indexes must agree with the Columns enum order and with the property indexes
        /// above, or values land in the wrong property.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "cMarketplace");
            RegisterColumn(1, "cEan");
            RegisterColumn(2, "cPortalId1");
            RegisterColumn(3, "cPortalId2");
        }

        public enum Columns
        {
            Marketplace,
            Ean,
            PortalId1,
            PortalId2
        }
    }
}
