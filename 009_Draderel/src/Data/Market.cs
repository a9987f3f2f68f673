/*
 * Represents one marketplace and the shops listed under it. The constructor rejects enum values
 * that are not defined and reads the display name once from the value's description. Shops starts
 * empty for callers to fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Draderel.Common.Interface;

namespace Draderel.Data
{
    public class Market
    {
        public Marketplaces MarketplaceName { get; }
        public string Name { get; }
        public List<Shop> Shops { get; }

        public Market(Marketplaces name)
        {
            if (!Enum.IsDefined(typeof(Marketplaces), name))
                throw new InvalidEnumArgumentException(nameof(name), (int)name, typeof(Marketplaces));

            MarketplaceName = name;
            Name = MarketplaceName.GetDescription();
            Shops = new List<Shop>();
        }
    }
}
