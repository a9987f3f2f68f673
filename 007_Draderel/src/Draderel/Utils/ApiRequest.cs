using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Draderel.Utils
{
	/// <summary>
	/// A request to a web API: the query parameters are sent as the form body of a POST, and the JSON
	/// answer is read into ApiResponse&lt;T&gt;. The statics are the connection settings every request
	/// of the program uses.
	/// </summary>
	public class ApiRequest
	{
		public static int Timeout = 100000;

		public static bool Expect100Continue = false;

		public static bool UseNagleAlgorithm = false;

		public static int ParallelConnectionLimit = 10;

		private readonly string url;

		private readonly string contentType;

		private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

		private string userAgent;

		public ApiRequest(string url, string contentType)
		{
			this.url = url;
			this.contentType = contentType;
		}

		public ApiRequest WithQueryParameter(string key, string value)
		{
			parameters.Add(new KeyValuePair<string, string>(key, value));
			return this;
		}

		public ApiRequest WithUserAgent(string agent)
		{
			userAgent = agent;
			return this;
		}

		/// <summary>
		/// Sends the request; debug gets the raw answer. An HTTP error gives a response with its
		/// status; a failed connection gives status 0 with the error as its message.
		/// </summary>
		public ApiResponse<T> Post<T>(Action<string> debug = null)
		{
			var response = new ApiResponse<T>();
			try
			{
				var request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "POST";
				request.ContentType = contentType;
				request.Timeout = Timeout;
				request.UserAgent = userAgent;
				request.ServicePoint.Expect100Continue = Expect100Continue;
				request.ServicePoint.UseNagleAlgorithm = UseNagleAlgorithm;
				request.ServicePoint.ConnectionLimit = ParallelConnectionLimit;
				if (ProxyUtils.DefaultProxy != null)
					request.Proxy = ProxyUtils.DefaultProxy;
				var body = Encoding.UTF8.GetBytes(string.Join("&", parameters.Select(p => p.Key + "=" + p.Value)));
				request.ContentLength = body.Length;
				using (var stream = request.GetRequestStream())
					stream.Write(body, 0, body.Length);
				using (var answer = (HttpWebResponse)request.GetResponse())
					response.Read(answer);
			}
			catch (WebException e) when (e.Response is HttpWebResponse)
			{
				using (var answer = (HttpWebResponse)e.Response)
					response.Read(answer);
			}
			catch (Exception e)
			{
				response.StatusMessage = Option<string>.Create(e.Message);
			}
			debug?.Invoke(response.Body.GetOrDefault());
			return response;
		}

		[Serializable]
		public class ApiResponse
		{
			public int StatusCode { get; set; }

			public Option<string> StatusMessage { get; set; } = Option<string>.None;

			public Option<string> Body { get; set; } = Option<string>.None;

			internal virtual void Read(HttpWebResponse answer)
			{
				StatusCode = (int)answer.StatusCode;
				StatusMessage = Option<string>.Create(answer.StatusDescription);
				using (var reader = new StreamReader(answer.GetResponseStream(), Encoding.UTF8))
				{
					var text = reader.ReadToEnd();
					Body = text.HasContent() ? Option<string>.Create(text) : Option<string>.None;
				}
			}
		}

		[Serializable]
		public class ApiResponse<T> : ApiResponse
		{
			/// <summary>
			/// The answer read as JSON; absent when the body is empty or no JSON of that type.
			/// </summary>
			public Option<T> Entity { get; set; } = Option<T>.None;

			internal override void Read(HttpWebResponse answer)
			{
				base.Read(answer);
				Entity = Body.TryMap(JsonConvert.DeserializeObject<T>);
			}
		}
	}
}
