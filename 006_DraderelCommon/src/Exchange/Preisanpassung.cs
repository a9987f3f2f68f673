using System;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// Price adaption: a fixed surcharge and a percentage in the chosen order, then optionally
    /// smoothed to a price ending (x.00, x.00/x.50, x.99, x.49/x.99, x.95, x.45/x.95).
    /// </summary>
    public static class Preisanpassung
    {
        /// <summary>
        /// order "fix,prozent" adds the surcharge first, anything else the percentage first. ziel is
        /// the cent ending (0, 50, 99, 49, 95, 45); round is "commercial", "aufrunden" or "abrunden".
        /// A result of 0 or less gives back the old price.
        /// </summary>
        public static double berechnen(double preis, double fix, double prozent, string order, bool glaetten, int ziel, string round)
        {
            var neu = order == "fix,prozent" ? (preis + fix) * (1 + prozent / 100) : preis * (1 + prozent / 100) + fix;
            if (glaetten)
            {
                // Endings are step * k + offset, e.g. x.49/x.99 = 0.50 * k - 0.01.
                var step = ziel == 50 || ziel == 49 || ziel == 45 ? 0.5 : 1.0;
                var offset = ziel == 99 || ziel == 49 ? -0.01 : ziel == 95 || ziel == 45 ? -0.05 : 0.0;
                var k = (neu - offset) / step;
                k = round == "aufrunden" ? Math.Ceiling(k - 1e-9) : round == "abrunden" ? Math.Floor(k + 1e-9) : Math.Round(k, MidpointRounding.AwayFromZero);
                neu = k * step + offset;
            }
            neu = Math.Round(neu, 2, MidpointRounding.AwayFromZero);
            return neu <= 0 ? preis : neu;
        }
    }
}
