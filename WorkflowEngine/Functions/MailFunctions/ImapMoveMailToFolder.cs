/*
 * Moves one mail, identified by its UID, into another folder of an IMAP mailbox. Execute reads
 * seven positional parameters, converting the port to an integer and the SSL flag to a Boolean. It
 * passes them straight to Utility.ImapMoveTo and returns that result unchanged.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    class ImapMoveMailToFolder : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "ImapMoveMailToFolder";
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
                return new string[] { "ImapMoveMailToFolder(ImapServer, Port, Username, Password, UseSSL, UID, FolderName)" };
            }
        }

        public string Description
        {
            get
            {
                return "Verschiebt ein Mail in ein anderes Verzeichnis";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return dateV0178;
            }
        }
        #endregion

        public ImapMoveMailToFolder()
        {
            // Seven is the only allowed count: the five connection values, the UID and the target
            // folder name.
            SetMinMaxParameterCount(7, 7);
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
            string folderName = GetString(Parameter[6]);

            // The folder name goes to the helper as given, with no lookup or validation here.
            return Utility.ImapMoveTo(server, port, username, password, useSSL, uid, folderName);
        }
    }
}
