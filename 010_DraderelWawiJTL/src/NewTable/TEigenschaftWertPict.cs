/*
 * Maps tEigenschaftWertPict, which attaches a picture to a property value by pairing a
 * property-value key with a picture key from tBild.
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
    /// Picture of a property value.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftWertPict : WawiTable
    {
        public enum Columns
        {
            ID,
            EigenschaftWert,
            Bild,
        }

        public TEigenschaftWertPict() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftWertPict";

        public long EigenschaftWert { get => GetValue<long>((int)Columns.EigenschaftWert); set => this[(int)Columns.EigenschaftWert] = value; }
        /// <summary>
        /// Bild holds the kBild key, not the bytes. The picture metadata comes from TBild and the
        /// bytes from TBildContent, both found with that same key.
        /// </summary>
        public long Bild { get => GetValue<long>((int)Columns.Bild); set => this[(int)Columns.Bild] = value; }

        protected override void RegisterColumns()
        {
            // The row has its own key, kEigenschaftWertPict, unlike the link tables above that
            // report HasId false.
            RegisterColumn((int)Columns.ID, "kEigenschaftWertPict");
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int)Columns.Bild, "kBild");
        }
    }
}
