/*
 * Exposes a workflow function that lists the file names of a remote directory and returns them as
 * an array. Execute reads URL and credentials. It fills the optional pattern, passive mode,
 * timeout, SSL and pass phrase with defaults when they are absent, null or empty. Everything then
 * goes to a WebDownload directory listing chosen by the URL prefix.
 */
using BraroTro;
using System;

namespace WorkflowEngineNS.Functions.FTPFunctions
{
    public class FTPGetFiles : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string Description
        {
            get
            {
                return "Diese Funktion gibt alle Filenamen von einem FTP Verzeichnis zurück";
            }
        }

        public string FunctionName
        {
            get { return "FTPGetFiles"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "FTPGetFiles(DestinationURL, UserId, Password)",
                    "FTPGetFiles(DestinationURL, UserId, Password, Pattern)",
                    "FTPGetFiles(DestinationURL, UserId, Password, Pattern, UsePassiv)",
                    "FTPGetFiles(DestinationURL, UserId, Password, Pattern, UsePassiv, TimeoutSeconds)",
                    "FTPGetFiles(DestinationURL, UserId, Password, Pattern, UsePassiv, TimeoutSeconds, EnableSSL)",
                    "FTPGetFiles(DestinationURL, UserId, Password, Pattern, UsePassiv, TimeoutSeconds, EnableSSL, PassPhrase)"
                            };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.Array; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        public FTPGetFiles()
        {
            // Any count from 3 to 8 is accepted, so each of the five optional settings can be
            // dropped from the right.
            SetMinMaxParameterCount(3, 8);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Ausführen der Funktion
        /// </summary>
        public Object Execute(Object[] Parameter)
        {
            //Anzahl Parameter prüfen
            CheckParameterCount(Parameter);

            // Zugriff auf Parameters mit GetString, GetInteger, GetBoolean
            string DestinationURL = GetString(Parameter[0]);
            string UserId = GetString(Parameter[1]);
            string Password = GetString(Parameter[2]);
            // An omitted pattern becomes the empty string, and what an empty pattern matches is
            // decided by the listing call. Passive mode defaults to true, timeout to 0 and SSL to
            // false.
            string Pattern = (Parameter.Length > 3 && !Parameter[3].IsNullOrStringEmpty()) ? GetString(Parameter[3]) : string.Empty;
            bool UsePassiv = (Parameter.Length > 4 && !Parameter[4].IsNullOrStringEmpty()) ? GetBoolean(Parameter[4]) : true;
            int Timeoutsec = (Parameter.Length > 5 && !Parameter[5].IsNullOrStringEmpty()) ? GetInteger(Parameter[5]) : 0;
            Boolean EnableSSL = (Parameter.Length > 6 && !Parameter[6].IsNullOrStringEmpty()) ? GetBoolean(Parameter[6]) : false;

            string PassPhrase = string.Empty;
            if (Parameter.Length > 7 && !Parameter[7].IsNullOrStringEmpty())
                PassPhrase = GetString(Parameter[7]);

            WebDownload objDownload;
            objDownload = new WebDownload("ftp");

            // The two Booleans after Pattern, here true then false, are the only arguments that
            // differ from FTPGetFolders, which passes false then true to the same calls. A URL
            // starting with sftp in any case takes the SFTP listing, which receives the pass
            // phrase instead of UsePassiv and EnableSSL.
            if (DestinationURL.StartsWithIgnoreCase("sftp"))
                return objDownload.SFTPGetDirectory(DestinationURL, UserId, Password, Pattern, true, false, Timeoutsec, PassPhrase);
            else
                return objDownload.FTPGetDirectory(DestinationURL, UserId, Password, Pattern, true, false, UsePassiv, false, Timeoutsec, EnableSSL);
        }
        #endregion
    }
}
