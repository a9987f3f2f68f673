using System;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Per payment method options of a shop (ShopSettings.ZahlungsartEinstellungen).
    /// </summary>
    [Serializable]
    public class ZahlungsartEinstellung
    {
        public ZahlungsartEinstellung()
        {
        }

        public ZahlungsartEinstellung(Zahlungsart zahlungsart)
        {
            Zahlungsart = zahlungsart;
            Name = zahlungsart.ToString();
        }

        public Zahlungsart Zahlungsart { get; set; }

        public string Name { get; set; }

        public bool Aktiv { get; set; } = true;

        public string Option1 { get; set; }

        public bool Option1Enabled { get; set; }

        public long Zahlungsziel { get; set; }
    }
}
