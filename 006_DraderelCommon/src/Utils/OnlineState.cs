namespace Draderel.Common.Utils
{
    /// <summary>
    /// Result of a connectivity check: reachable, blocked by a firewall, or no connection (or a
    /// proxy in the way).
    /// </summary>
    public enum OnlineState
    {
        Online,
        Firewall,
        OfflineOrProxy
    }
}
