namespace Draderel.Common.Exchange
{
    /// <summary>
    /// Carrier numbers as stored with a shipping method of the merchandise system.
    /// </summary>
    public enum Versanddienstleister
    {
        DHL = 1, DHL2 = 2, DPD = 3, Hermes = 4, DeutschePost = 5
    }
}
