/*
 * Marks one mail on an IMAP server as read, addressed by its UID. Execute converts six positional
 * parameters (server, port, user name, password, SSL flag and UID) and returns the result of
 * Utility.ImapMarkMailAsRead unchanged. All connection and flag handling happens in that helper.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    class ImapMarkMailAsRead : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "ImapMarkMailAsRead";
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
                return new string[] { "ImapMarkMailAsRead(ImapServer, Port, Username, Password, UseSSL, UID)" };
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

        public ImapMarkMailAsRead()
        {
            // Only six is allowed as a count; Execute checks it before reading any parameter.
            SetMinMaxParameterCount(6, 6);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string server = GetString(Parameter[0]);
            int port = GetInteger(Parameter[1]);
            string username = GetString(Parameter[2]);
            string password = GetString(Parameter[3]);
            bool useSSL = GetBoolean(Parameter[4]);
            // The UID is passed on as text, whatever type the caller supplied.
            string uid = GetString(Parameter[5]);

            return Utility.ImapMarkMailAsRead(server, port, username, password, useSSL, uid);
        }
    }
}
