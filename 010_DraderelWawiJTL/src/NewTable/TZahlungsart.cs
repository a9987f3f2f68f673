/*
 * Maps tZahlungsart, the payment methods, covering the name, a direct-debit marker, a priority,
 * and flags for dunning and for delivery before payment. Payment rows in tZahlung refer to these
 * records through kZahlungsart.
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
    /// Payment method; nLastschrift marks direct debit.
    /// </summary>
    [Serializable]
    public sealed class TZahlungsart : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
            Lastschrift,
            Prioritaet,
            MahnwesenAktiv,
            AusliefernVorZahlung,
        }

        public TZahlungsart() : base(typeof(Columns))
        {
        }

        public override string TableName => "tZahlungsart";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// Read as a byte, unlike the other flags of this class, which are ints.
        /// </summary>
        public byte Lastschrift { get => GetValue<byte>((int)Columns.Lastschrift); set => this[(int)Columns.Lastschrift] = value; }
        /// <summary>
        /// nPrioritaet as stored; no ordering is applied here.
        /// </summary>
        public int Prioritaet { get => GetValue<int>((int)Columns.Prioritaet); set => this[(int)Columns.Prioritaet] = value; }
        /// <summary>
        /// MahnwesenAktiv and AusliefernVorZahlung expose the raw int flags without converting them
        /// to bool.
        /// </summary>
        public int MahnwesenAktiv { get => GetValue<int>((int)Columns.MahnwesenAktiv); set => this[(int)Columns.MahnwesenAktiv] = value; }
        public int AusliefernVorZahlung { get => GetValue<int>((int)Columns.AusliefernVorZahlung); set => this[(int)Columns.AusliefernVorZahlung] = value; }

        protected override void RegisterColumns()
        {
            // kZahlungsart is the key column that TZahlung.Zahlungsart refers to.
            RegisterColumn((int)Columns.ID, "kZahlungsart");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Lastschrift, "nLastschrift");
            RegisterColumn((int)Columns.Prioritaet, "nPrioritaet");
            RegisterColumn((int)Columns.MahnwesenAktiv, "nMahnwesenAktiv");
            RegisterColumn((int)Columns.AusliefernVorZahlung, "nAusliefernVorZahlung");
        }
    }
}
