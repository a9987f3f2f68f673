namespace Draderel.Licence
{
    public enum OnlineState
    {
        Online,
        Firewall,
        OfflineOrProxy
    }
}
