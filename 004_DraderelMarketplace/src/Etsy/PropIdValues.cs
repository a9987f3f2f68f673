/*
 * Holds a property id with lists of value strings and ids, plus a string-to-id dictionary.
 */
using System.Collections.Generic;

namespace Draderel.Marketplace.Etsy
{
    internal class PropIdValues
    {
        public long PropertyId { get; set; }
        public readonly List<string> PossibleValues = new List<string>();
        public readonly List<long> PossibleIds = new List<long>();
        public readonly Dictionary<string, long> LookUpId = new Dictionary<string, long>();
    }
}
