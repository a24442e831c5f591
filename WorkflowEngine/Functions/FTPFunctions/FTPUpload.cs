/*
 * Exposes a workflow function that sends a local file to a remote URL and reports success as a
 * Boolean. Execute checks the argument count and reads the local path, target URL and credentials.
 * It resolves five optional settings, using defaults when they are missing, null or empty. They
 * are then passed to the WebDownload SFTP or FTP upload, chosen by the URL prefix.
 */
using BraroTro;
using System;

namespace WorkflowEngineNS.Functions.FTPFunctions
{
    public class FTPUpload : BaseFunction, IWorkflowFunction
    {
        #region Public Properties

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string Description
        {
            get
            {
                return "Ladet ein lokales File auf einen FTP Server";
            }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string FunctionName
        {
            get { return "FTPUpload"; }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "FTPUpload(SourceFile, DestinationURL, UserId, Passwort)",
                    "FTPUpload(SourceFile, DestinationURL, UserId, Passwort, UsePassiv, UseBinary)",
                    "FTPUpload(SourceFile, DestinationURL, UserId, Passwort, UsePassiv, UseBinary, TimeoutSeconds)",
                    "FTPUpload(SourceFile, DestinationURL, UserId, Passwort, UsePassiv, UseBinary, TimeoutSeconds, EnableSSL)",
                    "FTPUpload(SourceFile, DestinationURL, UserId, Passwort, UsePassiv, UseBinary, TimeoutSeconds, EnableSSL, PassPhrase)"
                };
            }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Counts 4, 6, 7, 8 and 9 are registered. A five-argument call is therefore rejected, so
        /// UsePassiv and UseBinary must be given as a pair.
        /// </summary>
        public FTPUpload()
        {
            AddPossibleParameterCount(4);
            AddPossibleParameterCount(6);
            AddPossibleParameterCount(7);
            AddPossibleParameterCount(8);
            AddPossibleParameterCount(9);
        }

        #endregion

        #region Public Methods

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string SourceFile = GetString(Parameter[0]);
            string DestinationURL = GetString(Parameter[1]);
            string UserId = GetString(Parameter[2]);
            string Passwort = GetString(Parameter[3]);
            // Passive and binary mode both default to true, timeout defaults to 0 and SSL to
            // false.
            Boolean UsePassiv = true;
            if (Parameter.Length > 4 && !Parameter[4].IsNullOrStringEmpty())
                UsePassiv = GetBoolean(Parameter[4]);
            Boolean UseBinary = true;
            if (Parameter.Length > 5 && !Parameter[5].IsNullOrStringEmpty())
                UseBinary = GetBoolean(Parameter[5]);
            int Timeoutsec = (Parameter.Length > 6 && !Parameter[6].IsNullOrStringEmpty()) ? GetInteger(Parameter[6]) : 0;
            bool EnableSSL = (Parameter.Length > 7 && !Parameter[7].IsNullOrStringEmpty()) ? GetBoolean(Parameter[7]) : false;
            string PassPhrase = string.Empty;
            if (Parameter.Length > 8 && !Parameter[8].IsNullOrStringEmpty())
                PassPhrase = GetString(Parameter[8]);

            // Zugriff auf FTP
            WebDownload objDownload = new WebDownload("ftp");
            // Both uploads take the URL before the local file, the reverse of the workflow
            // argument order. An sftp URL in any case selects SFtpUpload, which also receives the
            // pass phrase. Every other URL goes to FtpUpload, which gets EnableSSL in that last
            // position.
            if (DestinationURL.StartsWithIgnoreCase("sftp"))
                return objDownload.SFtpUpload(DestinationURL, SourceFile, UserId, Passwort, UsePassiv, UseBinary, Timeoutsec, PassPhrase);
            else
                return objDownload.FtpUpload(DestinationURL, SourceFile, UserId, Passwort, UsePassiv, UseBinary, Timeoutsec, EnableSSL);
        }
        #endregion
    }
}
