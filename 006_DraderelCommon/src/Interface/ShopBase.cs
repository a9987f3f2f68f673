/*
 * Identifies a shop by id, marketplace and name; ToString formats it as "Name (Id,Marketplace)".
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class ShopBase
    {
        public long Id { get; set; }
        public Marketplaces Marketplace { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return $"{Name} ({Id},{Marketplace})";
        }
    }
}
