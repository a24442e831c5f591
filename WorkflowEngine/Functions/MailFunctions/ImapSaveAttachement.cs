/*
 * Saves one attachment of an IMAP mail to a file. Execute reads eight positional parameters: the
 * connection values and SSL flag, the mail's UID, an attachment file name and a target file path.
 * It passes them to Utility.ImapSaveAttachement and returns that result unchanged.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    class ImapSaveAttachement : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "ImapSaveAttachement";
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.Boolean;
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "ImapSaveAttachement(ImapServer, Port, Username, Password, UseSSL, UID, Filename, TargetFile)" };
            }
        }

        public string Description
        {
            get
            {
                return "Markiert ein Mail als gelesen.";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return dateV0172;
            }
        }
        #endregion

        public ImapSaveAttachement()
        {
            // Eight is the only allowed count; none of the parameters is optional.
            SetMinMaxParameterCount(8, 8);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string server = GetString(Parameter[0]);
            int port = GetInteger(Parameter[1]);
            string username = GetString(Parameter[2]);
            string password = GetString(Parameter[3]);
            bool useSSL = GetBoolean(Parameter[4]);
            string uid = GetString(Parameter[5]);
            string filename = GetString(Parameter[6]);
            string targetfile = GetString(Parameter[7]);

            // Both the attachment name and the target path reach the helper unaltered apart from
            // conversion to string.
            return Utility.ImapSaveAttachement(server, port, username, password, useSSL, uid, filename, targetfile);
        }
    }
}
