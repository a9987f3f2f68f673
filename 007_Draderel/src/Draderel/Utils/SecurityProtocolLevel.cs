namespace Draderel.Utils
{
	/// <summary>
	/// The TLS/SSL protocols HttpUtils sets on ServicePointManager; Unknown leaves them as they are.
	/// </summary>
	public enum SecurityProtocolLevel
	{
		Unknown,
		AllTls,
		Tls,
		Tls11,
		Tls12,
		Ssl3,
		All
	}
}
