/*
 * Exposes a workflow function that deletes one remote file and returns a Boolean. Execute checks
 * the argument count against the counts 3 to 7 registered in the constructor and reads the URL and
 * credentials. Each optional trailing setting gets a default when it is absent, null or empty. The
 * call then goes to WebDownload, which runs the SFTP or FTP delete depending on the URL prefix.
 */
#region Using Directives

using System;
using BraroTro;

#endregion

namespace WorkflowEngineNS.Functions.FTPFunctions
{
    public class FTPDelete : BaseFunction, IWorkflowFunction
    {
        #region Public Properties

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string Description
        {
            get
            {
                return "Löscht ein File auf einem FTP Server, sofern die Berechtigungen zum löschen vorhanden sind";
            }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string FunctionName
        {
            get { return "FTPDelete"; }
        }

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "FTPDelete(SourceURL, UserId, Passwort)",
                    "FTPDelete(SourceURL, UserId, Passwort, UsePassiv)",
                    "FTPDelete(SourceURL, UserId, Passwort, UsePassiv, TimeoutSeconds)",
                    "FTPDelete(SourceURL, UserId, Passwort, UsePassiv, TimeoutSeconds, EnableSSL)",
                    "FTPDelete(SourceURL, UserId, Passwort, UsePassiv, TimeoutSeconds, EnableSSL, PassPhrase)"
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
        /// Every count from 3 to 7 is registered, so trailing options can be dropped from the
        /// right. A middle option cannot be skipped by position, but passing an empty value for it
        /// has the same effect, because Execute treats empty like omitted.
        /// </summary>
        public FTPDelete()
        {
            AddPossibleParameterCount(3);
            AddPossibleParameterCount(4);
            AddPossibleParameterCount(5);
            AddPossibleParameterCount(6);
            AddPossibleParameterCount(7);
        }

        #endregion

        #region Public Methods

        /// <seealso cref="WorkflowF.IWorkflowFunction" />
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string SourceUrl = GetString(Parameter[0]);
            string UserId = GetString(Parameter[1]);
            string Passwort = GetString(Parameter[2]);
            Boolean UsePassiv = true;
            // Passive mode defaults to true, and a null or empty fourth argument keeps that
            // default instead of being converted.
            if (Parameter.Length > 3 && !Parameter[3].IsNullOrStringEmpty())
                UsePassiv = GetBoolean(Parameter[3]);
            // Timeout and SSL default to 0 and false under the same omitted-or-empty rule.
            int Timeoutsec = (Parameter.Length > 4 && !Parameter[4].IsNullOrStringEmpty()) ? GetInteger(Parameter[4]) : 0;
            Boolean EnableSSL = (Parameter.Length > 5 && !Parameter[5].IsNullOrStringEmpty()) ? GetBoolean(Parameter[5]) : false;

            string PassPhrase = string.Empty;
            if (Parameter.Length > 6 && !Parameter[6].IsNullOrStringEmpty())
                PassPhrase = GetString(Parameter[6]);

            WebDownload objDownload = new WebDownload("ftp");
            if (SourceUrl.StartsWithIgnoreCase("sftp"))
                return objDownload.SFtpDeleteFile(SourceUrl, UserId, Passwort, Timeoutsec, PassPhrase);
            else
                return objDownload.FtpDeleteFile(SourceUrl, UserId, Passwort, UsePassiv, false, Timeoutsec, EnableSSL);
        }

        #endregion
    }
}
