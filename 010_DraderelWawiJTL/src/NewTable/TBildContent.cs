/*
 * Reads and writes the picture bytes of tBild through a second mapping of the same table. It
 * registers only the key and the binary column, so selecting TBild rows leaves the bytes out,
 * while this class carries them on their own.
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
    /// Picture bytes of tBild (read on their own because they are large).
    /// </summary>
    [Serializable]
    public sealed class TBildContent : WawiTable
    {
        public enum Columns
        {
            Id,
            Bild,
        }

        public TBildContent() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBild";

        /// <summary>
        /// Read with GetValue&lt;byte[]&gt;, so the whole binary column comes back as one array.
        /// </summary>
        public byte[] Bild { get => GetValue<byte[]>((int)Columns.Bild); set => this[(int)Columns.Bild] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kBild");
            RegisterColumn((int)Columns.Bild, "bBild");
        }
    }
}
