/*
 * Exposes a workflow function that asks a server whether a named file exists under a given URL,
 * returning the Boolean that WebDownload produces. Execute checks the count against the registered
 * 4 to 8 and reads file name, URL and credentials. Each optional trailing setting is defaulted
 * when it is absent, null or empty. The URL prefix then decides between the SFTP and FTP checks.
 */
using BraroTro;
using System;

namespace WorkflowEngineNS.Functions.FTPFunctions
{
    public class FTPFileExists : BaseFunction, IWorkflowFunction
    {
        #region Public Properties

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string Description
        {
            get
            {
                return "Prüft ob ein File auf einem FTP Server vorhanden ist. Gibt true zurück, falls das File existiert.";
            }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string FunctionName
        {
            get { return "FTPFileExists"; }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "FTPFileExists(Filename, DestinationURL, UserId, Passwort)",
                    "FTPFileExists(Filename, DestinationURL, UserId, Passwort, UsePassiv)",
                    "FTPFileExists(Filename, DestinationURL, UserId, Passwort, UsePassiv, TimeoutSeconds)",
                    "FTPFileExists(Filename, DestinationURL, UserId, Passwort, UsePassiv, TimeoutSeconds, EnableSSL)",
                    "FTPFileExists(Filename, DestinationURL, UserId, Passwort, UsePassiv, TimeoutSeconds, EnableSSL, PassPhrase)",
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

        public FTPFileExists()
        {
            AddPossibleParameterCount(4);
            AddPossibleParameterCount(5);
            AddPossibleParameterCount(6);
            AddPossibleParameterCount(7);
            AddPossibleParameterCount(8);
        }

        #endregion

        #region Public Methods

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The file name is the first workflow argument but is passed after the URL to both
            // WebDownload calls, so the argument order here differs from the call order below.
            string Filename = GetString(Parameter[0]);
            string DestinationURL = GetString(Parameter[1]);
            string UserId = GetString(Parameter[2]);
            string Passwort = GetString(Parameter[3]);
            // Passive mode defaults to true, timeout to 0 and SSL to false, each applying only
            // when the argument is missing, null or empty.
            Boolean UsePassiv = true;
            if (Parameter.Length > 4 && !Parameter[4].IsNullOrStringEmpty())
                UsePassiv = GetBoolean(Parameter[4]);

            int Timeoutsec = 0;
            if (Parameter.Length > 5 && !Parameter[5].IsNullOrStringEmpty())
                Timeoutsec = GetInteger(Parameter[5]);

            Boolean EnableSSL = (Parameter.Length > 6 && !Parameter[6].IsNullOrStringEmpty()) ? GetBoolean(Parameter[6]) : false;

            string PassPhrase = string.Empty;
            if (Parameter.Length > 7 && !Parameter[7].IsNullOrStringEmpty())
                PassPhrase = GetString(Parameter[7]);

            WebDownload objDownload;
            objDownload = new WebDownload("ftp");

            // Only DestinationURL is tested for the case-insensitive sftp prefix; the file name
            // plays no part in choosing the protocol. The SFTP call takes the pass phrase and
            // leaves out UsePassiv and EnableSSL. The FTP call passes a constant false alongside
            // the user's passive, timeout and SSL settings.
            if (DestinationURL.StartsWithIgnoreCase("sftp"))
                return objDownload.SFtpFileExists(DestinationURL, Filename, UserId, Passwort, Timeoutsec, PassPhrase);
            else
                return objDownload.FtpFileExists(DestinationURL, Filename, UserId, Passwort, UsePassiv, false, Timeoutsec, EnableSSL);
        }

        #endregion
    }
}
