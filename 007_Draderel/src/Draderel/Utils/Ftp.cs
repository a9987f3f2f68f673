/*
 * Wraps FtpWebRequest and WebClient calls that list, create directories, upload, download, delete
 * and rename files on an FTP server. Each call takes the server, credentials, port and passive
 * flag afresh, and every FtpWebRequest is built by CreateRequest, which resolves a relative path
 * against the server URI and sets the timeouts and connection reuse. Most operations turn a
 * protocol-error WebException into a plain Exception whose message holds the status code and
 * description, and rethrow other WebExceptions. CreateDir, CreateDirRecursively and the stream
 * Upload report failure as false instead. CreateDirRecursively builds on List and CreateDir: it
 * probes each path prefix with a listing and creates that prefix when the probe fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using ICSharpCode.SharpZipLib.Core;

namespace Draderel.Utils
{
    public static class Ftp
    {
        /// <summary>
        /// Lists the server's root by passing an empty directory to the overload below.
        /// </summary>
        public static List<string> List(string server, string user, string password, long port, bool passiv)
        {
            return List(server, user, password, port, passiv, string.Empty);
        }

        /// <summary>
        /// Returns the names the server sends for an NLST listing (ListDirectory) of directory, one
        /// per response line, with the directory's own path segments removed from each name. A null
        /// directory throws at the Replace call before any request is made.
        /// </summary>
        public static List<string> List(string server, string user, string password, long port, bool passiv, string directory)
        {
            var folders = new List<string>();

            // Backslashes become forward slashes, so a Windows-style path still forms a valid FTP
            // URI and matches the segments stripped below.
            directory = directory.Replace("\\", "/");

            var request = CreateRequest(server, user, password, port, passiv, directory, WebRequestMethods.Ftp.ListDirectory);
            FtpWebResponse response = null;
            Stream responseStream = null;
            StreamReader reader = null;
            try
            {
                using (response = request.GetResponse() as FtpWebResponse)
                {
                    using (responseStream = response.GetResponseStream())
                    {
                        using (reader = new StreamReader(responseStream))
                        {
                            string[] splitted = null;
                            // Segments are split only when the directory has content, so names
                            // from a root listing are added unchanged.
                            if (TextUtils.HasContent(directory, false))
                                splitted = directory.Split('/');

                            while (!reader.EndOfStream)
                            {
                                var folderName = reader.ReadLine();
                                // Servers may answer with names prefixed by the listed path, so
                                // each "segment/" is removed wherever it occurs in the name.
                                // Example: directory "a/b" gives segments "a" and "b", so the line
                                // "a/b/file.txt" becomes "b/file.txt" and then "file.txt". A
                                // trailing slash, as in "a/b/", adds an empty segment, and that
                                // segment removes every remaining "/" from the name.
                                if (splitted != null && splitted.Length > 0)
                                    folderName = splitted.Aggregate(folderName, (current, folder) => current.Replace(folder + "/", string.Empty));
                                folders.Add(folderName);
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // Only protocol errors that carry a response are rewritten. Timeouts,
                // name-resolution errors and other failures fall through to the rethrow.
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    // Assigning the error response to response lets the finally block close it as
                    // well.
                    response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        // The message has two lines: the FtpStatusCode name, such as
                        // ActionNotTakenFileUnavailable, and then the server's status description.
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                    
                    // An HttpWebResponse is handled the same way, so callers get one message
                    // format whichever response type the WebException holds.
                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
            finally
            {
                // Each close sits in its own try, so a failure closing one object neither stops
                // the others from closing nor replaces the exception already propagating.
                try { if (reader != null) reader.Close(); }
                catch { /*ignored*/ }
                try { if (responseStream != null) responseStream.Close(); }
                catch { /*ignored*/ }
                try { if (response != null) response.Close(); }
                catch { /*ignored*/ }
            }
            return folders;
        }

        /// <summary>
        /// Creates every level of directoryPath in turn. It returns true once all levels are
        /// processed, or prints the message and returns false when an exception escapes the loop,
        /// such as one from a null path.
        /// </summary>
        public static bool CreateDirRecursively(string server, string user, string password, long port, bool passiv, string directoryPath)
        {
            try
            {
                directoryPath = directoryPath.Replace("\\", "/");
                var dirs = directoryPath.Split('/');
                // For "a/b/c" the prefixes are "a/", "a/b/" and "a/b/c/". Path.Combine may join
                // the parts with backslashes, which the Replace turns back into slashes, and the
                // trailing "/" marks the URI as a directory.
                for (var i = 0; i < dirs.Length; i++)
                {
                    var dir = string.Empty;
                    for (var j = 0; j <= i; j++)
                        dir = Path.Combine(dir, dirs[j]);
                    dir = dir.Replace("\\", "/") + "/";
                    try
                    {
                        // A successful listing means the level exists. Any exception, not only
                        // "not found", is taken to mean the level is missing and leads to a create
                        // attempt.
                        List(server, user, password, port, passiv, dir);
                    }
                    catch
                    {
                        // CreateDir reports failure as false instead of throwing, so the loop goes
                        // on to the next, deeper level either way.
                        CreateDir(server, user, password, port, passiv, dir);
                    }
                }  
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends one MakeDirectory request for directoryPath. It returns true when the server
        /// answers without error, and prints the message of any exception and returns false
        /// otherwise; that includes the formatted protocol-error text built below.
        /// </summary>
        private static bool CreateDir(string server, string user, string password, long port, bool passiv, string directoryPath)
        {
            try
            {
                directoryPath = directoryPath.Replace("\\", "/");
                var request = CreateRequest(server, user, password, port, passiv, directoryPath, WebRequestMethods.Ftp.MakeDirectory);
                FtpWebResponse response = null;
                try
                {
                    // The response is only logged; reaching this line without an exception counts
                    // as success.
                    using (response = request.GetResponse() as FtpWebResponse)
                        Console.WriteLine(string.Format("Ftp.CreateDir: StatusCode {0} for directory {1}", response?.StatusCode, directoryPath));
                }
                catch (WebException ex)
                {
                    // Protocol errors are rewritten into a plain Exception here, and the outer
                    // catch then turns it into false with that text printed.
                    if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                    {
                        response = ex.Response as FtpWebResponse;
                        if (response != null)
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                            sb.AppendLine("Description: " + response.StatusDescription);
                            throw new Exception(sb.ToString());
                        }

                        var webResponse = ex.Response as HttpWebResponse;
                        if (webResponse != null)
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                            sb.AppendLine("Description: " + webResponse.StatusDescription);
                            throw new Exception(sb.ToString());
                        }
                    }
                    throw ex;
                }
                finally
                {
                    // Closes the error response assigned in the catch as well as a successful one.
                    try { if (response != null) response.Close(); }
                    catch { /*ignored*/ }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Uploads a local file under its bare file name into the server's root. Failures of the
        /// stream overload come back as false and are thrown here as an Exception, so upload
        /// failures, file-open errors and the rethrown exceptions from this method reach the caller.
        /// </summary>
        public static void Upload(string server, string user, string password, long port, bool passiv, string filePath)
        {
            FileStream fileStream = null;
            try
            {
                // The file is opened read-only, and the using block closes it once the stream
                // overload returns, whatever the result.
                using (fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    if (!Upload(server, user, password, port, passiv, Path.GetFileName(filePath), fileStream))
                        throw new Exception("Upload failed for file " + Path.GetFileName(filePath));
                }
            }
            catch (WebException ex)
            {
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    var response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }

                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
            finally
            {
                try { if (fileStream != null) fileStream.Close(); }
                catch { /*ignored*/ }
            }
        }

        /// <summary>
        /// Copies fileStream from its current position to the end into fileName, optionally under
        /// directory, and returns true on success. The outer handler catches every exception,
        /// including the formatted protocol-error ones thrown inside, and returns false without
        /// printing anything. fileStream is not closed here; the caller keeps ownership of it.
        /// </summary>
        public static bool Upload(string server, string user, string password, long port, bool passiv, string fileName, Stream fileStream, string directory = null)
        {
            try
            {
                // Without a directory, fileName is used unchanged, backslashes included.
                if (TextUtils.HasContent(directory, false))
                {
                    // Example: directory "in" and fileName "data.csv" give "in/data.csv", which
                    // CreateRequest resolves against the server URI.
                    fileName = Path.Combine(directory, fileName);
                    fileName = fileName.Replace("\\", "/");
                }                
                var request = CreateRequest(server, user, password, port, passiv, fileName, WebRequestMethods.Ftp.UploadFile);

                FtpWebResponse response = null;
                Stream webStream = null;
                try
                {
                    using (webStream = request.GetRequestStream())
                    {
                        // StreamUtils.Copy reuses this 4 KB buffer for each read and write, so the
                        // file is moved in chunks rather than loaded whole.
                        var buffer = new byte[4 * 1024];
                        StreamUtils.Copy(fileStream, webStream, buffer);
                        // The request stream is closed before GetResponse so the server sees the
                        // end of the upload and sends its final status.
                        webStream.Close();
                        using (response = request.GetResponse() as FtpWebResponse)
                        {
                            if (response != null)
                                response.Close();
                            Console.WriteLine(string.Format("Ftp.Upload: StatusCode {0} for file {1}", response?.StatusCode, fileName));
                            // Returning inside the using blocks still runs the finally block
                            // below.
                            return true;
                        }
                    }
                }
                catch (WebException ex)
                {
                    if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                    {
                        response = ex.Response as FtpWebResponse;
                        if (response != null)
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                            sb.AppendLine("Description: " + response.StatusDescription);
                            throw new Exception(sb.ToString());
                        }

                        var webResponse = ex.Response as HttpWebResponse;
                        if (webResponse != null)
                        {
                            var sb = new StringBuilder();
                            sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                            sb.AppendLine("Description: " + webResponse.StatusDescription);
                            throw new Exception(sb.ToString());
                        }
                    }
                    throw ex;
                }
                finally
                {
                    try { if (webStream != null) webStream.Close(); }
                    catch { /*ignored*/ }
                    try { if (response != null) response.Close(); }
                    catch { /*ignored*/ }
                }
            }
            catch
            {
                return false;
            }
        }

        public static string DownloadToLocalPath(string server, string user, string password, long port, bool passiv, string fileName, string localPath)
        {
            return string.Empty;
        }

        public static Stream Download(string server, string user, string password, long port, bool passiv, string fileName)
        {
            return null;
        }

        public static void DownloadSingleFile(string server, string user, string password, long port, bool passiv, string fileName, string directory, Action<Stream> onResponseStream)
        {
            // Path.Combine throws ArgumentNullException for a null directory or fileName, before
            // any request is sent. Example: directory "out" and fileName "a.txt" give "out/a.txt".
            fileName = Path.Combine(directory, fileName).Replace("\\", "/");

            var request = CreateRequest(server, user, password, port, passiv, fileName, WebRequestMethods.Ftp.DownloadFile);
            FtpWebResponse response = null;
            Stream reader = null;
            try
            {
                // The response stream goes to onResponseStream while the response is open, and it
                // is disposed straight after, so the callback must finish reading before it
                // returns. Exceptions from the callback reach the caller, and any WebException
                // among them goes through the rewriting below.
                using (response = request.GetResponse() as FtpWebResponse)
                using (reader = response.GetResponseStream())
                    onResponseStream.Invoke(reader);
            }
            catch (WebException ex)
            {
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }

                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
            finally
            {
                try { if (reader != null) reader.Close(); }
                catch { /*ignored*/ }
                try { if (response != null) response.Close(); }
                catch { /*ignored*/ }
            }
        }

        /// <summary>
        /// Downloads each named file with a single WebClient and hands its bytes to
        /// onResponseStream as a MemoryStream. There is no passive-mode parameter, so the
        /// WebClient's own FTP settings apply. A failure for one file, whether in the download or
        /// in the callback, is printed and the loop moves on to the next file.
        /// </summary>
        public static void DownloadMultipleFiles(string server, string user, string password, long port, IEnumerable<string> fileNames, string directory, Action<Stream> onResponseStream)
        {
            // Convert.ToInt32 throws OverflowException for a port beyond the Int32 range, and
            // UriBuilder rejects ports outside -1 to 65535. Both happen before the try, so these
            // exceptions reach the caller unchanged.
            var urlFtp = new UriBuilder(server) { Scheme = "ftp", Port = Convert.ToInt32(port) };
            try
            {
                using (var wc = new WebClient())
                {
                    wc.Credentials = new NetworkCredential(user, password);
                    wc.Proxy = ProxyUtils.DefaultProxy;
                    foreach (var fileName in fileNames)
                    {
                        try
                        {
                            var finalName = Path.Combine(directory, fileName).Replace("\\", "/");
                            // The combined name is empty only when directory and fileName are both
                            // empty, and then the server root itself is requested.
                            var uri = string.IsNullOrEmpty(finalName)
                                ? urlFtp.Uri
                                : new Uri(urlFtp.Uri, finalName);
                            // DownloadData reads the whole file into a byte array, so memory use
                            // grows with the size of each file.
                            var bytes = wc.DownloadData(uri);
                            using (var stream = new MemoryStream(bytes))
                                onResponseStream.Invoke(stream);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }

                    }
                }
            }
            catch (WebException ex)
            {
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    var response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }

                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
        }

        /// <summary>
        /// Deletes fileName, which goes to CreateRequest unchanged, so backslashes are not
        /// converted here as they are in List and Upload. Success is printed and failures throw.
        /// </summary>
        public static void Delete(string server, string user, string password, long port, bool passiv, string fileName)
        {
            var request = CreateRequest(server, user, password, port, passiv, fileName, WebRequestMethods.Ftp.DeleteFile);
            FtpWebResponse response = null;
            try
            {
                using (response = request.GetResponse() as FtpWebResponse)
                    Console.WriteLine(string.Format("Ftp.Delete: StatusCode {0} for file {1}", response?.StatusCode, fileName));
            }
            catch (WebException ex)
            {
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }

                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
            finally
            {
                try { if (response != null) response.Close(); }
                catch { /*ignored*/ }
            }
        }

        /// <summary>
        /// Renames oldFileName to newFileName in one request, with newFileName sent through
        /// FtpWebRequest.RenameTo. Both paths go through as given, without backslash conversion.
        /// </summary>
        public static void Rename(string server, string user, string password, long port, bool passiv, string oldFileName, string newFileName)
        {
            var request = CreateRequest(server, user, password, port, passiv, oldFileName, WebRequestMethods.Ftp.Rename, newFileName);
            FtpWebResponse response = null;
            try
            {
                using (response = request.GetResponse() as FtpWebResponse)
                    Console.WriteLine(string.Format("Ftp.Rename: StatusCode {0} for file old {1} to file new {2}", response?.StatusCode, oldFileName, newFileName));
            }
            catch (WebException ex)
            {
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }

                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
            finally
            {
                try { if (response != null) response.Close(); }
                catch { /*ignored*/ }
            }
        }

        /// <summary>
        /// Builds an FtpWebRequest for fileName relative to server; the caller sends it and owns
        /// the response. Example: server "host", port 2121 and fileName "in/a.txt" give a URI with
        /// scheme ftp, host "host", port 2121 and path "/in/a.txt".
        /// </summary>
        public static FtpWebRequest CreateRequest(string server, string user, string password, long port, bool passiv, string fileName, string method, string newName = "")
        {
            var urlFtp = new UriBuilder(server) { Scheme = "ftp", Port = Convert.ToInt32(port) };
            // Relative resolution follows URI rules. A path in server without a trailing slash
            // loses its last segment, and a fileName starting with "/" replaces the server's path
            // entirely.
            var uri = !string.IsNullOrEmpty(fileName)
                ? new Uri(urlFtp.Uri, fileName)
                : urlFtp.Uri;

            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Proxy = ProxyUtils.DefaultProxy;
            request.Method = method;
            // RenameTo is set only for Rename, so newName is ignored for every other method.
            if (method == WebRequestMethods.Ftp.Rename)
                request.RenameTo = newName;
            request.UsePassive = passiv;
            request.Credentials = new NetworkCredential(user, password);
            // The overall request timeout and the timeout for each read or write on the data
            // stream are both 120000 ms, which is two minutes.
            request.Timeout = 120000;
            request.ReadWriteTimeout = 120000;
            // KeepAlive false closes the control connection after each request, so no connection
            // state is shared between calls.
            request.KeepAlive = false;
            return request;
        }

        /// <summary>
        /// Tests the server and credentials by requesting a detailed listing of the root. It
        /// returns normally on success and throws on failure, without reading the listing.
        /// </summary>
        public static void CheckConnection(string server, string user, string password, long port, bool passiv)
        {
            var request = CreateRequest(server, user, password, port, passiv, string.Empty, WebRequestMethods.Ftp.ListDirectoryDetails);
            FtpWebResponse response = null;
            Stream responseStream = null;
            try
            {
                // Opening the response stream is enough; the listing data is discarded unread when
                // the stream closes.
                using (response = request.GetResponse() as FtpWebResponse)
                using (responseStream = response.GetResponseStream())
                    Console.WriteLine("connection established");
            }
            catch (WebException ex)
            {
                if ((ex.Status == WebExceptionStatus.ProtocolError) && (ex.Response != null))
                {
                    response = ex.Response as FtpWebResponse;
                    if (response != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", response.StatusCode));
                        sb.AppendLine("Description: " + response.StatusDescription);
                        throw new Exception(sb.ToString());
                    }

                    var webResponse = ex.Response as HttpWebResponse;
                    if (webResponse != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(string.Format("Statuscode: {0}", webResponse.StatusCode));
                        sb.AppendLine("Description: " + webResponse.StatusDescription);
                        throw new Exception(sb.ToString());
                    }
                }
                throw ex;
            }
            finally
            {
                try { if (responseStream != null) responseStream.Close(); }
                catch { /*ignored*/ }
                try { if (response != null) response.Close(); }
                catch { /*ignored*/ }
            }
        }
    }
}
