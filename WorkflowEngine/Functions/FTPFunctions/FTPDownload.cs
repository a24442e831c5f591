/*
 * Exposes a workflow function that copies a remote file to a local destination and returns
 * WebDownload's Boolean result. Execute checks the argument count and reads source, destination
 * and credentials. It then resolves five optional settings, each of which keeps its default when
 * the argument is missing, null or empty. A source URL starting with sftp in any case goes to the
 * SFTP download, and every other URL goes to the FTP download.
 */
using BraroTro;
using System;

namespace WorkflowEngineNS.Functions.FTPFunctions
{
    public class FTPDownload : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get
            {
                return "Ladet ein File von einem FTP Server herunter";
            }
        }

        public string FunctionName
        {
            get { return "FTPDownload"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FTPDownload(SourceURL, Destination, UserId, Passwort)",
                                    "FTPDownload(SourceURL, Destination, UserId, Passwort, UsePassiv, UseBinary)",
                                    "FTPDownload(SourceURL, Destination, UserId, Passwort, UsePassiv, UseBinary, TimeoutSeconds)",
                                    "FTPDownload(SourceURL, Destination, UserId, Passwort, UsePassiv, UseBinary, TimeoutSeconds, EnableSSL)",
                                    "FTPDownload(SourceURL, Destination, UserId, Passwort, UsePassiv, UseBinary, TimeoutSeconds, EnableSSL, PassPhrase)"
                };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #region Constructors

        /// <summary>
        /// Allowed counts are 4, 6, 7, 8 and 9. Because 5 is not registered, UsePassiv can only be
        /// given together with UseBinary, matching the Overloads list.
        /// </summary>
        public FTPDownload()
        {
            AddPossibleParameterCount(4);
            AddPossibleParameterCount(6);
            AddPossibleParameterCount(7);
            AddPossibleParameterCount(8);
            AddPossibleParameterCount(9);
        }

        #endregion Constructors

        /// <summary>
        /// Ladet ein File von einem FTP- oder SFTP-Server herunter
        /// </summary>
        /// <returns>true, falls der Download erfolgreich war</returns>
        public Object Execute(Object[] Parameter)
        {
            //Anzahl Parameter prüfen
            CheckParameterCount(Parameter);

            //Parameter auslesen
            string SourceURL = GetString(Parameter[0]);
            string Destination = GetString(Parameter[1]);
            string UserId = GetString(Parameter[2]);
            string Passwort = GetString(Parameter[3]);

            // Both transfer flags default to true, so a four-argument call downloads in passive
            // binary mode.
            Boolean UsePassiv = true;
            if (Parameter.Length > 4 && !Parameter[4].IsNullOrStringEmpty())
                UsePassiv = GetBoolean(Parameter[4]);

            Boolean UseBinary = true;
            if (Parameter.Length > 5 && !Parameter[5].IsNullOrStringEmpty())
                UseBinary = GetBoolean(Parameter[5]);

            // A timeout of 0 is passed on when none is given.
            int Timeoutsec = 0;
            if (Parameter.Length > 6 && !Parameter[6].IsNullOrStringEmpty())
                Timeoutsec = GetInteger(Parameter[6]);

            Boolean EnableSSL = false;

            if (Parameter.Length > 7 && !Parameter[7].IsNullOrStringEmpty())
                EnableSSL = GetBoolean(Parameter[7]);

            // The pass phrase stays empty unless a ninth, non-empty argument is supplied.
            string PassPhrase = string.Empty;
            if (Parameter.Length > 8 && !Parameter[8].IsNullOrStringEmpty())
                PassPhrase = GetString(Parameter[8]);

            WebDownload objDownload;
            objDownload = new WebDownload("ftp");

            // Both branches get the same source, destination, credentials and transfer settings
            // except the last argument. The SFTP call gets the pass phrase there, and the FTP call
            // gets EnableSSL.
            if (SourceURL.StartsWithIgnoreCase("sftp"))
                return objDownload.SFtpDownloadFile(SourceURL, Destination, UserId, Passwort, UsePassiv, UseBinary, Timeoutsec, PassPhrase);
            else
                return objDownload.FtpDownloadFile(SourceURL, Destination, UserId, Passwort, UsePassiv, UseBinary, Timeoutsec, EnableSSL);
        }
    }
}
