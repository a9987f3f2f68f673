/*
 * Wraps a Bestellung with a Success flag, passing WawiId reads and writes straight through to the
 * wrapped order.
 */
using System;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class BestellungsInfo : MappingObject
    {
        /// <summary>
        /// Has no storage of its own, so a null Bestellung makes both accessors throw.
        /// </summary>
        public override long WawiId
        {
            get { return Bestellung.WawiId; }
            set { Bestellung.WawiId = value; }
        }

        public Bestellung Bestellung { get; private set; }

        public bool Success { get; set; }

        public BestellungsInfo(Bestellung bestellung)
        {
            Bestellung = bestellung;
        }
    }
}
