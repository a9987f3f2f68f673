// Stand-in for the licence server (POST {host}/draderel.php with api_key1, api_key2, data), for local runs and
// tests, not the real licence server. It always refuses: its answer carries no valid api keys, so the program
// reads it as success=N. It validates no key and activates no licence.
namespace WebServicesStandIn
{
	public class Licence : IService
	{
		public string Describe => "licence server: POST draderel.php, always refuses (success=N)";

		public void Handle(Req req)
		{
			if (req.Method != "POST" || req.Path.Length != 1 || req.Path[0] != "draderel.php")
			{
				req.Reply(404, "not found");
				return;
			}
			if (string.IsNullOrEmpty(req["api_key1"]) || string.IsNullOrEmpty(req["api_key2"]))
			{
				req.Reply(400, "api keys missing");
				return;
			}
			// Empty api keys never match what the program expects, so it reads the answer as refused.
			req.Reply(200, "api_key1=&api_key2=&data=", "application/x-www-form-urlencoded");
		}
	}
}
