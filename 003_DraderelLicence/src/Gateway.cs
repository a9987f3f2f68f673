/*
 * Talks to the licence servers over HTTP POST. CheckCommunication probes whether a server answers
 * correctly. send encrypts key/value pairs, posts them and returns the server's decrypted answer
 * as a dictionary. Both go through SendPost, which returns the response body, or an empty string
 * on failure. Each request carries a fresh pair of api keys built from a random number and Md5Add,
 * and a reply counts only if its api_key1 and api_key2 are the hashes the client derives from its
 * own api_key2.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Web;
using System.IO;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Utils;
using Draderel.Utils;
using Log = Draderel.Common.Logging.Log;

namespace Draderel.Licence
{
    public static class Gateway
    {
        /// <summary>
        /// Salt appended before hashing, both when building api_key2 and when checking the server's
        /// api_key2; client and server must agree on it or every reply is rejected.
        /// </summary>
        private const string Md5Add = "API_SALT_PLACEHOLDER";

        // The appSetting "LicenceServer" of the program's config file replaces all three hosts.
        private static readonly string HostLicSrv1 = ConfigurationManager.AppSettings["LicenceServer"] ?? "http://api.licence-server-1.example";
        private static readonly string HostLicSrv2 = ConfigurationManager.AppSettings["LicenceServer"] ?? "http://api.licence-server-1.example";
        private static readonly string HostLicSrv3 = ConfigurationManager.AppSettings["LicenceServer"] ?? "http://api.licence-server-3.example";

        /// <summary>
        /// Returns Online when a server answers with matching keys, and Firewall when some reply or
        /// outside connectivity exists but the keys are wrong or no server answers. Returns
        /// OfflineOrProxy when nothing is reachable or any exception escapes.
        /// </summary>
        public static OnlineState CheckCommunication()
        {
            try
            {
                var data = new Dictionary<string, string>();
                var api1 = string.Empty;
                var api2 = string.Empty;
                const string license = "LICENCE-KEY-PLACEHOLDER";
                // Next's upper bound is exclusive, so gen is a nine-digit number from 100000000 to
                // 999999998.
                int gen = new Random().Next(100000000, 999999999);
                string apiKey1 = HashUtils.CalculateMd5Hash(gen.ToString());
                // For gen 123456789, apiKey1 is the MD5 of "123456789" and apiKey2 is the MD5 of
                // that hash followed by Md5Add.
                string apiKey2 = HashUtils.CalculateMd5Hash(apiKey1 + Md5Add);
                var uri = "api_key1=" + apiKey1 + "&api_key2=" + apiKey2 + "&data=" + Crypter.Encrypt($"&action=validate&cLicenceKey={license}");
                // SendPost reports failure as an empty string, so empty means "try again": first
                // host twice, then the third host once.
                string receive = SendPost(HostLicSrv1, uri);
                if (string.IsNullOrEmpty(receive))
                {
                    receive = SendPost(HostLicSrv1, uri); //Throw away first miss!
                    if (string.IsNullOrEmpty(receive))
                    {
                        receive = SendPost(HostLicSrv3, uri);
                    }
                }
                if (TextUtils.HasContent(receive, false))
                {
                    // The reply is a plain "name=value&name=value" string, not encrypted here.
                    foreach (var split in receive.Split('&'))
                    {
                        try
                        {
                            var item = split.Split('=');
                            // A part without '=' throws IndexOutOfRange and a repeated name throws
                            // from Add; both are logged and the part is skipped. For a repeated
                            // api key, the first value stays because Add throws before the
                            // assignment below.
                            data.Add(item[0], item[1]);
                            if (item[0] == "api_key1")
                            {
                                api1 = item[1];
                            }

                            if (item[0] == "api_key2")
                            {
                                api2 = item[1];
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                    // Expected answer: api_key1 = MD5(apiKey2) and api_key2 = MD5(MD5(apiKey2) +
                    // Md5Add). A reply lacking either key leaves it empty and fails the check.
                    var api1Calc = HashUtils.CalculateMd5Hash(apiKey2);
                    var api2Calc = HashUtils.CalculateMd5Hash(HashUtils.CalculateMd5Hash(apiKey2) + Md5Add);
                    if (api1 != api1Calc || api2 != api2Calc)
                        return OnlineState.Firewall;
                    return OnlineState.Online;
                }

                // No server answered, so a ping to a public host with a 500 ms timeout tells
                // "internet reachable" apart from "no connectivity". Ping failures are swallowed
                // and leave the status Unknown.
                var status = IPStatus.Unknown;
                try
                {
                    var ping = new Ping();
                    var pingReply = ping.Send("google.de", 500);
                    if (pingReply != null)
                        status = pingReply.Status;
                }
                catch
                {
                    /* */
                }
                // The internet is reachable but no licence server answered, so the result is the
                // same Firewall state as a bad handshake.
                if (status == IPStatus.Success)
                    return OnlineState.Firewall;

                status = IPStatus.Unknown;
                try
                {
                    var ping = new Ping();
                    var pingReply = ping.Send("google.de", 500);
                    if (pingReply != null)
                        status = pingReply.Status;
                }
                catch
                {
                    /* */
                }
                if (status == IPStatus.Success)
                    return OnlineState.Firewall;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            // Reached when both pings fail or when any exception occurs in the steps above.
            return OnlineState.OfflineOrProxy;
        }

        /// <summary>
        /// Sends a post request
        /// </summary>
        /// <param name="host">Host</param>
        /// <param name="postData">Post content</param>
        public static string SendPost(string host, string postData, string user = "")
        {
            var receiveDataEncoded = string.Empty;
            Stream dataStream = null;
            WebResponse response = null;
            HttpWebRequest request = null;
            StreamReader reader = null;

            try
            {
                // These ServicePointManager settings are process-wide and also affect later
                // requests to other hosts.
                ServicePointManager.Expect100Continue = ApiRequest.Expect100Continue;
                ServicePointManager.UseNagleAlgorithm = ApiRequest.UseNagleAlgorithm;
                ServicePointManager.DefaultConnectionLimit = ApiRequest.ParallelConnectionLimit;

                // The endpoint path is appended to whatever host is passed in, so hosts are given
                // without a trailing path.
                host += "/draderel.php";
                request = (HttpWebRequest)WebRequest.Create(host);
                request.Method = "POST";
                var byteArray = Encoding.UTF8.GetBytes(postData);

                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;
                request.Proxy = ProxyUtils.DefaultProxy;
                // Timeout is in milliseconds and also bounds connection lease and idle time for
                // this service point.
                request.Timeout = ApiRequest.Timeout;
                request.ServicePoint.Expect100Continue = ApiRequest.Expect100Continue;
                request.ServicePoint.UseNagleAlgorithm = ApiRequest.UseNagleAlgorithm;
                request.ServicePoint.ConnectionLimit = ApiRequest.ParallelConnectionLimit;
                request.ServicePoint.ConnectionLeaseTimeout = ApiRequest.Timeout;
                request.ServicePoint.MaxIdleTime = ApiRequest.Timeout;

                try
                {
                    // The user agent is set only when a non-empty user is given.
                    if (TextUtils.HasContent(user, false))
                        request.UserAgent = "unicorn 2, User: " + user;
                }
// ReSharper disable once EmptyGeneralCatchClause
                catch (Exception)
                {
                }

                // The body must be written and its stream closed before GetResponse sends the
                // request.
                dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                response = request.GetResponse();
                dataStream = response.GetResponseStream();

                reader = new StreamReader(dataStream);
                // The whole body is read as one string, using StreamReader's default encoding
                // detection.
                receiveDataEncoded = reader.ReadToEnd();

                // Each reference is closed and then set to null, so the same sequence in finally
                // only reaches the null-conditional calls and does nothing more.
                ExceptionUtils.DoCatched(() => reader?.Close(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => reader?.Dispose(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => reader = null, false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => dataStream?.Close(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => dataStream?.Dispose(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => dataStream = null, false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => request = null, false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => response?.Close(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => response = null, false, Log.LogLevel.Warning);
            }
            catch (Exception ex)
            {
                // Every failure, including timeouts and HTTP error statuses, ends here and leaves
                // the result as the empty string. Only the web status, host and message are
                // logged.
                WebException web = null;
                ExceptionUtils.DoCatched(() => web = ex as WebException, false, Log.LogLevel.Warning);
                if (web != null)
                    Log.ReleaseVerbose(web.Status.ToString());
                Log.ReleaseVerbose(host);
                Log.ReleaseVerbose(ex.Message);
            }
            finally
            {
                // Runs after failures too, releasing whatever was opened before the exception.
                ExceptionUtils.DoCatched(() => reader?.Close(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => reader?.Dispose(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => reader = null, false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => dataStream?.Close(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => dataStream?.Dispose(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => dataStream = null, false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => request = null, false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => response?.Close(), false, Log.LogLevel.Warning);
                ExceptionUtils.DoCatched(() => response = null, false, Log.LogLevel.Warning);
            }

            return receiveDataEncoded;
        }

        /// <summary>
        /// Calls gateway and send the given data
        /// </summary>
        /// <param name="sendDataDecodedDictionary">dictionary with value key pairs that will be joined using &amp; </param>
        public static Dictionary<string, string> send(Dictionary<string, string> sendDataDecodedDictionary, string user = "")
        {
            var sendDataDecoded = string.Empty;

            foreach (var dictEntry in sendDataDecodedDictionary)
            {
                // Values have control characters removed and are URL-encoded with Encoding.Default
                // before HtmlUtils.FixEncode. Keys are used as given. For {"a": "x y"}, the step
                // yields "&a=x+y" before FixEncode.
                sendDataDecoded +=  "&" + dictEntry.Key + "=" + HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(dictEntry.Value), Encoding.Default));
            }
            // The whole pair string is encrypted as one value, so the server sees only api_key1,
            // api_key2 and data.
            var postData = "&data=" + Crypter.Encrypt(sendDataDecoded);

            // One Random drives the api key, the host order and the retry delays.
            var gen = new Random();
            int apiRandom = gen.Next(100000000, 999999999);
            string apiKey1 = HashUtils.CalculateMd5Hash(apiRandom.ToString());
            string apiKey2 = HashUtils.CalculateMd5Hash(apiKey1 + Md5Add);
            postData = "api_key1=" + apiKey1 + "&api_key2=" + apiKey2 + postData;

            var sendHost1 = String.Empty;
            var sendHost2 = String.Empty;
            var sendHost3 = String.Empty;
            // Next(1, 6) yields 1 to 5, choosing one of the orders below for the three hosts.
            var rndHost = gen.Next(1, 6);
            if (rndHost == 1)
            {
                sendHost1 = HostLicSrv1;
                sendHost2 = HostLicSrv2;
                sendHost3 = HostLicSrv3;
            }
            if (rndHost == 2)
            {
                sendHost1 = HostLicSrv1;
                sendHost2 = HostLicSrv3;
                sendHost3 = HostLicSrv2;
            }
            if (rndHost == 3)
            {
                sendHost1 = HostLicSrv2;
                sendHost2 = HostLicSrv1;
                sendHost3 = HostLicSrv3;
            }
            if (rndHost == 4)
            {
                sendHost1 = HostLicSrv2;
                sendHost2 = HostLicSrv3;
                sendHost3 = HostLicSrv1;
            }
            if (rndHost == 5)
            {
                sendHost1 = HostLicSrv3;
                sendHost2 = HostLicSrv1;
                sendHost3 = HostLicSrv2;
            }
            if (rndHost == 6)
            {
                sendHost1 = HostLicSrv3;
                sendHost2 = HostLicSrv2;
                sendHost3 = HostLicSrv1;
            }
            // Up to six attempts: each host twice in the chosen order. Before each retry there is
            // a random pause of 1000 to 4999 ms, so the pauses alone can total almost 25 seconds.
            var receiveDataEncoded = SendPost(sendHost1, postData, user);
            // Tracks which host produced the reply, for the mismatch log below.
            var receiveDataHost = sendHost1;
            // Counts empty results before each retry.
            var timesnot = 0;
            if (string.IsNullOrEmpty(receiveDataEncoded))
            {
                timesnot++;
                Thread.Sleep(gen.Next(1000, 5000));
                receiveDataEncoded = SendPost(sendHost1, postData, user);
                if (string.IsNullOrEmpty(receiveDataEncoded))
                {
                    timesnot++;
                    Thread.Sleep(gen.Next(1000, 5000));
                    receiveDataEncoded = SendPost(sendHost2, postData, user);
                    receiveDataHost = sendHost2;
                    if (string.IsNullOrEmpty(receiveDataEncoded))
                    {
                        timesnot++;
                        Thread.Sleep(gen.Next(1000, 5000));
                        receiveDataEncoded = SendPost(sendHost2, postData, user);
                        if (string.IsNullOrEmpty(receiveDataEncoded))
                        {
                            timesnot++;
                            Thread.Sleep(gen.Next(1000, 5000));
                            receiveDataEncoded = SendPost(sendHost3, postData, user);
                            receiveDataHost = sendHost3;
                            if (string.IsNullOrEmpty(receiveDataEncoded))
                            {
                                timesnot++;
                                Thread.Sleep(gen.Next(1000, 5000));
                                receiveDataEncoded = SendPost(sendHost3, postData, user);
                            }
                        }
                    }
                }
            }

            var receiveDataDecodedDictionary = new Dictionary<string, string>();
            var api1 = string.Empty;
            var api2 = string.Empty;
            var data = string.Empty;
            // timesnot reaches 5 only when the first five attempts all came back empty.
            if (timesnot == 5)
            {
                Log.Warning("All licenceservers seems to be offline.");
                receiveDataDecodedDictionary.Add("success", "N");
                return receiveDataDecodedDictionary;
            }
            // A reply without '&' cannot hold the key pairs and is treated as corrupt.
            if (TextUtils.HasContent(receiveDataEncoded, false) && receiveDataEncoded.Contains("&"))
            {
                foreach (var item in receiveDataEncoded.Split('&'))
                {
                    try
                    {
                        var element = item.Split('=');
                        // Outer pairs are added as they are, so api_key1, api_key2 and data also
                        // appear in the returned dictionary. Malformed or repeated parts are
                        // logged and skipped.
                        receiveDataDecodedDictionary.Add(element[0], element[1]);
                        if (element[0] == "api_key1")
                        {
                            api1 = element[1];
                        }
                        if (element[0] == "api_key2")
                        {
                            api2 = element[1];
                        }
                        if (element[0] == "data")
                        {
                            data = element[1];
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
                // Same handshake rule as in CheckCommunication: api_key1 must be MD5(apiKey2) and
                // api_key2 must be MD5(MD5(apiKey2) + Md5Add).
                if (!api1.Equals(HashUtils.CalculateMd5Hash(apiKey2)) || !api2.Equals(HashUtils.CalculateMd5Hash(HashUtils.CalculateMd5Hash(apiKey2) + Md5Add)))
                {
                    try
                    {
                        // Logs the sent and received keys, the replying host and the raw reply.
                        // Any failure while logging is ignored, so the result is still set.
                        Log.Warning("API keys from the licenceserver are wrong. (#1Sent: {0} || #2Sent: {1} || #1Received: {2} || #2Received: {3} || Lizenzserver: {4} || ReceiveDataEncoded: {5})", apiKey1, apiKey2, api1, api2, receiveDataHost, receiveDataEncoded);
                    }
                    catch
                    {
                    }
                    // On a key mismatch the encrypted data is not decrypted.
                    receiveDataDecodedDictionary.Add("success", "N");
                }
                else
                {
                    // "success" is added before decrypting, and exceptions from Crypter.Decrypt
                    // are not caught here, so they leave send.
                    receiveDataDecodedDictionary.Add("success", "Y");
                    var receiveDataDecoded = Crypter.Decrypt(data);
                    // Empty entries are dropped here, so leading or doubled '&' in the decrypted
                    // text do not produce warnings.
                    foreach (var item in receiveDataDecoded.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        try
                        {
                            var element = item.Split('=');
                            // The indexer overwrites, so a decrypted pair with the same name
                            // replaces an outer one, including "success" or "data".
                            receiveDataDecodedDictionary[element[0]] = element[1];
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                }
            }
            else
            {
                // The raw reply is logged separately so a failure while logging it does not stop
                // the result.
                Log.Warning("receiveDataDecoded was corrupt");
                ExceptionUtils.DoCatched(() => Log.Warning(receiveDataEncoded), false, Log.LogLevel.Warning);
                receiveDataDecodedDictionary.Add("success", "N");
            }

            // Each path above adds "success", so callers can check it first, though a decrypted
            // "success" pair can replace the value.
            return receiveDataDecodedDictionary;
        }
    }
}
