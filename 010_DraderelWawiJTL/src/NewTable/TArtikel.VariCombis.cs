using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel
    {
        /// <summary>
        /// A child of a variation combination without a name of its own is named after its parent and its property values.
        /// </summary>
        private static void VarkombinationKind(DatabaseConnector wawi, VakoArtikel vakoArtikel)
        {
            if (TextUtils.HasContent(vakoArtikel.Name) || vakoArtikel.Parent == null)
                return;
            var werte = vakoArtikel.Eigenschaften.Where(e => e.Wert != null).Select(e => e.Wert.Wert);
            vakoArtikel.Name = (vakoArtikel.Parent.Name + " " + string.Join(" ", werte)).Trim();
        }

        /// <summary>
        /// A child without a special price of its own takes the parent's running special price, keeping its price
        /// difference to the parent.
        /// </summary>
        private static void SetVariCombisSonderpreis(DatabaseConnector wawi, VakoArtikel vakoArtikel)
        {
            var parent = vakoArtikel.Parent;
            if (parent == null || vakoArtikel.PreisReduziert > 0 || parent.PreisReduziert <= 0)
                return;
            var reduziert = parent.PreisReduziert + (vakoArtikel.Preis - parent.Preis);
            if (reduziert <= 0)
                return;
            vakoArtikel.PreisReduziert = reduziert;
            vakoArtikel.SonderpreisDatum = parent.SonderpreisDatum;
        }

        /// <summary>
        /// A child that is a bill of materials has as much stock as its scarcest component allows.
        /// </summary>
        private static void SetVariCombisKstLagerbestand(DatabaseConnector wawi, VakoArtikel vakoArtikel)
        {
            var kind = wawi.Select<TArtikel>().Where(Columns.ID, vakoArtikel.WawiId).ExecuteFirst();
            if (kind == null || kind.Stueckliste <= 0)
                return;
            var teile = wawi.Select<TStueckliste>().Where(TStueckliste.Columns.ID, kind.Stueckliste).Execute().Where(t => t.Anzahl > 0).ToList();
            if (teile.Count == 0)
                return;
            vakoArtikel.LagerbestandWawi = teile.Min(t => System.Math.Floor(VLagerbestandEx.GetLagerbestand(wawi, new Common.Artikel { WawiId = t.Artikel }) / t.Anzahl));
        }
    }
}
