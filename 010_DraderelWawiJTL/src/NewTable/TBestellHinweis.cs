/*
 * Maps tBestellHinweis and turns a note text into the key of a row holding that text. A matching
 * row is reused before a new one is inserted.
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
    /// Order note texts.
    /// </summary>
    [Serializable]
    public sealed class TBestellHinweis : WawiTable
    {
        public enum Columns
        {
            ID,
            Hinweis,
        }

        public TBestellHinweis() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellHinweis";

        public string Hinweis { get => (string)this[(int)Columns.Hinweis]; set => this[(int)Columns.Hinweis] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellHinweis");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
        }

        /// <summary>
        /// The text itself is the match, so a second call with the same text finds the earlier row
        /// instead of inserting again. If several rows share the text, ExecuteFirst picks one of
        /// them.
        /// </summary>
        public static long CreateNewBestellHinweis(DatabaseConnector wawi, string hinweis)
        {
            TBestellHinweis row = wawi.Select<TBestellHinweis>().Where(Columns.Hinweis, hinweis).ExecuteFirst();
            if (row == null)
            {
                row = new TBestellHinweis { Hinweis = hinweis };
                wawi.Insert(row);
            }
            // For a new row, the returned key is whatever Id wawi.Insert leaves on it.
            return row.Id;
        }
    }
}
