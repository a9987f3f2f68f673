/*
 * Maps the metadata columns of tBild, which are file size, hash and last change. The picture bytes
 * are not registered here; TBildContent reads them from the same table.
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
    /// Picture (binary in tBild, identified by hash).
    /// </summary>
    [Serializable]
    public sealed class TBild : WawiTable
    {
        public enum Columns
        {
            Id,
            Dateigroesse,
            Hash,
            Aenderung,
        }

        public TBild() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBild";

        public long Dateigroesse { get => GetValue<long>((int)Columns.Dateigroesse); set => this[(int)Columns.Dateigroesse] = value; }
        public string Hash { get => (string)this[(int)Columns.Hash]; set => this[(int)Columns.Hash] = value; }
        /// <summary>
        /// Typed DateTime? so a missing change date can be represented as null, unlike the two
        /// non-nullable properties above.
        /// </summary>
        public DateTime? Aenderung { get => GetValue<DateTime?>((int)Columns.Aenderung); set => this[(int)Columns.Aenderung] = value; }

        protected override void RegisterColumns()
        {
            // kBild is the key shared with TBildContent, so a row found here can be matched to its
            // bytes through the same id.
            RegisterColumn((int)Columns.Id, "kBild");
            RegisterColumn((int)Columns.Dateigroesse, "nDateigroesse");
            RegisterColumn((int)Columns.Hash, "cHash");
            RegisterColumn((int)Columns.Aenderung, "dAenderung");
        }
    }
}
