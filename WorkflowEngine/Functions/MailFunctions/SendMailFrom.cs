/*
 * Sends a mail with a sender address chosen by the caller. It works like SendMail but takes the
 * sender as the second parameter, so every later parameter sits one position further right.
 * Execute fills the SendMailBase fields and calls the inherited SendMail, which returns false on
 * any failure. ValidDate overrides the base DateTime.MinValue with a fixed date.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    public class SendMailFrom: SendMailBase, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get
            {
                return "Sendet ein Mail mit einer beliebigen Absender Adresse";
            }
        }

        public string FunctionName
        {
            get
            {
                return "SendMailFrom";
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "SendMailFrom(MailAddress, Sender, Subject, MailText)",  
                                      "SendMailFrom(MailAddress, Sender, Subject, MailText, Files)",
                                      "SendMailFrom(MailAddress, Sender, Subject, MailText, Files, CCMailAddress)",
                                      "SendMailFrom(MailAddress, Sender, Subject, MailText, Files, CCMailAddress, Priority[high,low,normal])",
                                      "SendMailFrom(MailAddress, Sender, Subject, MailText, Files, CCMailAddress, Priority[high,low,normal], BCCMailAddress)" };
            }
        }

        #endregion

        #region IWorkflowFunction Members

        public override DateTime ValidDate
        {
            get
            {
                return new DateTime(2015,07,1);
            }
        }

        #endregion

        public SendMailFrom()
        {
            // Four required parameters (recipient, sender, subject and text) plus up to four
            // optional ones, one more at each bound than SendMail.
            SetMinMaxParameterCount(4, 8);
        }

        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            mailAddress = GetString(Parameter[0]);
            // This caller-supplied sender takes the place of WorkflowData.Settings.MailSender,
            // which SendMail uses.
            mailSender = GetString(Parameter[1]);
            subject = GetString(Parameter[2]);
            mailText = GetString(Parameter[3]);
            // Reset on each call because the field lives on the instance.
            mailFiles = string.Empty;

            if (Parameter.Length > 4)
            {
                mailFiles = GetString(Parameter[4]);//Datei mit Pfad falls ein Anhang vorhanden ist
            }

            // CC is at position 5, priority at 6 and BCC at 7. Absent values become empty strings
            // so that SendMailBase can call Replace on them.
            ccMailAddress = Parameter.Length > 5 ? Parameter[5].ToString() : string.Empty;
            priority = Parameter.Length > 6 ? Parameter[6].ToString() : string.Empty;
            bccMailAddress = Parameter.Length > 7 ? Parameter[7].ToString() : string.Empty;

            // Calls the inherited SendMailBase.SendMail.
            return SendMail();
        }

        #endregion
    }
}
