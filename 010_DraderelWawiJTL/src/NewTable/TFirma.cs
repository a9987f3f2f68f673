/*
 * Maps tFirma company rows with name, country, country ISO code and a PayPal field. The two static
 * helpers each load a single company by its kFirma id and return one column of it.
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
    /// Company.
    /// </summary>
    [Serializable]
    public sealed class TFirma : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
            Land,
            LandISO,
            PayPal,
        }

        public TFirma() : base(typeof(Columns))
        {
        }

        public override string TableName => "tFirma";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Land { get => (string)this[(int)Columns.Land]; set => this[(int)Columns.Land] = value; }
        public string LandISO { get => (string)this[(int)Columns.LandISO]; set => this[(int)Columns.LandISO] = value; }
        public string PayPal { get => (string)this[(int)Columns.PayPal]; set => this[(int)Columns.PayPal] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kFirma");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.LandISO, "cLandISO");
            RegisterColumn((int)Columns.PayPal, "cPayPal");
        }

        public static string GetLandIso(DatabaseConnector wawi, int firma, string fallback)
        {
            string iso = wawi.Select<TFirma>().Where(Columns.ID, firma).ExecuteFirst()?.LandISO;
            // The fallback is returned when no company with that id exists or when its LandISO has
            // no content according to TextUtils.HasContent. For example, firma 7 with an empty
            // cLandISO gives the fallback.
            return TextUtils.HasContent(iso) ? iso : fallback;
        }

        public static string GetPayPal(DatabaseConnector wawi, int firma)
        {
            // Returns null when no company row matches. The stored value is returned as is, with
            // no fallback.
            return wawi.Select<TFirma>().Where(Columns.ID, firma).ExecuteFirst()?.PayPal;
        }
    }
}
