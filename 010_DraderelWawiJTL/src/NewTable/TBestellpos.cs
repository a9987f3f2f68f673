/*
 * Maps rows of tbestellpos, the positions of an order: prices, tax, quantity and discount, text
 * fields, and ids for the article, the order and marketplace items. Each property reads or writes
 * a slot of the base record by the position of its Columns member, and RegisterColumns binds those
 * positions to column names. The enum, the properties and the registrations must keep the same
 * order. Of the record types shown here, this is the only one that returns true for AutoIncrement.
 */
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TBestellpos : WawiTable
    {
        #region Columns

        /// <summary>
        /// ID is position 0. The two foreign-key members keep the column name after the underscore:
        /// Artikel_kArtikel maps to tArtikel_kArtikel.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Artikel_kArtikel,
            Bestellung_kBestellung,
            VKPreis,
            MwSt,
            Anzahl,
            Rabatt,
            String,
            VKNetto,
            ArtNr,
            Type,
            Hinweis,
            HatUpload,
            Unique,
            Konfigitem,
            Dropshipping,
            EKNetto,
            OrderItemId,
            ItemID,
            TransactionID,
            AmazonBestellungPos,
            Sort,
            BestellStueckliste,
            StringStandard,
            Einheit
        }

        #endregion

        public TBestellpos()
            : base(typeof(Columns))
        {
        }

        public override bool AutoIncrement
        {
            get { return true; }
        }

        public override string TableName
        {
            get { return "tbestellpos"; }
        }

        /// <summary>
        /// Article and order keys are int here, while TAttribut.GetIds returns long ids.
        /// </summary>
        public int Artikel_kArtikel
        {
            get { return GetValue<int>((int)Columns.Artikel_kArtikel); }
            set { this[(int)Columns.Artikel_kArtikel] = value; }
        }

        public int Bestellung_kBestellung
        {
            get { return GetValue<int>((int)Columns.Bestellung_kBestellung); }
            set { this[(int)Columns.Bestellung_kBestellung] = value; }
        }

        public decimal VKPreis
        {
            get { return GetValue<decimal>((int)Columns.VKPreis); }
            set { this[(int)Columns.VKPreis] = value; }
        }

        public decimal MwSt
        {
            get { return GetValue<decimal>((int)Columns.MwSt); }
            set { this[(int)Columns.MwSt] = value; }
        }

        /// <summary>
        /// The quantity is decimal, so fractional amounts can be stored.
        /// </summary>
        public decimal Anzahl
        {
            get { return GetValue<decimal>((int)Columns.Anzahl); }
            set { this[(int)Columns.Anzahl] = value; }
        }

        public decimal Rabatt
        {
            get { return GetValue<decimal>((int)Columns.Rabatt); }
            set { this[(int)Columns.Rabatt] = value; }
        }

        /// <summary>
        /// String and StringStandard are plain text columns, cast straight from the indexer.
        /// </summary>
        public string String
        {
            get { return (string)this[(int)Columns.String]; }
            set { this[(int)Columns.String] = value; }
        }

        public decimal VKNetto
        {
            get { return GetValue<decimal>((int)Columns.VKNetto); }
            set { this[(int)Columns.VKNetto] = value; }
        }

        public string ArtNr
        {
            get { return (string)this[(int)Columns.ArtNr]; }
            set { this[(int)Columns.ArtNr] = value; }
        }

        public int Type
        {
            get { return GetValue<int>((int)Columns.Type); }
            set { this[(int)Columns.Type] = value; }
        }

        public string Hinweis
        {
            get { return (string)this[(int)Columns.Hinweis]; }
            set { this[(int)Columns.Hinweis] = value; }
        }

        public int HatUpload
        {
            get { return GetValue<int>((int)Columns.HatUpload); }
            set { this[(int)Columns.HatUpload] = value; }
        }

        public string Unique
        {
            get { return (string)this[(int)Columns.Unique]; }
            set { this[(int)Columns.Unique] = value; }
        }

        public int Konfigitem
        {
            get { return GetValue<int>((int)Columns.Konfigitem); }
            set { this[(int)Columns.Konfigitem] = value; }
        }

        /// <summary>
        /// Dropshipping is the only byte column in this record and is read with
        /// GetValue&lt;byte&gt;.
        /// </summary>
        public byte Dropshipping
        {
            get { return GetValue<byte>((int)Columns.Dropshipping); }
            set { this[(int)Columns.Dropshipping] = value; }
        }

        public decimal EKNetto
        {
            get { return GetValue<decimal>((int)Columns.EKNetto); }
            set { this[(int)Columns.EKNetto] = value; }
        }
        /// <summary>
        /// OrderItemId, ItemID and TransactionID are text columns, while AmazonBestellungPos below
        /// is an int key.
        /// </summary>
        public string OrderItemId
        {
            get { return (string)this[(int)Columns.OrderItemId]; }
            set { this[(int)Columns.OrderItemId] = value; }
        }
        public string ItemID
        {
            get { return (string)this[(int)Columns.ItemID]; }
            set { this[(int)Columns.ItemID] = value; }
        }
        public string TransactionID
        {
            get { return (string)this[(int)Columns.TransactionID]; }
            set { this[(int)Columns.TransactionID] = value; }
        }

        public int AmazonBestellungPos
        {
            get { return GetValue<int>((int)Columns.AmazonBestellungPos); }
            set { this[(int)Columns.AmazonBestellungPos] = value; }
        }

        public int Sort
        {
            get { return GetValue<int>((int)Columns.Sort); }
            set { this[(int)Columns.Sort] = value; }
        }

        public int BestellStueckliste
        {
            get { return GetValue<int>((int)Columns.BestellStueckliste); }
            set { this[(int)Columns.BestellStueckliste] = value; }
        }

        public string StringStandard
        {
            get { return (string)this[(int)Columns.StringStandard]; }
            set { this[(int)Columns.StringStandard] = value; }
        }
        public string Einheit
        {
            get { return (string)this[(int)Columns.Einheit]; }
            set { this[(int)Columns.Einheit] = value; }
        }

        /// <summary>
        /// Twenty-five registrations, one per Columns member, in enum order.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellPos");
            // These two column names carry a table prefix, unlike key columns such as kBestellPos.
            RegisterColumn((int)Columns.Artikel_kArtikel, "tArtikel_kArtikel");
            RegisterColumn((int)Columns.Bestellung_kBestellung, "tBestellung_kBestellung");
            RegisterColumn((int)Columns.VKPreis, "fVKPreis");
            RegisterColumn((int)Columns.MwSt, "fMwSt");
            RegisterColumn((int)Columns.Anzahl, "nAnzahl");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.String, "cString");
            RegisterColumn((int)Columns.VKNetto, "fVKNetto");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Type, "nType");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.HatUpload, "nHatUpload");
            RegisterColumn((int)Columns.Unique, "cUnique");
            RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
            RegisterColumn((int)Columns.Dropshipping, "nDropshipping");
            RegisterColumn((int)Columns.EKNetto, "fEKNetto");
            RegisterColumn((int)Columns.OrderItemId, "cOrderItemId");
            RegisterColumn((int)Columns.ItemID, "cItemID");
            RegisterColumn((int)Columns.TransactionID, "cTransactionID");
            RegisterColumn((int)Columns.AmazonBestellungPos, "kAmazonBestellungPos");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.BestellStueckliste, "kBestellStueckliste");
            RegisterColumn((int)Columns.StringStandard, "cStringStandard");
            RegisterColumn((int)Columns.Einheit, "cEinheit");
        }
    }
}
