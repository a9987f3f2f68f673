/*
 * Holds a date and a decimal amount, both set once in the constructor and read-only afterwards.
 */
using System;

namespace Draderel.Controls
{
    public class AufbereiteteBestellung
    {
        public DateTime Datum { get; }
        public decimal Wert { get; }

        public AufbereiteteBestellung ( DateTime datum , decimal wert )
        {
            Datum = datum;
            Wert = wert;
        }
    }
}
