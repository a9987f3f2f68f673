/*
 * Maps tEigenschaftKombiWert, which links a variation combination to one property and the value
 * chosen for it, so a combination covering several properties takes one row per property.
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
    /// One property value of a variation combination (child article).
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftKombiWert : WawiTable
    {
        public enum Columns
        {
            EigenschaftKombi,
            Eigenschaft,
            EigenschaftWert,
        }

        public TEigenschaftKombiWert() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftKombiWert";

        /// <summary>
        /// Columns has no ID member, and this override reports that the table has no id column; the
        /// three references below are the whole row.
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// All three references are long keys: the combination, the property from tEigenschaft, and
        /// the value chosen for it.
        /// </summary>
        public long EigenschaftKombi { get => GetValue<long>((int)Columns.EigenschaftKombi); set => this[(int)Columns.EigenschaftKombi] = value; }
        public long Eigenschaft { get => GetValue<long>((int)Columns.Eigenschaft); set => this[(int)Columns.Eigenschaft] = value; }
        public long EigenschaftWert { get => GetValue<long>((int)Columns.EigenschaftWert); set => this[(int)Columns.EigenschaftWert] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.EigenschaftKombi, "kEigenschaftKombi");
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
        }
    }
}
