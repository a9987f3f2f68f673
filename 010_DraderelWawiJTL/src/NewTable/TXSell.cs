/*
 * Maps tXSell, which links an article to a cross-selling article within a cross-selling group.
 * Every link is a separate row with its own kXSell key. The class only maps these columns.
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
    /// Cross-selling article of an article.
    /// </summary>
    [Serializable]
    public sealed class TXSell : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            XSellArtikel,
            XSellGruppe,
        }

        public TXSell() : base(typeof(Columns))
        {
        }

        public override string TableName => "tXSell";

        /// <summary>
        /// The article that shows the suggestion, stored in kArtikel.
        /// </summary>
        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        /// <summary>
        /// The article that is suggested, stored as a separate key in kXSellArtikel; both point to
        /// article rows.
        /// </summary>
        public long XSellArtikel { get => GetValue<long>((int)Columns.XSellArtikel); set => this[(int)Columns.XSellArtikel] = value; }
        /// <summary>
        /// Key of the cross-selling group this link belongs to, from kXSellGruppe.
        /// </summary>
        public long XSellGruppe { get => GetValue<long>((int)Columns.XSellGruppe); set => this[(int)Columns.XSellGruppe] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kXSell");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.XSellArtikel, "kXSellArtikel");
            RegisterColumn((int)Columns.XSellGruppe, "kXSellGruppe");
        }
    }
}
