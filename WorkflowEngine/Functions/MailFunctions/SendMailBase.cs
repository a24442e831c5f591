/*
 * Holds the shared state and sending logic for the SendMail functions. Subclasses fill the
 * protected fields from their parameters and then call SendMail. SendMail reads server, port,
 * credentials and the SSL flag from WorkflowData.Settings, normalises the recipient separators and
 * delegates to Utility.SendMail.
 */
using System;
using System.Net.Mail;
using BraroTro;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    public abstract class SendMailBase : BaseFunction
    {
        protected string mailAddress;
        protected string mailSender;
        protected string subject;
        protected string mailText;
        protected string mailFiles;
        protected string ccMailAddress;
        protected string bccMailAddress;
        protected string priority;

        #region IWorkflowFunction Members


        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        /// <summary>
        /// Virtual so that SendMailFrom can report its own date; the default is DateTime.MinValue.
        /// </summary>
        public virtual DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        #endregion

        protected bool SendMail()
        {
            try
            {
                // BCC is guarded against null before Replace; the main and CC addresses are
                // expected to have been set by the subclass.
                if (bccMailAddress == null)
                {
                    bccMailAddress = string.Empty;
                }
                
                string smtpServer = WorkflowData.Settings.SmtpServer;
                string smtpPort = WorkflowData.Settings.SmtpPort;
                string smtpUserName = WorkflowData.Settings.SmtpUserName;
                string smtpPassword = WorkflowData.Settings.SmtpPassword;
                bool smtpSSL = WorkflowData.Settings.SmtpSSL;

                // Semicolon-separated lists become comma-separated, so "a;b" becomes "a,b".
                mailAddress = mailAddress.Replace(';', ',');
                ccMailAddress = ccMailAddress.Replace(';', ',');
                bccMailAddress = bccMailAddress.Replace(';', ',');
                // The port setting is stored as a string and is converted with GetInteger here.
                Utility.SendMail(mailAddress, subject, mailText, mailSender, smtpUserName, smtpPassword, smtpPort.GetInteger(), smtpServer, smtpSSL, mailFiles, ccMailAddress, priority, bccMailAddress);

                return true;
            }
            catch
            {
            }

            // Any exception, including one from reading the settings, ends here as false, and
            // nothing is logged.
            return false;
        }
    }
}
