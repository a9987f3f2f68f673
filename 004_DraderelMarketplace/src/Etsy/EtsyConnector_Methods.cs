/*
 * Sends the connector's HTTP calls to the Etsy API. RequestWithAuth and RequestUploadImage sign
 * with OAuth1, using APP_KEY, SHARED_SECRET and the token pair in _access, or a given
 * authenticator. Request sends unsigned calls carrying api_key. Each method builds a RestRequest,
 * adds the parameters, executes synchronously and passes the response to the callback before
 * returning. The clients are created on first use and reused by the instance.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Authenticators.OAuth;
using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace.Etsy.Models;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Marketplace.Etsy
{
	public partial class EtsyConnector : BatchMarketplaceConnector
	{
		/// <summary>
		/// German is added as the language parameter unless the caller passes one. The
		/// authenticator is set anew on every call, so one passed in lasts only until the next call
		/// without one. Throws when no access is held and none is passed.
		/// </summary>
		public void RequestWithAuth(string resource, Method method, Dictionary<string, object> parameters,
			Action<IRestResponse> restResponse, IAuthenticator authenticator = null)
		{
			if (_restClientWithAuth == null)
			{
				_restClientWithAuth = new RestClient(BASE_URL);
			}
			if (authenticator != null)
			{
				_restClientWithAuth.Authenticator = authenticator;
			}
			else
			{
				if (_access == null)
				{
					throw new Exception("Etsy Access is null");
				}
				_restClientWithAuth.Authenticator = OAuth1Authenticator.ForProtectedResource(APP_KEY, SHARED_SECRET, _access.PermanentToken, _access.PermanentSecret, OAuthSignatureMethod.HmacSha1);
			}

			RestRequest restRequest = new RestRequest(resource, method);


			if (parameters != null)
			{
				foreach (var kvp in parameters)
				{
					restRequest.AddParameter(kvp.Key, kvp.Value);
				}

				if (!parameters.ContainsKey("language"))
				{
					restRequest.AddParameter("language", language.de);
				}
			}
			else
			{
				restRequest.AddParameter("language", language.de);
			}

			// The protocol setting is process-wide. TLS 1.0 to 1.2 are enabled for this call only,
			// and the value captured at construction is restored afterwards.
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			var response = _restClientWithAuth.Execute(restRequest);

			ServicePointManager.SecurityProtocol = _originalSecurityProtocolType;

			restResponse(response);
		}

		/// <summary>
		/// Sends no language parameter and makes no protocol switch; APP_KEY goes out as api_key.
		/// </summary>
		public void Request(string resource, Method method, Dictionary<string, object> parameters,
			Action<IRestResponse> restResponse)
		{
			if (_restClient == null)
			{
				_restClient = new RestClient(BASE_URL);
			}

			RestRequest restRequest = new RestRequest(resource, method);
			restRequest.AddParameter("api_key", APP_KEY);

			if (parameters != null)
			{
				foreach (var kvp in parameters)
				{
					restRequest.AddParameter(kvp.Key, kvp.Value);
				}
			}
			var response = _restClient.Execute(restRequest);

			restResponse(response);
		}

		/// <summary>
		/// Multipart upload under the field name image with a fixed file name. The content type
		/// follows mediaFileType, and any type other than JPEG, PNG, BMP, GIF or TIFF throws
		/// ArgumentException before a request is made.
		/// </summary>
		public void RequestUploadImage(string resource, Method method, Dictionary<string, object> parameters, byte[] imageData, MediaFileType mediaFileType,
			Action<IRestResponse> restResponse, IAuthenticator authenticator = null)
		{
			if (_restClientWithAuth == null)
			{
				_restClientWithAuth = new RestClient(BASE_URL);
			}
			if (authenticator != null)
			{
				_restClientWithAuth.Authenticator = authenticator;
			}
			else
			{
				if (_access == null)
				{
					throw new Exception("Etsy Access is null");
				}
				_restClientWithAuth.Authenticator =
                    OAuth1Authenticator.ForProtectedResource(APP_KEY, SHARED_SECRET, _access.PermanentToken, _access.PermanentSecret, OAuthSignatureMethod.HmacSha1);
			}

			RestRequest restRequest =
				new RestRequest(resource, method)
				{
					AlwaysMultipartFormData = true
				};
			restRequest.AddParameter("Content-Type", "multipart/form-data");

			switch (mediaFileType)
			{
				case MediaFileType.Jpeg:
					restRequest.AddFileBytes("image", imageData, "unknown", "image/jpeg");
					break;
				case MediaFileType.Png:
					restRequest.AddFileBytes("image", imageData, "unknown", "image/png");
					break;
				case MediaFileType.Bmp:
					restRequest.AddFileBytes("image", imageData, "unknown", "image/bmp");
					break;
				case MediaFileType.Gif:
					restRequest.AddFileBytes("image", imageData, "unknown", "image/gif");
					break;
				case MediaFileType.Tiff:
					restRequest.AddFileBytes("image", imageData, "unknown", "image/tiff");
					break;
				default:
					throw new ArgumentException();
			}

			if (parameters != null)
			{
				foreach (var kvp in parameters)
				{
					restRequest.AddParameter(kvp.Key, kvp.Value);
				}
			}
			var response = _restClientWithAuth.Execute(restRequest);

			restResponse(response);
		}
	}
}
