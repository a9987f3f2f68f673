/*
 * Maps the shipping method rows of tversandart and copies them into Versandart objects. The table
 * stores Aktiv as a text flag and EigeneVersandart as an integer flag, so each property uses the
 * matching encode and decode helpers. Convert copies every mapped field and passes the row id on
 * as WawiId.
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

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Shipping method of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class TVersandart : WawiTable,ITransformable<Versandart>
    {
        public enum Columns
        {
            ID,
            Name,
            Aktiv,
            EigeneVersandart,
            MainVersandart,
            Prioritaet,
        }

        public TVersandart() : base(typeof(Columns))
        {
        }

        public override string TableName => "tversandart";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }
        /// <summary>
        /// nEigeneVersandart is an integer column, unlike the text column cAktiv, so it needs the
        /// int-bool helpers.
        /// </summary>
        public bool EigeneVersandart { get => DecodeIntBool((int)Columns.EigeneVersandart); set => EncodeIntBool((int)Columns.EigeneVersandart, value); }
        public int MainVersandart { get => GetValue<int>((int)Columns.MainVersandart); set => this[(int)Columns.MainVersandart] = value; }
        public int Prioritaet { get => GetValue<int>((int)Columns.Prioritaet); set => this[(int)Columns.Prioritaet] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kVersandArt");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.EigeneVersandart, "nEigeneVersandart");
            RegisterColumn((int)Columns.MainVersandart, "kMainVersandart");
            RegisterColumn((int)Columns.Prioritaet, "nPrioritaet");
        }

        /// <summary>
        /// This is a plain field copy with no lookup, so MainVersandart keeps the raw
        /// kMainVersandart value from the row.
        /// </summary>
        public Versandart Convert()
        {
            var versandart = new Versandart();
            versandart.WawiId = Id;
            versandart.Name = Name;
            versandart.EigeneVersandart = EigeneVersandart;
            versandart.MainVersandart = MainVersandart;
            versandart.Aktiv = Aktiv;
            // The target property is spelled with an umlaut, so this assignment has to be kept in
            // step when either side is renamed.
            versandart.Priorität = Prioritaet;
            return versandart;
        }
    }
}
