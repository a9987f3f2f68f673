using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;

namespace Draderel.Common
{
    /// <summary>
    /// Keyset paging over Wawi ids: a page holds its results and the highest id seen, from which
    /// the next page starts (WHERE id &gt; MaximumId).
    /// </summary>
    public class Paging<T> where T : WawiObject
    {
        public long MaximumId { get; set; }

        public List<T> Results { get; set; } = new List<T>();

        /// <summary>
        /// The page holding results; MaximumId moves to their highest id, or stays when they are empty.
        /// </summary>
        public Paging<T> GetNext(List<T> results)
        {
            return new Paging<T>
            {
                Results = results ?? new List<T>(),
                MaximumId = results != null && results.Count > 0 ? results.Where(r => r != null).Select(r => r.WawiId).DefaultIfEmpty(MaximumId).Max() : MaximumId
            };
        }
    }
}
