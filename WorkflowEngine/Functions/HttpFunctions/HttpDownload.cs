/*
 * Downloads one file over HTTP or HTTPS into a folder and reports success as a Boolean. Execute
 * maps two to six positional parameters onto URL, folder, optional credentials, optional file name
 * and optional protocol name. When no file name is given, it takes one from the URL. It translates
 * the protocol text into a SecurityProtocolTypeX value and hands everything to WebDownload. The
 * result is whether the target file exists afterwards, and any exception during the transfer is
 * logged and turned into false.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.HttpFunctions
{
    public class HttpDownload : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get
            {
                return "Ladet eine Datei mittels HTTP oder HTTPS herunter";
            }
        }

        public string FunctionName
        {
            get
            {
                return "HttpDownload";
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[]
                { 
                    "HttpDownload(DownloadUrl, DownloadFolder)", 
                    "HttpDownload(DownloadUrl, DownloadFolder, Filename)",
                    "HttpDownload(DownloadUrl, DownloadFolder, Username, Password)",
                    "HttpDownload(DownloadUrl, DownloadFolder, Username, Password, Filename)",
                    "HttpDownload(DownloadUrl, DownloadFolder, Username, Password, Filename, \"SSL|TLS1.0|TLS1.1|TLS1.2\")"
                };
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.Boolean;
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return dateDefault;
            }
        }
        #endregion

        public HttpDownload()
        {
            // Allows between two and six parameters; Execute checks this range with
            // CheckParameterCount before reading any value.
            SetMinMaxParameterCount(2, 6);
        }

        public object Execute(object[] Parameter)
        {
            this.CheckParameterCount(Parameter);
            
            string url = this.GetString(Parameter[0]);
            string targetFolder = this.GetString(Parameter[1]);
            string userName = string.Empty;
            string password = string.Empty;
            string filename = string.Empty;
            string securityProtocol = string.Empty;

            // With exactly three parameters the third is the file name. From four on, positions 2
            // and 3 hold the credentials and the file name moves to position 4, so the same index
            // means different things depending on the count.
            if (Parameter.Length == 3)
            {
                filename = Parameter[2].ToString();
            }

            if (Parameter.Length > 3)
            {
                userName = this.GetString(Parameter[2]);
                password = this.GetString(Parameter[3]);
            }

            if (Parameter.Length > 4)
            {
                filename = Parameter[4].ToString();
            }

            if (Parameter.Length > 5)
            {
                securityProtocol = Parameter[5].ToString();
            }


            // No file name was given, so the last segment of the URL is used: a URL ending in
            // /report.pdf is saved as report.pdf.
            if (filename == string.Empty)
            {
                filename = Path.GetFileName(url);
            }

            // From here on targetFolder holds the full file path, not the folder.
            targetFolder = Path.Combine(targetFolder, filename);
            SecurityProtocolTypeX securityProtocolTypeX = SecurityProtocolTypeX.None;

            // Matching is case-insensitive because of ToLower; any other text, including the empty
            // default, leaves SecurityProtocolTypeX.None.
            switch (securityProtocol.ToLower())
            {
                case "ssl3":
                    securityProtocolTypeX = SecurityProtocolTypeX.Ssl3;
                    break;

                case "tls1.0":
                    securityProtocolTypeX = SecurityProtocolTypeX.Tls;
                    break;

                case "tls1.1":
                    securityProtocolTypeX = SecurityProtocolTypeX.Tls11;
                    break;

                case "tls1.2":
                    securityProtocolTypeX = SecurityProtocolTypeX.Tls12;
                    break;
            }

            try
            {
                WebDownload download = new WebDownload("http"); 

                download.DownloadFile(url, targetFolder, userName, password, securityProtocolTypeX);

                // Success is judged by the file being present at the target path, not by a value
                // returned from DownloadFile.
                return File.Exists(targetFolder);
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Error in HttpDownload");
                return false;
            }
        }
    }
}
