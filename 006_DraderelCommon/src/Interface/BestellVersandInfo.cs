/*
 * Extends BestellungsInfo with a list of LieferscheinVersandInfo entries, each holding VersandInfo
 * items. The extension methods test for those items across the whole list and flatten them.
 */
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public class BestellVersandInfo : BestellungsInfo
    {
        public bool Complete { get; set; }

        public List<LieferscheinVersandInfo> LieferscheinVersandInfos { get; private set; }

        public BestellVersandInfo(Bestellung bestellung) : base(bestellung)
        {
            LieferscheinVersandInfos = new List<LieferscheinVersandInfo>();
        }
    }

    public static class BestellVersandInfoExtension
    {
        public static bool HasVersandInfo(this BestellVersandInfo bestellVersandInfo)
        {
            // True as soon as one entry has a VersandInfo; an empty list gives false.
            return bestellVersandInfo.LieferscheinVersandInfos.Exists(v => v.VersandInfos.Count > 0);
        }

        /// <summary>
        /// Lazy: the nested loops run only as the result is enumerated, yielding items in list
        /// order.
        /// </summary>
        public static IEnumerable<VersandInfo> GetAllVersandInfos(this BestellVersandInfo bestellVersandInfo)
        {
            foreach (var lieferscheinVersandInfo in bestellVersandInfo.LieferscheinVersandInfos)
            {
                foreach (var versandInfo in lieferscheinVersandInfo.VersandInfos)
                {
                    yield return versandInfo;
                }
            }
        }
    }
}
