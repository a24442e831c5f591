/*
 * Sends a mail through the SMTP settings in WorkflowData, using the sender address configured
 * there. Execute writes its three to seven positional parameters into the protected fields of
 * SendMailBase. It then calls the inherited SendMail method, which performs the send and returns
 * true, or false on any exception.
 */
using System.Net.Mail;
using BraroTro;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    public class SendMail : SendMailBase, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get
            {
                return "Sendet ein Mail, mit oder ohne Dateianhang";
            }
        }

        public string FunctionName
        {
            get
            {
                return "SendMail";
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "SendMail(MailAddress, Subject, MailText)", 
                                      "SendMail(MailAddress, Subject, MailText, Files)",
                                      "SendMail(MailAddress, Subject, MailText, Files, CCMailAddress)",
                                      "SendMail(MailAddress, Subject, MailText, Files, CCMailAddress, Priority[high,low,normal])",
                                      "SendMail(MailAddress, Subject, MailText, Files, CCMailAddress, Priority[high,low,normal], BCCMailAddress)"};
            }
        }

        #endregion

        public SendMail()
        {
            // Three required parameters (recipient, subject and text) plus up to four optional
            // ones.
            SetMinMaxParameterCount(3, 7);
        }

        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            mailAddress = GetString(Parameter[0]);
          
            subject = GetString(Parameter[1]);
            mailText = GetString(Parameter[2]);
            // Unlike SendMailFrom, the sender always comes from the settings.
            mailSender = WorkflowData.Settings.MailSender;
            // Reset on every call because the fields stay on the instance between executions.
            mailFiles = string.Empty;

            if (Parameter.Length > 3)
            {
                mailFiles = GetString(Parameter[3]);//Datei mit Pfad falls ein Anhang vorhanden ist
            }

            // Missing optional values become empty strings, so the base method never sees null
            // here. These three use ToString rather than GetString.
            ccMailAddress = Parameter.Length > 4 ? Parameter[4].ToString() : string.Empty;
            priority = Parameter.Length > 5 ? Parameter[5].ToString() : string.Empty;
            bccMailAddress = Parameter.Length > 6 ? Parameter[6].ToString() : string.Empty;

            // Resolves to the inherited SendMailBase.SendMail, which returns the Boolean result.
            return SendMail();
        }

        #endregion
    }
}
