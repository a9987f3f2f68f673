/*
 * Maps tZustand, the article conditions, with a numeric code, separate codes for eBay and Amazon,
 * and a text suffix. GetAll loads every row, and the condition names per language are kept in
 * TZustandSprache.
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
    /// Article condition with its marketplace codes.
    /// </summary>
    [Serializable]
    public sealed class TZustand : WawiTable
    {
        public enum Columns
        {
            ID,
            Code,
            EbayCode,
            AmazonCode,
            Suffix,
        }

        public TZustand() : base(typeof(Columns))
        {
        }

        public override string TableName => "tZustand";

        /// <summary>
        /// The Wawi's own condition code, from nCode.
        /// </summary>
        public int Code { get => GetValue<int>((int)Columns.Code); set => this[(int)Columns.Code] = value; }
        /// <summary>
        /// The marketplace codes are plain ints; no translation between them happens here.
        /// </summary>
        public int EbayCode { get => GetValue<int>((int)Columns.EbayCode); set => this[(int)Columns.EbayCode] = value; }
        public int AmazonCode { get => GetValue<int>((int)Columns.AmazonCode); set => this[(int)Columns.AmazonCode] = value; }
        /// <summary>
        /// The suffix text from cSuffix, returned as stored.
        /// </summary>
        public string Suffix { get => (string)this[(int)Columns.Suffix]; set => this[(int)Columns.Suffix] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kZustand");
            RegisterColumn((int)Columns.Code, "nCode");
            RegisterColumn((int)Columns.EbayCode, "nEbayCode");
            RegisterColumn((int)Columns.AmazonCode, "nAmazonCode");
            RegisterColumn((int)Columns.Suffix, "cSuffix");
        }

        /// <summary>
        /// Runs the query without any filter, so the list contains every condition row in the
        /// table.
        /// </summary>
        public static List<TZustand> GetAll(DatabaseConnector wawi)
        {
            return wawi.Select<TZustand>().Execute();
        }
    }
}
