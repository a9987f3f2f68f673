/*
 * Sends HTTP GET and POST requests and returns response bodies as strings. All Get overloads end
 * in the seven-parameter Get, and all form Post overloads end in the seven-parameter Post. Each
 * worker first writes the static ServicePointManager certificate callback and security protocol,
 * which stay set for later requests in the process until changed again. It then sends the request
 * through a WebClient or HttpWebRequest using ProxyUtils.DefaultProxy. Post<T> repeats the form
 * Post under control of an IResponseReader, BuildQuery builds the form body, and a separate Post
 * sends JSON with Basic authentication.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Text;

namespace Draderel.Utils
{
    /// <summary>
    /// Provides methods for HTTP access, GET and POST.
    /// </summary>
    public static class HttpUtils
    {
        /// <summary>
        /// Get the resource at the specified URI as a string
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="header"></param>
        /// <param name="validateSslCert">if set to <c>true</c> [validate SSL cert].</param>
        /// <returns>The resource at the specified URI as a string.</returns>
        public static string Get(string uri, Dictionary<string, string> header, bool validateSslCert = false, string user = "")
        {
            // Five positional arguments bind to the full Get with throwUnauthorized false, so 401
            // and 404 answers come back as null instead of an exception.
            return Get(uri, Encoding.Default, header, false, validateSslCert, user: user);
        }

        /// <summary>
        /// Get the resource at the specified URI as a string
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="validateSslCert">if set to <c>true</c> [validate SSL cert].</param>
        /// <returns>The resource at the specified URI as a string.</returns>
        public static string Get(string uri, bool validateSslCert = false, string user = "")
        {
            // Sends no extra headers. An empty dictionary is passed because the full Get
            // enumerates it, and null would throw there.
            return Get(uri, Encoding.Default, new Dictionary<string, string>(), false, validateSslCert, user: user);
        }

        /// <summary>
        /// Gets the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="validateSslCert">if set to <c>true</c> [validate SSL cert].</param>
        /// <returns></returns>
        public static string Get(string uri, Encoding encoding, bool validateSslCert = false, string user = "")
        {
            // Same route as above, but the response is decoded with the caller's encoding.
            return Get(uri, encoding, new Dictionary<string, string>(), false, validateSslCert, user: user);
        }

        /// <summary>
        /// Get the resource at the specifies URI with the provided encoding
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="encoding">Encoding for the response.</param>
        /// <param name="headerDictionary"></param>
        /// <param name="securityProtocolLevel"></param>
        /// <returns>The resource at the specified URI as a string.</returns>
        public static string Get(string uri, Encoding encoding, Dictionary<string, string> headerDictionary, bool throwUnauthorized = false, SecurityProtocolLevel securityProtocolLevel = SecurityProtocolLevel.Unknown, string user = "")
        {
            // Forwards with validateSslCert false, so the certificate callback is cleared and only
            // the caller's protocol level takes effect.
            return Get(uri, encoding, headerDictionary, throwUnauthorized, false, securityProtocolLevel, user);
        }

        /// <summary>
        /// Gets the specified URI.
        /// </summary>
        /// <param name="uri">The URI.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="headerDictionary"></param>
        /// <param name="throwUnauthorized"></param>
        /// <param name="validateSslCert">if set to <c>true</c> [validate SSL cert].</param>
        /// <param name="securityProtocolLevel"></param>
        /// <returns></returns>
        public static string Get(string uri, Encoding encoding, Dictionary<string, string> headerDictionary, bool throwUnauthorized, bool validateSslCert, SecurityProtocolLevel securityProtocolLevel = SecurityProtocolLevel.Unknown, string user = "")
        {
            // Stays null unless a body is read. A 401 or 404 answer, an error without an HTTP
            // response and a null stream all return null.
            string response = null;

            // ServicePointManager settings are static, so this assignment and the protocol switch
            // below affect all requests made in the process afterwards, not only this call.
            if (!validateSslCert)
                ServicePointManager.ServerCertificateValidationCallback = null;
            else
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            // A level with no case here, such as the default Unknown, leaves the current
            // SecurityProtocol as it is. AllTls, for example, combines TLS 1.0, 1.1 and 1.2 in one
            // flag value.
            switch (securityProtocolLevel)
            {
                case SecurityProtocolLevel.AllTls:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    break;

                case SecurityProtocolLevel.Tls:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                    break;

                case SecurityProtocolLevel.Tls11:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11;
                    break;

                case SecurityProtocolLevel.Tls12:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    break;

                case SecurityProtocolLevel.Ssl3:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
                    break;

                case SecurityProtocolLevel.All:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    break;
            }
            
            using (var webClient = new WebClient())
            {
                // The same encoding is given to the StreamReader below, which does the actual
                // decoding of the body read from OpenRead.
                webClient.Encoding = encoding;
                webClient.Proxy = ProxyUtils.DefaultProxy;
                foreach (var keyValuePair in headerDictionary)
                    webClient.Headers.Add(keyValuePair.Key, keyValuePair.Value);

                try
                {
                    // The user-agent is added only when TextUtils.HasContent(user) holds. Any
                    // exception from adding it is swallowed, so the request still goes out without
                    // it.
                    if (TextUtils.HasContent(user))
                    {
                        webClient.Headers.Add("user-agent", "unicorn 2, User: " + user);
                    }
                }
                catch (Exception)
                {
                }
                try
                {
                    // OpenRead sends the GET. HTTP error statuses surface as a WebException rather
                    // than as a stream.
                    Stream resource = webClient.OpenRead(uri);

                    if (resource != null)
                        using (var reader = new StreamReader(resource, encoding))
                            response = reader.ReadToEnd();
                }
                catch (WebException ex)
                {
                    // A WebException without an HTTP response, such as a failed connection, leaves
                    // errResp null and skips both branches. The exception is then swallowed and
                    // the method returns null.
                    var errResp = ex.Response as HttpWebResponse;
                    if (errResp != null)
                    {
                        // With throwUnauthorized set, every HTTP error status is rethrown, not
                        // only 401.
                        if (throwUnauthorized)
                        {
                            throw;
                        }

                        // 401 falls through to the 404 case, so both close the error response and
                        // end with a null result. Any other status is rethrown.
                        switch (errResp.StatusCode)
                        {
                            case HttpStatusCode.Unauthorized:
                        
                            case HttpStatusCode.NotFound:
                                errResp.Close();
                                break;

                            default:
                                throw;
                        }
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Sends the specified parameters to the specified URL; gets the response as a string.
        /// </summary>
        /// <param name="uShop"></param>
        /// <param name="url"></param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="serializer">type-dependent serialization for <see cref="object" /> in value.</param>
        /// <returns></returns>
        public static T Post<T>(object uShop, string url, Dictionary<string, object> parameters, Func<object, string> serializer) where T : IResponseReader, new()
        {
            // One result instance is reused for every attempt, so anything Read or Error stores
            // stays across retries.
            T result = new T();
            do
            {
                try
                {
                    string response = Post(url, parameters, serializer);
                    // A true return from Read means send again. In a do-while, continue jumps to
                    // the always-true condition, so it starts another attempt instead of leaving
                    // the loop.
                    if (result.Read(url, response, uShop)) continue;
                }
                catch (Exception exception)
                {
                    // Exceptions from the request, including WebExceptions for HTTP error
                    // statuses, go to Error, and a true return there also triggers a new attempt.
                    // The loop ends only when Read or Error returns false, so the reader decides
                    // how many attempts are made.
                    if (result.Error(url, exception)) continue;
                }

                break;
            } while (true);

            return result;
        }


        /// <summary>
        /// Sends the specified parameters to the specified URL; gets the response as a string.
        /// </summary>		
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public static string Post(string url, Dictionary<string, object> parameters, Func<object, string> serializer, string user = "")
        {
            // Decodes the reply with Encoding.Default. This goes through the overload that passes
            // validateSslCert false.
            return Post(url, parameters, serializer, Encoding.Default, user: user);
        }

        /// <summary>
        /// Sends the specified parameters to the specified URL with the specified encoding; gets the response as a string.
        /// </summary>		
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="serializer"></param>
        /// <param name="validateSslCert">if set to <c>true</c> [validate SSL cert].</param>
        /// <returns></returns>
        public static string Post(string url, Dictionary<string, object> parameters, Func<object, string> serializer, bool validateSslCert, string user = "")
        {
            // Passes the caller's validateSslCert on and leaves the protocol level at Unknown.
            return Post(url, parameters, serializer, Encoding.Default, validateSslCert, user: user);
        }

        /// <summary>
        /// Sends the specified parameters to the specified URL with the specified encoding; gets the response as a string.
        /// </summary>		
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="serializer"></param>
        /// <param name="encoding"></param>
        /// <param name="securityProtocolLevel"></param>
        /// <returns></returns>
        public static string Post(string url, Dictionary<string, object> parameters, Func<object, string> serializer, Encoding encoding, SecurityProtocolLevel securityProtocolLevel = SecurityProtocolLevel.Unknown, string user = "")
        {
            // Passes validateSslCert false, so the certificate callback is cleared before the
            // request.
            return Post(url, parameters, serializer, encoding, false, securityProtocolLevel, user);
        }

        /// <summary>
        /// Posts the specified URL.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="serializer">The serializer.</param>
        /// <param name="encoding">The encoding.</param>
        /// <param name="validateSslCert">if set to <c>true</c> [validate SSL cert].</param>
        /// <param name="securityProtocolLevel">The security protocol level.</param>
        /// <returns></returns>
        public static string Post(string url, Dictionary<string, object> parameters, Func<object, string> serializer, Encoding encoding, bool validateSslCert, SecurityProtocolLevel securityProtocolLevel = SecurityProtocolLevel.Unknown, string user = "")
        {
            // Same static certificate and protocol setup as in Get, with the same process-wide
            // effect.
            if (!validateSslCert)
                ServicePointManager.ServerCertificateValidationCallback = null;
            else
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            switch (securityProtocolLevel)
            {
                case SecurityProtocolLevel.AllTls:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    break;

                case SecurityProtocolLevel.Tls:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                    break;

                case SecurityProtocolLevel.Tls11:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11;
                    break;

                case SecurityProtocolLevel.Tls12:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    break;

                case SecurityProtocolLevel.Ssl3:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
                    break;

                case SecurityProtocolLevel.All:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    break;
            }

            // The body is always encoded as UTF-8, whatever the encoding argument is; that
            // argument only decodes the response.
            string content = BuildQuery(parameters, serializer);

            byte[] postBytes = Encoding.UTF8.GetBytes(content);

            var result = string.Empty;

            Stream dataStream = null;
            WebResponse response = null;
            HttpWebRequest request = null;
            StreamReader reader = null;
            Stream responseStream = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // ContentLength counts bytes, not characters, so it is taken from postBytes. A
                // value containing "ö" adds one character but two UTF-8 bytes.
                request.ContentLength = postBytes.Length;
                request.Proxy = ProxyUtils.DefaultProxy;

                // Timeout and ServicePoint settings come from static ApiRequest members. The
                // ServicePoint is shared by requests to the same host, so connection limit, Nagle
                // and lease settings change it for those requests too.
                request.Timeout = ApiRequest.Timeout;
                request.ServicePoint.Expect100Continue = ApiRequest.Expect100Continue;
                request.ServicePoint.UseNagleAlgorithm = ApiRequest.UseNagleAlgorithm;
                request.ServicePoint.ConnectionLimit = ApiRequest.ParallelConnectionLimit;
                request.ServicePoint.ConnectionLeaseTimeout = ApiRequest.Timeout;
                request.ServicePoint.MaxIdleTime = ApiRequest.Timeout;
                try
                {
                    // Unlike Get, this sets the UserAgent property directly. Exceptions are
                    // ignored here as well.
                    if (TextUtils.HasContent(user))
                    {
                        request.UserAgent = "unicorn 2, User: " + user;
                    }
                }
                catch (Exception)
                {
                }

                // The whole body is written and the request stream closed before GetResponse,
                // which sends the request and waits for the answer.
                dataStream = request.GetRequestStream();

                dataStream.Write(postBytes, 0, postBytes.Length);
                dataStream.Close();

                // An HTTP error status makes GetResponse throw a WebException. There is no catch
                // in this method, so the exception reaches the caller after the finally block has
                // run.
                response = request.GetResponse();
                // dataStream is reused to hold the response stream, so the cleanup below closes
                // the response stream under that name.
                dataStream = response.GetResponseStream();

                using (var reader2 = new StreamReader(dataStream, encoding))
                    result = reader2.ReadToEnd();

                if (reader != null) TryUtils.DoCatched(() => reader.Close());
                if (reader != null) TryUtils.DoCatched(() => reader.Dispose());
                if (reader != null) TryUtils.DoCatched(() => reader = null);

                // The lambdas capture the locals themselves, so the null assignments inside them
                // clear the same variables that the finally block tests.
                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Close());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Dispose());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream = null);

                if (responseStream != null) TryUtils.DoCatched(() => responseStream.Close());
                if (responseStream != null) TryUtils.DoCatched(() => responseStream.Dispose());
                if (responseStream != null) TryUtils.DoCatched(() => responseStream = null);

                if (request != null) TryUtils.DoCatched(() => request = null);
                // Closing the response releases its connection back to the shared ServicePoint.
                if (response != null) TryUtils.DoCatched(() => response.Close());
                if (response != null) TryUtils.DoCatched(() => response = null);
            }

            finally
            {
                // Runs on success and on exceptions. After a normal run the lines above have
                // already nulled these variables, so this matters mainly when an exception left a
                // stream or response open.
                if (reader != null) TryUtils.DoCatched(() => reader.Close());
                if (reader != null) TryUtils.DoCatched(() => reader.Dispose());
                if (reader != null) TryUtils.DoCatched(() => reader = null);

                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Close());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Dispose());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream = null);

                if (request != null) TryUtils.DoCatched(() => request = null);
                if (response != null) TryUtils.DoCatched(() => response.Close());
                if (response != null) TryUtils.DoCatched(() => response = null);
            }

            return result;
        }


        /// <summary>
        /// Sends the specified parameters to the specified URL with the specified encoding; gets the response as a string.
        /// </summary>		
        /// <param name="url"></param>
        /// <param name="parameters"></param>
        /// <param name="encoding"></param>
        /// <param name="securityProtocolLevel"></param>
        /// <returns></returns>
        public static string Post(string url,
            object parameters,
            string basicUsername, string basicPassword,
            Encoding encoding,
            string contentType = "application/x-www-form-urlencoded",
            Dictionary<string, string> headerDictionary = null,
            SecurityProtocolLevel securityProtocolLevel = SecurityProtocolLevel.Unknown,
            bool validateSslCert = false)
        {
            // Same static certificate and protocol setup as in the other workers.
            if (!validateSslCert)
                ServicePointManager.ServerCertificateValidationCallback = null;
            else
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            switch (securityProtocolLevel)
            {
                case SecurityProtocolLevel.AllTls:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    break;

                case SecurityProtocolLevel.Tls:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                    break;

                case SecurityProtocolLevel.Tls11:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11;
                    break;

                case SecurityProtocolLevel.Tls12:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    break;

                case SecurityProtocolLevel.Ssl3:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
                    break;

                case SecurityProtocolLevel.All:
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    break;
            }

            // parameters is serialized as JSON with Newtonsoft whatever contentType says; the
            // caller supplies the content type that matches the body.
            string content = JsonConvert.SerializeObject(parameters);
            byte[] postBytes = Encoding.UTF8.GetBytes(content);

            var result = string.Empty;

            Stream dataStream = null;
            WebResponse response = null;
            HttpWebRequest request = null;
            StreamReader reader = null;
            Stream responseStream = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                {
                    // The Authorization header is set on every call. Username and password are
                    // joined with a colon, encoded with Encoding.Default and then converted to
                    // Base64, so "a" and "b" give "a:b" and "Basic YTpi".
                    string encoded = Convert.ToBase64String(Encoding.Default.GetBytes(basicUsername + ":" + basicPassword));
                    request.Headers["Authorization"] = "Basic " + encoded;
                }
                // Set through the indexer after Authorization, so an entry with the same name
                // replaces that value instead of adding a second one.
                if (headerDictionary != null)
                    foreach (var keyValuePair in headerDictionary)
                        request.Headers[keyValuePair.Key] = keyValuePair.Value;

                request.Method = "POST";
                request.ContentType = contentType;
                request.ContentLength = postBytes.Length;
                request.Proxy = ProxyUtils.DefaultProxy;

                // Same ApiRequest-driven timeout and ServicePoint settings as the form Post,
                // shared with other requests to the same host.
                request.Timeout = ApiRequest.Timeout;
                request.ServicePoint.Expect100Continue = ApiRequest.Expect100Continue;
                request.ServicePoint.UseNagleAlgorithm = ApiRequest.UseNagleAlgorithm;
                request.ServicePoint.ConnectionLimit = ApiRequest.ParallelConnectionLimit;
                request.ServicePoint.ConnectionLeaseTimeout = ApiRequest.Timeout;
                request.ServicePoint.MaxIdleTime = ApiRequest.Timeout;
                try
                {
                    // Unlike the form Post, this inner try turns a WebException into a returned
                    // string. Other exceptions still propagate after the finally block.
                    dataStream = request.GetRequestStream();

                    dataStream.Write(postBytes, 0, postBytes.Length);
                    dataStream.Close();

                    response = request.GetResponse();

                    dataStream = response.GetResponseStream();

                    using (var reader2 = new StreamReader(dataStream, encoding))
                        result = reader2.ReadToEnd();

                    response.Close();
                }
                catch (WebException e)
                {
                    // Starts with the exception message, so some text is returned even when there
                    // is no error body.
                    result = e.Message;
                    try
                    {
                        // This reader uses StreamReader's default UTF-8 decoding, not the encoding
                        // argument. When e.Response is null, the resulting exception is swallowed
                        // and the message stays, so callers receive an error body or message as an
                        // ordinary return value.
                        result = new StreamReader(e.Response.GetResponseStream()).ReadToEnd();
                    }
                    catch
                    {

                        // ignored
                    }
                }

                if (reader != null) TryUtils.DoCatched(() => reader.Close());
                if (reader != null) TryUtils.DoCatched(() => reader.Dispose());
                if (reader != null) TryUtils.DoCatched(() => reader = null);

                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Close());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Dispose());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream = null);

                if (responseStream != null) TryUtils.DoCatched(() => responseStream.Close());
                if (responseStream != null) TryUtils.DoCatched(() => responseStream.Dispose());
                if (responseStream != null) TryUtils.DoCatched(() => responseStream = null);

                if (request != null) TryUtils.DoCatched(() => request = null);
                if (response != null) TryUtils.DoCatched(() => response.Close());
                if (response != null) TryUtils.DoCatched(() => response = null);
            }

            finally
            {
                // Runs on every exit. After a normal run the block above has already nulled these
                // variables, so only streams or responses left open by an exception are closed
                // here.
                if (reader != null) TryUtils.DoCatched(() => reader.Close());
                if (reader != null) TryUtils.DoCatched(() => reader.Dispose());
                if (reader != null) TryUtils.DoCatched(() => reader = null);

                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Close());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream.Dispose());
                if (dataStream != null) TryUtils.DoCatched(() => dataStream = null);

                if (request != null) TryUtils.DoCatched(() => request = null);
                if (response != null) TryUtils.DoCatched(() => response.Close());
            }

            return result;
        }

        /// <summary>
        /// Each value goes through serializer, and pairs whose serialized text fails
        /// TextUtils.HasContent are dropped. Each remaining pair becomes key=value, so key "id"
        /// with serialized "7" gives "id=7", and Implode joins the pairs with "&amp;". Keys and
        /// values are not URL-encoded here, so the serializer must already return text fit for a
        /// form body.
        /// </summary>
        public static string BuildQuery(Dictionary<string, object> parameters, Func<object, string> serializer)
        {
            return parameters
                .Select(pair => new Tuple<string, string>(pair.Key, serializer(pair.Value)))
                .Where(tuple => TextUtils.HasContent(tuple.Item2))
                .Select(tuple => string.Format("{0}={1}", tuple.Item1, tuple.Item2))
                .ToArray()
                .Implode("&");
        }
    }
}
