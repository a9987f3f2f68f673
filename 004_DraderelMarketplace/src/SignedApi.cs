using System;
using System.Security.Cryptography;
using System.Text;
using RestSharp;

namespace Draderel.Marketplace
{
	/// <summary>
	/// JSON call signed with client key and HMAC-SHA256 of "METHOD\nURL\nBODY\nTIMESTAMP" under the secret
	/// key, the scheme the Kaufland-type seller APIs use (header names differ per marketplace).
	/// </summary>
	public class SignedApi
	{
		private readonly string _baseUrl;
		private readonly string _clientKey;
		private readonly string _secretKey;
		private readonly string[] _headers;

		/// <param name="headers">names of the client key, timestamp and signature headers</param>
		public SignedApi(string baseUrl, string clientKey, string secretKey, params string[] headers)
		{
			_baseUrl = baseUrl.TrimEnd('/') + "/";
			_clientKey = clientKey;
			_secretKey = secretKey;
			_headers = headers;
		}

		public IRestResponse Execute(Method method, string resource, string jsonBody = null)
		{
			var url = _baseUrl + resource.TrimStart('/');
			var timestamp = ((long) (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
			string signature;
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(_secretKey ?? string.Empty)))
			{
				var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes($"{method}\n{url}\n{jsonBody ?? string.Empty}\n{timestamp}"));
				signature = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
			}
			var request = new RestRequest(url, method);
			request.AddHeader("Accept", "application/json");
			request.AddHeader(_headers[0], _clientKey ?? string.Empty);
			request.AddHeader(_headers[1], timestamp);
			request.AddHeader(_headers[2], signature);
			if (jsonBody != null)
			{
				request.AddParameter("application/json", jsonBody, ParameterType.RequestBody);
			}
			return new RestClient().Execute(request);
		}
	}
}
