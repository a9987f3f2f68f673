/*
 * Runs a shop's token handshake with a security web service and keeps the result in the shop's
 * RicardoAccess. Load must come first, because every property and token method works on the access
 * object it fills. The order is GetTemporaryToken, the user confirming the ValidationUrl,
 * GenerateToken with that result, then SetTokenToRicardoAccess and UpdateSessionExpiration; Save
 * then writes the loaded settings back with the source GUI.
 */
using System;
using System.Configuration;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.RicardoSecurity;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace Draderel.Marketplace.Ricardo
{
	// Token handling of a Ricardo shop: the two calls of the Ricardo security service and the shop's RicardoAccess.
	public class RicardoHelper
	{
		private static string SecurityUrl => ConfigurationManager.AppSettings["RicardoSecurityUrl"] ?? "https://ws.ricardo.ch/ricardoapi/SecurityService.Json.svc/";

		private ShopSettings settings;
		private RicardoAccess access;

		public string Username
		{
			get => access.Username;
			set => access.Username = value;
		}

		public string Password
		{
			get => access.Password;
			set => access.Password = value;
		}

		public DateTime TokenExpirationDate
		{
			get => access.TokenExpirationDate;
			set => access.TokenExpirationDate = value;
		}

		public void Load(DatabaseConnector unicorn, UShop shop)
		{
			settings = ShopSettings.Load(unicorn, shop);
			access = settings.Access.To<RicardoAccess>();
		}

		public void Save(DatabaseConnector unicorn, UShop shop)
		{
			ShopSettings.Save(unicorn, shop, settings, "GUI");
		}

		public TemporaryCredentialResult GetTemporaryToken()
		{
			// Guid.Parse throws when the answer lacks a well-formed TemporaryCredentialKey.
			var result = Call("CreateTemporaryCredential", new JObject())["CreateTemporaryCredentialResult"];
			return new TemporaryCredentialResult
			{
				TemporaryCredentialKey = Guid.Parse((string)result["TemporaryCredentialKey"]),
				ValidationUrl = (string)result["ValidationUrl"]
			};
		}

		public TokenCredentialResult GenerateToken(TemporaryCredentialResult temporary)
		{
			var parameter = new JObject { ["TemporaryCredentialKey"] = temporary.TemporaryCredentialKey.ToString() };
			// The temporary key goes back as a string inside the parameter object. The returned
			// key and expiration date are read with casts, so a missing field throws.
			var result = Call("CreateTokenCredential", parameter)["CreateTokenCredentialResult"];
			return new TokenCredentialResult
			{
				TokenCredentialKey = Guid.Parse((string)result["TokenCredentialKey"]),
				TokenExpirationDate = (DateTime)result["TokenExpirationDate"]
			};
		}

		public void SetTokenToRicardoAccess(TokenCredentialResult token)
		{
			access.TokenKeyForce = token.TokenCredentialKey;
		}

		// A confirmed token starts a new session of the shop's session length.
		public void UpdateSessionExpiration()
		{
			// This is local time plus the stored minutes: a duration of 30 at 10:00 gives 10:30.
			access.SessionExpirationDate = DateTime.Now.AddMinutes(access.SessionDuration);
		}

		private static JObject Call(string method, JObject parameter)
		{
			var request = new RestRequest(method, Method.POST);
			// The arguments are wrapped in a parameter property, e.g.
			// {"parameter":{"TemporaryCredentialKey":"…"}}, and posted to the security URL plus
			// the method name.
			request.AddParameter("application/json", new JObject { ["parameter"] = parameter }.ToString(), ParameterType.RequestBody);
			var response = new RestClient(SecurityUrl).Execute(request);
			// Any non-success status throws with its code and body, so callers see a failure as an
			// InvalidOperationException rather than as a partial result.
			if (!response.IsSuccessful)
			{
				throw new InvalidOperationException($"Ricardo {method}: {(int)response.StatusCode} {response.Content}");
			}
			return JObject.Parse(response.Content);
		}
	}
}
