/*
 * Transfers files over HTTP, FTP/FTPS and SFTP, and can also start a local program, for a Windows
 * Forms application. A WebDownload object is created with a type string, and DownloadFile uses it
 * to pick the HTTP path, the FTP path or the process path. The FTP and SFTP helpers are public and
 * are also called directly; FtpGetFiles and SFtpGetFiles chain a directory listing with a download
 * of each file and an optional delete. Every transfer first calls CorrectUriParser, and the FTP
 * helpers then call InitServicePointManager; both change process-wide state that later requests
 * share. Download loops raise DownloadProgress after each chunk, so a subscriber can show progress
 * or cancel, and errors are logged through Utility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Renci.SshNet;
using System.Diagnostics;
using Renci.SshNet.Common;
using Renci.SshNet.Sftp;
using System.Reflection;

namespace BraroTro
{
    /// <summary>
    /// Holds only the dispatch type and the progress subscribers. All transfer settings are passed
    /// per call, so one instance can serve many transfers, while TLS and URI parser settings are
    /// process-wide.
    /// </summary>
    public class WebDownload
    {
        /// <summary>
        /// Signature for progress callbacks. The handler receives a new DownloadProgressEventArgs
        /// for each chunk and can set its Cancel flag to stop the transfer.
        /// </summary>
        public delegate void DownloadProgressHandler(object sender, DownloadProgressEventArgs e);
        /// <summary>
        /// Raised only from the HTTP and FTP download loops; the SFTP methods and the uploads never
        /// raise it.
        /// </summary>
        public event DownloadProgressHandler DownloadProgress;
        /// <summary>
        /// Compared by exact, case-sensitive match in DownloadFile against "http", "ftp" or
        /// "process". Any other value, including "HTTP", makes DownloadFile return without doing
        /// anything.
        /// </summary>
        private string _downloadType;
        /// <summary>
        /// Chunk size in bytes for the download loops. A 10,000-byte file takes at least five reads
        /// (4 × 2048 + 1808), and each read is followed by a progress event.
        /// </summary>
        static readonly int DEF_PACKET_LENGTH = 2048;
        
        /// <summary>
        /// Stores the type as given without checking it, so a wrong value only shows as
        /// DownloadFile returning silently.
        /// </summary>
        public WebDownload(string DownloadType)
        {
            _downloadType = DownloadType;
        }

        /// <summary>
        /// Hands the call to one transport chosen by _downloadType. The HTTP path always starts at
        /// byte 0, so the target is recreated, and its exceptions pass through. The FTP path uses
        /// FtpDownloadFile's defaults (passive, binary, no timeout, no SSL) and turns a false
        /// result into a WebException, so both paths fail by throwing. For "process", URL is a
        /// local program path, and User, Password and securityProtocolType are ignored.
        /// </summary>
        public void DownloadFile(string URL, string Filename, string User, string Password, SecurityProtocolTypeX securityProtocolType = SecurityProtocolTypeX.None)
        {
            if (_downloadType == "http")
            {
                HttpDownloadFile(URL, Filename, 0, User, Password, securityProtocolType: securityProtocolType);
                return;
            }

            if (_downloadType == "ftp")
            {
                if (!FtpDownloadFile(URL, Filename, User, Password))
                    throw new WebException($"Error Downloading File: URL={URL}, Target={Filename}");
                return;
            }

            if (_downloadType == "process")
                RunProcess(URL);
        }

        /// <summary>
        /// Starts the program named by URL and waits for it to end. URL is split into its
        /// directory, used as the working directory, and its file name, used as the program;
        /// "C:\tools\import.exe" runs "import.exe" in "C:\tools". Failures are logged and rethrown.
        /// </summary>
        private void RunProcess(string URL)
        {
            try
            {
                Utility.LogMessage($"-> Start Process: {URL}", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileStartDownload);

                CorrectUriParser();

                string filename = Path.GetFileName(URL);
                string workingdir = Path.GetDirectoryName(URL);

                Process process1 = new Process()
                {
                    StartInfo =
                    {
                        WorkingDirectory = workingdir,
                        FileName = filename,
                        CreateNoWindow = false
                    }
                };

                process1.Start();

                // Blocks the calling thread, even a UI thread, until the started program ends; no
                // timeout applies.
                process1.WaitForExit();
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Error RunProcess File: Programm={URL}", Utility.EventIdEnum.Error_FileDownload);
                // The bare throw keeps the original exception and stack trace for DownloadFile's
                // caller.
                throw;
            }
        }
        /// <summary>
        /// Streams an HTTP(S) response into Filename. startPoint is sent as the start of a byte
        /// range and decides whether the file is recreated (0) or appended to (greater than 0), so
        /// a resumed download adds only the missing tail. Timeout is in seconds, and 0 or less
        /// keeps the request defaults. The file and response are closed in finally, and any
        /// exception is logged with the password masked and then rethrown.
        /// </summary>
        private void HttpDownloadFile(string URL, string Filename, int startPoint, string User, string Password, int Timeout = 0, SecurityProtocolTypeX securityProtocolType = SecurityProtocolTypeX.None)
        {
            FileStream fileStream = null;
            HttpWebResponse response = null;
            Stream stream = null;

            try
            {
                Utility.LogMessage($"-> Start Download: {URL}", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileStartDownload);
                CorrectUriParser();

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
                // Certificate check for this request only. The server certificate is accepted
                // exactly when the platform's validation reported no policy errors, so a name
                // mismatch or an untrusted chain makes GetResponse fail.
                request.ServerCertificateValidationCallback = delegate
                (
                    Object obj,
                    X509Certificate certificate,
                    X509Chain chain,
                    SslPolicyErrors errors
                )
                { return (errors == SslPolicyErrors.None); };
                // Asks the server to start at byte startPoint; with 0 the range covers the whole
                // body from the start.
                request.AddRange(startPoint);
                // Only an exact empty string selects the logged-on user's default credentials. A
                // null Password is not equal to string.Empty and goes to NetworkCredential
                // instead.
                if (Password == string.Empty)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                    request.Credentials = new NetworkCredential(User, Password);

                if (Timeout > 0)
                {
                    // Converts seconds to milliseconds: Timeout 30 gives 30000 for the wait for a
                    // response and for each stream read or write.
                    request.ReadWriteTimeout = Timeout * 1000;
                    request.Timeout = Timeout * 1000;
                }

                // Process-wide setting shared with every later HttpWebRequest and FtpWebRequest;
                // it enables TLS 1.0, 1.1 and 1.2 together. The values are cast from
                // SecurityProtocolTypeX, so that enum's numbers must equal the matching
                // System.Net.SecurityProtocolType numbers.
                ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | (System.Net.SecurityProtocolType)SecurityProtocolTypeX.Tls11 | (System.Net.SecurityProtocolType)SecurityProtocolTypeX.Tls12;

                // A specific protocol replaces the whole combined set rather than adding to it. It
                // stays in effect for later requests in the process until another method resets
                // it.
                if (securityProtocolType != SecurityProtocolTypeX.None)
                    ServicePointManager.SecurityProtocol = (System.Net.SecurityProtocolType)securityProtocolType;

                // Sends the request. A non-success status raises WebException, which the catch
                // logs and rethrows.
                response = (HttpWebResponse)request.GetResponse();
                stream = response.GetResponseStream();
                // A fresh download deletes any existing file first. A resumed one opens the file
                // in Append mode, so new bytes follow the existing ones.
                if (startPoint == 0)
                {
                    if (File.Exists(Filename))
                        File.Delete(Filename);

                    // FileShare.ReadWrite lets other code open the partly written file while the
                    // loop is still writing.
                    fileStream = new FileStream(Filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                }
                else
                    fileStream = new FileStream(Filename, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);

                int num;
                // May be -1 when the server sends no Content-Length; subscribers receive it
                // unchanged with each progress event.
                long contentLength = response.ContentLength;

                byte[] buffer = new byte[DEF_PACKET_LENGTH];
                int totalLength = 0;

                while ((num = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fileStream.Write(buffer, 0, num);

                    // Pumps pending Windows Forms messages between chunks, so a UI that started
                    // the download on its own thread stays responsive and can handle a cancel
                    // click.
                    System.Windows.Forms.Application.DoEvents();

                    totalLength = totalLength + num;

                    if (DownloadProgress != null)
                    {
                        // Carries a cumulative count: after three full 2048-byte chunks the event
                        // reports 6144 bytes against contentLength.
                        DownloadProgressEventArgs args = new DownloadProgressEventArgs(contentLength, totalLength);
                        DownloadProgress.Invoke(this, args);
                        if (args.Cancel)
                        {
                            // Aborting the request ends the transfer, and break leaves the loop.
                            // The success message below is still logged with the bytes received so
                            // far, and no exception is thrown.
                            request.Abort();
                            break;
                        }
                    }
                }

                // Logs totalLength, the bytes written in this call; for a resumed download this
                // excludes bytes already in the file.
                Utility.LogMessage($"-> Download successfully. Total {totalLength} Bytes", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileDownloaded);
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Error Downloading File: URL={URL}, User={User}, Password=***, Target={Filename}", Utility.EventIdEnum.Error_FileDownload);
                throw;
            }
            finally
            {
                if (fileStream != null)
                {
                    // Flushes before Close so buffered bytes reach disk, even when the loop ended
                    // with an exception.
                    fileStream.Flush();
                    fileStream.Close();
                }

                if (response != null)
                {
                    // Closing the response also releases its connection; the response stream
                    // obtained above is not closed separately.
                    response.Close();
                }
            }
        }

        public bool FtpUpload(string URL, string Filename, string User, string Password, bool UsePassive = true, bool UseBinary = true, int TimeoutSeconds = 0, bool EnableSSL = false)
        {
            FileStream fileStream = null;
            Stream requestStream = null;

            try
            {
                Utility.LogMessage($"-> Start upload {Filename} to {URL}", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileStartUpload);

                CorrectUriParser();

                // Sets the TLS protocols and a process-wide certificate check, which matter when
                // EnableSSL turns on FTPS.
                InitServicePointManager();

                // Compares through the EndsWithIgnoreCase helper; a local file without an
                // extension yields an empty extension here.
                if (!URL.EndsWithIgnoreCase(Path.GetExtension(Filename)))
                {
                    if (!URL.EndsWith("/"))
                        URL = URL + "/";

                    URL = URL + Path.GetFileName(Filename);
                }

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(URL);
                request.Method = WebRequestMethods.Ftp.UploadFile;

                if (Password == string.Empty)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                    request.Credentials = new NetworkCredential(User, Password);

                request.UsePassive = UsePassive;
                request.UseBinary = UseBinary;
                // With KeepAlive false the control connection closes after this request, so no FTP
                // session is reused between calls.
                request.KeepAlive = false;
                request.EnableSsl = EnableSSL;

                if (TimeoutSeconds > 0)
                {
                    request.ReadWriteTimeout = TimeoutSeconds * 1000;
                    request.Timeout = TimeoutSeconds * 1000;
                }

                byte[] fileContents;
                // Fills a buffer sized to the file's length with a single Read. The using block
                // disposes the stream, but fileStream stays non-null, so finally closes it again.
                using (fileStream = File.OpenRead(Filename))
                {
                    fileContents = new byte[fileStream.Length];
                    fileStream.Read(fileContents, 0, fileContents.Length);
                    fileStream.Close();
                    fileStream.Dispose();
                }

                // Opening the request stream connects and starts the upload, and closing it ends
                // the transfer. requestStream is then set to null so finally does not close it
                // twice.
                requestStream = request.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();
                requestStream.Dispose();
                requestStream = null;

                Utility.LogMessage($"-> Upload successfully", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileUploadSuccesfull);
                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"-> Error uploading file {Filename} to {URL}", Utility.EventIdEnum.Error_FileUpload);
                // Exceptions stop here, so the caller only sees false.
                return false;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream.Dispose();
                }

                if (requestStream != null)
                {
                    requestStream.Close();
                    requestStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Shared setup for FtpWebRequest calls. It resets the enabled protocols to TLS 1.0–1.2 on
        /// each call, replacing any single protocol chosen earlier by HttpDownloadFile. It installs
        /// a global certificate check only when none exists, so repeated calls never stack
        /// handlers, and a callback set elsewhere is kept as it is.
        /// </summary>
        private static void InitServicePointManager()
        {
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | (System.Net.SecurityProtocolType)SecurityProtocolTypeX.Tls11 | (System.Net.SecurityProtocolType)SecurityProtocolTypeX.Tls12;

            if (ServicePointManager.ServerCertificateValidationCallback == null)
                ServicePointManager.ServerCertificateValidationCallback += delegate (Object ftpsender, X509Certificate cert, X509Chain chain, SslPolicyErrors erros) { return (erros == SslPolicyErrors.None); };
        }

        public bool FtpDownloadFile(string URL, string Filename, string User, string Password, bool UsePassive = true, bool UseBinary = true, int TimeoutSeconds = 0, bool enableSsl = false)
        {
            FileStream fileStream = null;
            FtpWebResponse response = null;
            Stream stream = null;

            try
            {
                Utility.LogMessage($"-> Start Download: {URL}", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileStartDownload);

                CorrectUriParser();

                InitServicePointManager();

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(URL);
                request.KeepAlive = false;

                if (Password == string.Empty)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                    request.Credentials = new NetworkCredential(User, Password);

                request.UsePassive = UsePassive;
                request.UseBinary = UseBinary;
                request.EnableSsl = enableSsl;

                if (TimeoutSeconds > 0)
                {
                    request.ReadWriteTimeout = TimeoutSeconds * 1000;
                    request.Timeout = TimeoutSeconds * 1000;
                }

                // No Method is set, so FtpWebRequest's default, a file download, is used. The data
                // connection opens before the local file is touched.
                response = (FtpWebResponse)request.GetResponse();
                stream = response.GetResponseStream();

                // A folder name that contains a dot has an extension by this test, so it is used
                // as the file name itself.
                if (Path.GetExtension(Filename) == string.Empty)
                    Filename = Path.Combine(Filename, Path.GetFileName(URL));


                if (File.Exists(Filename))
                    File.Delete(Filename);

                fileStream = new FileStream(Filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                int num;
                long contentLength = response.ContentLength;

                byte[] buffer = new byte[DEF_PACKET_LENGTH];
                int totalLength = 0;

                while ((num = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fileStream.Write(buffer, 0, num);

                    System.Windows.Forms.Application.DoEvents();

                    totalLength = totalLength + num;

                    if (DownloadProgress != null)
                    {
                        DownloadProgressEventArgs args = new DownloadProgressEventArgs(contentLength, totalLength);
                        DownloadProgress.Invoke(this, args);
                        if (args.Cancel)
                        {
                            // Unlike the HTTP path, cancelling here returns false. The partly
                            // written file stays on disk and is closed in finally.
                            request.Abort();
                            return false;
                        }
                    }
                }

                // When the response gave no positive length, the logged size comes from the local
                // file instead.
                if (contentLength <= 0)
                {
                    FileInfo fileInfo = new FileInfo(Filename);
                    contentLength = fileInfo.Length;
                }

                Utility.LogMessage($"-> Download successfully. Total {contentLength} Bytes", Utility.LogTypeEnum.Message, Utility.EventIdEnum.Info_FileDownloaded);

                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Error Downloading File: URL={URL}, User={User}, Password=***, Target={Filename}", Utility.EventIdEnum.Error_FileDownload);
                return false;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Flush();
                    fileStream.Close();
                }

                if (response != null)
                    response.Close();
            }
        }

        /// <summary>
        /// Deletes one remote file and returns true when the server accepted the delete. It also
        /// returns true when the error message contains "(550)", the FTP reply for an unavailable
        /// file, so a missing file counts as already deleted. Other errors are logged and give
        /// false; Timeout is in seconds.
        /// </summary>
        public bool FtpDeleteFile(string URL, string User, string Password, bool UsePassive = true, bool UseBinary = true, int Timeout = 0, bool EnableSsl = false)
        {
            FtpWebResponse response = null;

            try
            {
                CorrectUriParser();

                InitServicePointManager();
                
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(URL);
                request.KeepAlive = false;
                if (Password == string.Empty)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                    request.Credentials = new NetworkCredential(User, Password);

                request.UsePassive = UsePassive;
                request.UseBinary = UseBinary;
                request.EnableSsl = EnableSsl;
                if (Timeout > 0)
                {
                    request.ReadWriteTimeout = Timeout * 1000;
                    request.Timeout = Timeout * 1000;
                }
                // Sets the method just before GetResponse, which sends the delete command.
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                response = (FtpWebResponse)request.GetResponse();

                return true;
            }
            catch (Exception ex)
            {
                // Matches on the exception's message text, so the check depends on the status
                // appearing as "(550)" in it. This case is not logged.
                if (ex.Message.Contains("(550)"))
                    return true;
                else
                {
                    Utility.LogError(ex, $"Error Delete File: URL={URL}, User={User}, Password=***", Utility.EventIdEnum.Error_FileDelete);
                    return false;
                }
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
        }

        /// <summary>
        /// Looks for Filename in the detailed listing of the folder at URL. A line matches when it
        /// equals Filename or ends with a space followed by it, which covers bare names and detail
        /// lines such as "-rw-r--r-- 1 u g 120 a.csv". The match is case-sensitive and returns on
        /// the first hit. Any error is logged and reported as false, the same as a missing file.
        /// </summary>
        public bool FtpFileExists(string URL, string Filename, string User, string Password, bool UsePassive = true, bool UseBinary = true, int Timeout = 0, bool EnableSsl = false)
        {
            FtpWebResponse response = null;
            FtpWebRequest request = null;

            try
            {
                CorrectUriParser();
                InitServicePointManager();

                request = (FtpWebRequest)WebRequest.Create(URL);
                request.KeepAlive = false;
                if (Password == string.Empty)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                    request.Credentials = new NetworkCredential(User, Password);

                request.UsePassive = UsePassive;
                request.UseBinary = UseBinary;
                request.EnableSsl = EnableSsl;
                if (Timeout > 0)
                {
                    request.ReadWriteTimeout = Timeout * 1000;
                    request.Timeout = Timeout * 1000;
                }
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                response = (FtpWebResponse)request.GetResponse();

                // Decodes as ASCII, so a non-ASCII byte in a name becomes '?' and that name can no
                // longer match.
                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.ASCII);
                string doxString = reader.ReadToEnd();
                // Closes the response right after reading; finally closes it again.
                response.Close();

                // The separator list covers CRLF, LF, LF-CR and CR endings, and empty pieces from
                // adjacent separators are dropped.
                string[] entries = doxString.Split(new string[] { "\r\n", "\n", "\n\r", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string entry in entries)
                {
                    if (entry == Filename || entry.EndsWith(" " + Filename))
                        return true;
                }

                return false;
            }
            catch(Exception ex)
            {
                Utility.LogError(ex, $"Error FtpFileExists: URL={URL}, User={User}, File={Filename}", Utility.EventIdEnum.Error_FTP);
                return false;
            }
            finally
            {
                if (response != null)
                    response.Close();

                if (request != null)
                    request = null;
            }
        }

        /// <summary>
        /// Lists a remote folder by name only and returns the entries that pass both the kind
        /// filter and Pattern. Files and folders are told apart only by whether the name has an
        /// extension: "a.csv" counts as a file and "archive" as a folder. An empty Pattern keeps
        /// every entry of the chosen kinds. Errors are logged and thrown again, so callers such as
        /// FtpGetFiles receive exceptions.
        /// </summary>
        public List<string> FTPGetDirectory(string URL, string User, string Password, string Pattern, bool GetFiles, bool GetDirectories, bool UsePassive = true, bool UseBinary = true, int Timeout = 0, bool EnableSSL = false)
        {
            FtpWebResponse response = null;

            try
            {
                CorrectUriParser();

                InitServicePointManager();
                
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(URL);
                request.KeepAlive = false;
                if (Password == string.Empty)
                    request.Credentials = CredentialCache.DefaultCredentials;
                else
                    request.Credentials = new NetworkCredential(User, Password);

                request.UsePassive = UsePassive;
                request.UseBinary = UseBinary;
                request.EnableSsl = EnableSSL;
                if (Timeout > 0)
                {
                    request.ReadWriteTimeout = Timeout * 1000;
                    request.Timeout = Timeout * 1000;
                }
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                response = (FtpWebResponse)request.GetResponse();

                StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.ASCII);
                string doxString = reader.ReadToEnd();
                response.Close();

                string[] entries = doxString.Split(new string[] { "\r\n", "\n", "\n\r", "\r" }, StringSplitOptions.RemoveEmptyEntries);

                List<string> ListResult = new List<string>();
                foreach (string entry in entries)
                {
                    
                    bool isExt = Path.HasExtension(entry);
                    if ((GetFiles && isExt) || (GetDirectories && !isExt)) 
                    {
                        // Matches through the MatchPattern helper on the bare entry text.
                        if(Pattern == string.Empty || entry.MatchPattern(Pattern))
                            ListResult.Add(entry);
                    }
                }

                return ListResult;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Error FTPGetFiles: URL={URL}, User={User}, Password=***", Utility.EventIdEnum.Error_FTP);
                throw ex;
            }
            finally
            {
                if (response != null)
                    response.Close();
            }
        }

        /// <summary>
        /// Downloads every remote file in URL's folder whose name matches the Filename pattern into
        /// LocalDirectory, and with DeleteFTP removes each one from the server after it arrives.
        /// Returns false when nothing matched. It stops at the first failed download, so files
        /// fetched before that stay local and, with DeleteFTP, are already gone from the server.
        /// Listing errors propagate as exceptions.
        /// </summary>
        public bool FtpGetFiles(string URL, string Filename, string User, string Password, string LocalDirectory, bool DeleteFTP, bool UsePassive = true, bool UseBinary = true, int Timeout = 0)
        {
            bool isSuccess = false;

            URL = URL.TrimEnd('/') + "/";

            // Requests files only (GetFiles true, GetDirectories false) with SSL off. Timeout is
            // not passed, so the listing uses the request defaults.
            List<string> ListResult = FTPGetDirectory(URL, User, Password, Filename, true, false, UsePassive, UseBinary, EnableSSL: false);
            if (ListResult.Count > 0)
            {
                isSuccess = true;

                foreach (string file in ListResult)
                {
                    // LocalDirectory normally has no extension, so FtpDownloadFile appends the
                    // remote name to it; SSL is off for each download.
                    bool success = FtpDownloadFile(URL + file, LocalDirectory, User, Password, UsePassive, UseBinary, Timeout, false);
                    // The delete result is not checked, so a file that failed to delete still
                    // counts as success here.
                    if (success && DeleteFTP)
                        FtpDeleteFile(URL + file, User, Password, UsePassive, UseBinary, Timeout, false);

                    if (!success)
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Same flow over SFTP: it lists the matching files, downloads each into LocalDirectory,
        /// optionally deletes each one, stops at the first failure and returns false when nothing
        /// matched. Exceptions from the listing reach the caller.
        /// </summary>
        public bool SFtpGetFiles(string URL, string Filename, string User, string PasswordOrKeyFile, string LocalDirectory, bool DeleteFTP, bool UsePassive = true, bool UseBinary = true, int TimeoutSeconds = 0)
        {
            bool isSuccess = false;

            URL = URL.TrimEnd('/') + "/";

            // Requests files only. The listing runs with no timeout and with the default empty
            // passphrase.
            List<string> ListResult = SFTPGetDirectory(URL, User, PasswordOrKeyFile, Filename, true, false);
            if (ListResult.Count > 0)
            {
                isSuccess = true;

                foreach (string file in ListResult)
                {
                    bool success = SFtpDownloadFile(URL + file, LocalDirectory, User, PasswordOrKeyFile, UsePassive, UseBinary, TimeoutSeconds);
                    if (success && DeleteFTP)
                        SFtpDeleteFile(URL + file, User, PasswordOrKeyFile, TimeoutSeconds);

                    if (!success)
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Lists a remote SFTP folder and returns the names that pass the kind filter and Pattern.
        /// Unlike the FTP listing, it uses the server's directory flag rather than the name's
        /// extension. If PasswordOrKeyFile names an existing local file, it is loaded as a private
        /// key with PassPhrase; otherwise the same string is sent as the password. Exceptions are
        /// not caught and reach the caller.
        /// </summary>
        public List<string> SFTPGetDirectory(string URL, string User, string PasswordOrKeyFile, string Pattern, bool GetFiles, bool GetDirectories, int TimeoutSeconds = 0, string PassPhrase = "")
        {
            CorrectUriParser();
            Uri uri = new Uri(URL);

            List<AuthenticationMethod> authenticationMethods = new List<AuthenticationMethod>();
            if (System.IO.File.Exists(PasswordOrKeyFile))
            {
                PrivateKeyFile privateKeyFile = new PrivateKeyFile(PasswordOrKeyFile, PassPhrase);
                authenticationMethods.Add(new PrivateKeyAuthenticationMethod(User, privateKeyFile));
            }
            else
                authenticationMethods.Add(new PasswordAuthenticationMethod(User, PasswordOrKeyFile));

            ConnectionInfo connectionInfo = (uri.Port >= 0) ? new ConnectionInfo(uri.DnsSafeHost, uri.Port, User, authenticationMethods.ToArray()) : new ConnectionInfo(uri.DnsSafeHost, User, authenticationMethods.ToArray());
            if (TimeoutSeconds > 0)
                connectionInfo.Timeout = new TimeSpan(0, 0, TimeoutSeconds);

            List<string> ListResult = new List<string>();
            using (SftpClient sftpClient = new SftpClient(connectionInfo))
            {
                if (TimeoutSeconds > 0)
                    sftpClient.OperationTimeout = new TimeSpan(0, 0, TimeoutSeconds);

                sftpClient.Connect();

                // SSH.NET's listing includes the "." and ".." entries, which count as directories
                // here.
                IEnumerable<SftpFile> files = sftpClient.ListDirectory(uri.PathAndQuery);
                foreach (SftpFile sftpFile in files)
                {
                    if ((GetFiles && !sftpFile.IsDirectory) || (GetDirectories && sftpFile.IsDirectory))
                    {
                        if (Pattern == string.Empty || sftpFile.Name.MatchPattern(Pattern))
                            ListResult.Add(sftpFile.Name);
                    }
                }

                // Disconnects explicitly before the using block disposes the client.
                sftpClient.Disconnect();
            }
            return ListResult;
        }

        /// <summary>
        /// Downloads one SFTP file into Filename and returns true, or logs the error and returns
        /// false. A Filename without an extension is treated as a folder and the remote name is
        /// appended, as in FtpDownloadFile. The local target is created or overwritten, and no
        /// progress events are raised.
        /// </summary>
        public bool SFtpDownloadFile(string URL, string Filename, string User, string PasswordOrKeyFile, bool UsePassive = true, bool UseBinary = true, int TimeoutSeconds = 0, string PassPhrase = "")
        {
            try
            {
                CorrectUriParser();

                Uri uri = new Uri(URL);

                List<AuthenticationMethod> authenticationMethods = new List<AuthenticationMethod>();
                if (System.IO.File.Exists(PasswordOrKeyFile))
                {
                    PrivateKeyFile privateKeyFile = new PrivateKeyFile(PasswordOrKeyFile, PassPhrase);
                    authenticationMethods.Add(new PrivateKeyAuthenticationMethod(User, privateKeyFile));
                }
                else
                    authenticationMethods.Add(new PasswordAuthenticationMethod(User, PasswordOrKeyFile));

                if (Path.GetExtension(Filename) == string.Empty)
                    Filename = Path.Combine(Filename, Path.GetFileName(uri.LocalPath));

                ConnectionInfo connectionInfo = (uri.Port >= 0) ? new ConnectionInfo(uri.DnsSafeHost, uri.Port, User, authenticationMethods.ToArray()) : new ConnectionInfo(uri.DnsSafeHost, User, authenticationMethods.ToArray());
                if (TimeoutSeconds > 0)
                    connectionInfo.Timeout = new TimeSpan(0, 0, TimeoutSeconds);

                using (SftpClient sftpClient = new SftpClient(connectionInfo))
                {
                    if (TimeoutSeconds > 0)
                        sftpClient.OperationTimeout = new TimeSpan(0, 0, TimeoutSeconds);

                    sftpClient.Connect();

                    using (FileStream fileStream = new FileStream(Filename, FileMode.Create, FileAccess.Write))
                    {
                        // Takes the remote path from the URL's decoded LocalPath, whereas the
                        // listing, exists, delete and upload methods pass PathAndQuery.
                        sftpClient.DownloadFile(uri.LocalPath, fileStream);
                        fileStream.Close();
                    }

                    sftpClient.Disconnect();
                }

                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Error in SFtpDownloadFile", Utility.EventIdEnum.Error_FTP);
                return false;
            }
        }

        /// <summary>
        /// Checks whether Filename exists in the remote folder given by URL, joining the URL path
        /// and the name through the Append helper. The connection and authentication are set up as
        /// in SFTPGetDirectory, and exceptions are not caught.
        /// </summary>
        public bool SFtpFileExists(string URL, string Filename, string User, string PasswordOrKeyFile, int TimeoutSeconds = 0, string PassPhrase = "")
        {
            CorrectUriParser();

            Uri uri = new Uri(URL);

            List<AuthenticationMethod> authenticationMethods = new List<AuthenticationMethod>();
            if (System.IO.File.Exists(PasswordOrKeyFile))
            {
                PrivateKeyFile privateKeyFile = new PrivateKeyFile(PasswordOrKeyFile, PassPhrase);
                authenticationMethods.Add(new PrivateKeyAuthenticationMethod(User, privateKeyFile));
            }
            else
                authenticationMethods.Add(new PasswordAuthenticationMethod(User, PasswordOrKeyFile));

            ConnectionInfo connectionInfo = (uri.Port >= 0) ? new ConnectionInfo(uri.DnsSafeHost, uri.Port, User, authenticationMethods.ToArray()) : new ConnectionInfo(uri.DnsSafeHost, User, authenticationMethods.ToArray());
            if (TimeoutSeconds > 0)
                connectionInfo.Timeout = new TimeSpan(0, 0, TimeoutSeconds);

            bool isExists = false;

            using (SftpClient sftpClient = new SftpClient(connectionInfo))
            {
                if (TimeoutSeconds > 0)
                    sftpClient.OperationTimeout = new TimeSpan(0, 0, TimeoutSeconds);

                sftpClient.Connect();

                string filepath = uri.PathAndQuery.Append(Filename, "/");
                isExists = sftpClient.Exists(filepath);

                sftpClient.Disconnect();
            }

            return isExists;
        }

        /// <summary>
        /// Deletes the remote file at URL's path when it exists and returns true only then. A
        /// missing file gives false without an error, whereas FtpDeleteFile counts a missing file
        /// as success. Connection or delete errors are logged and also give false.
        /// </summary>
        public bool SFtpDeleteFile(string URL, string User, string PasswordOrKeyFile, int TimeoutSeconds = 0, string PassPhrase = "")
        {
            try
            {
                CorrectUriParser();

                Uri uri = new Uri(URL);

                List<AuthenticationMethod> authenticationMethods = new List<AuthenticationMethod>();
                if (System.IO.File.Exists(PasswordOrKeyFile))
                {
                    PrivateKeyFile privateKeyFile = new PrivateKeyFile(PasswordOrKeyFile, PassPhrase);
                    authenticationMethods.Add(new PrivateKeyAuthenticationMethod(User, privateKeyFile));
                }
                else
                    authenticationMethods.Add(new PasswordAuthenticationMethod(User, PasswordOrKeyFile));

                ConnectionInfo connectionInfo = (uri.Port >= 0) ? new ConnectionInfo(uri.DnsSafeHost, uri.Port, User, authenticationMethods.ToArray()) : new ConnectionInfo(uri.DnsSafeHost, User, authenticationMethods.ToArray());
                if (TimeoutSeconds > 0)
                    connectionInfo.Timeout = new TimeSpan(0, 0, TimeoutSeconds);


                bool isDelete = false;

                using (SftpClient sftpClient = new SftpClient(connectionInfo))
                {
                    if (TimeoutSeconds > 0)
                        sftpClient.OperationTimeout = new TimeSpan(0, 0, TimeoutSeconds);

                    sftpClient.Connect();

                    if (sftpClient.Exists(uri.PathAndQuery))
                    {
                        sftpClient.Delete(uri.PathAndQuery);
                        isDelete = true;
                    }

                    sftpClient.Disconnect();
                }

                return isDelete;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, $"Error in SFtpDeleteFile", Utility.EventIdEnum.Error_FTP);
                return false;
            }
        }

        /// <summary>
        /// Uploads a local file over SFTP. The target URL gets the file name appended when it does
        /// not already end with the file's extension, as in FtpUpload. The file is streamed from
        /// disk rather than buffered, and the method returns true on success or false after logging
        /// any error.
        /// </summary>
        public bool SFtpUpload(string URL, string Filename, string User, string PasswordOrKeyFile, bool UsePassive = true, bool UseBinary = true, int Timeout = 0, string PassPhrase = "")
        {
            try
            {
                CorrectUriParser();

                if (!URL.EndsWithIgnoreCase(Path.GetExtension(Filename)))
                {
                    if (!URL.EndsWith("/"))
                        URL = URL + "/";

                    URL = URL + Path.GetFileName(Filename);
                }

                Uri uri = new Uri(URL);

                List<AuthenticationMethod> authenticationMethods = new List<AuthenticationMethod>();
                if (System.IO.File.Exists(PasswordOrKeyFile))
                {
                    PrivateKeyFile privateKeyFile = new PrivateKeyFile(PasswordOrKeyFile, PassPhrase);
                    authenticationMethods.Add(new PrivateKeyAuthenticationMethod(User, privateKeyFile));
                }
                else
                    authenticationMethods.Add(new PasswordAuthenticationMethod(User, PasswordOrKeyFile));

                ConnectionInfo connectionInfo = (uri.Port >= 0) ? new ConnectionInfo(uri.DnsSafeHost, uri.Port, User, authenticationMethods.ToArray()) : new ConnectionInfo(uri.DnsSafeHost, User, authenticationMethods.ToArray());
                if (Timeout > 0)
                    connectionInfo.Timeout = new TimeSpan(0, 0, Timeout);

                // Process-wide TLS setting; it does not configure the SSH connection but affects
                // later HttpWebRequest and FtpWebRequest calls.
                ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | (System.Net.SecurityProtocolType)SecurityProtocolTypeX.Tls11 | (System.Net.SecurityProtocolType)SecurityProtocolTypeX.Tls12;

                using (SftpClient sftpClient = new SftpClient(connectionInfo))
                {
                    // The handler below accepts every host key, so the connection goes ahead
                    // whatever key the server presents. The other SFTP methods do not attach it.
                    sftpClient.HostKeyReceived += Client_HostKeyReceived;
                    if (Timeout > 0)
                        sftpClient.OperationTimeout = new TimeSpan(0, 0, Timeout);

                    sftpClient.Connect();

                    using (FileStream fileStream = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                    {
                        // Writes the file to the URL path. The disconnect runs inside the using
                        // block, so the session ends before the local file is closed.
                        sftpClient.UploadFile(fileStream, uri.PathAndQuery);

                        sftpClient.Disconnect();
                        fileStream.Close();
                        fileStream.Dispose();
                    }
                    
                }

                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Error in SFtpUpload", Utility.EventIdEnum.Error_FTP);
                return false;
            }
        }

        /// <summary>
        /// Host-key callback attached only by SFtpUpload. It reads the key name but trusts the key
        /// whatever it is.
        /// </summary>
        void Client_HostKeyReceived(object sender, HostKeyEventArgs e)
        {
            var fingerPrint = e.HostKeyName;
            e.CanTrust = true;
        }

        /// <summary>
        /// Da .NET Framework 4.5 wird das UriParser.TryGetSyntax verwendet. Nach dem CorrectUriParser-Lösungsansatz, springt dann im folgendem 
        /// Code der UriParser.GetSyntax, wo wieder das System.UriSyntaxFlags.MustHaveAuthority is gesetzt wird. 
        /// Um den "Key does not exist"-Fehler bei Unteradressen zu vermeiden muss also auch der UriParser.GetSyntax gepatcht werden.
        /// </summary>
        public static void CorrectUriParser()
        {
            // Looks up the internal static UriParser.GetSyntax and the instance field m_Flags by
            // reflection. Either may be missing in a runtime with different internals, and then
            // the method does nothing.
            MethodInfo getSyntaxMethod = typeof(UriParser).GetMethod("GetSyntax", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo uriParserFlagsField = typeof(UriParser).GetField("m_Flags", BindingFlags.NonPublic | BindingFlags.Instance);
            if (getSyntaxMethod != null && uriParserFlagsField != null)
            {
                foreach (string scheme in new[] { "http", "https" })
                {
                    // GetSyntax returns the shared parser registered for the scheme, so changing
                    // its flags affects every later Uri of that scheme in the process. Only http
                    // and https are changed here, not ftp or sftp.
                    UriParser parser = (UriParser)getSyntaxMethod.Invoke(null, new object[] { scheme });
                    if (parser != null)
                    {
                        // The bit test makes repeated calls harmless: once the bit is cleared,
                        // later calls leave the flags as they are.
                        int flagsValue = (int)uriParserFlagsField.GetValue(parser);
                        // Clear the MustHaveAuthority flag.
                        if ((flagsValue & 0x1000000) != 0)
                            uriParserFlagsField.SetValue(parser, flagsValue & ~0x1000000);
                    }
                }
            }
        }
    }


}
