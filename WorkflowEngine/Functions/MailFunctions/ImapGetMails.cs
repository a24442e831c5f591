/*
 * Reads mails from an IMAP mailbox and returns them as an XML element tree. Execute converts five
 * or six parameters and passes an optional XML filter, or null, to Utility.ImapGetMails. Each
 * returned WFMailMessage becomes a Mail element under a single Root. Every Mail element has the
 * same fixed children for UID, message id, header fields, body, date, priority and importance. It
 * also has an Attachments element holding one Filename entry per attachment.
 */
using System;
using System.Collections.Generic;
using BraroTro;
using System.Xml;

namespace WorkflowEngineNS.Functions.MailFunctions
{
    class ImapGetMails : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string FunctionName
        {
            get
            {
                return "ImapGetMails";
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.XmlElement;
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "ImapGetMails(ImapServer, Port, Username, Password, UseSSL)", "ImapGetMails(ImapServer, Port, Username, Password, UseSSL, xmlFilter)" };
            }
        }

        public string Description
        {
            get
            {
                return "Liest Mails mittels Imap von einer Mailbox. Wird kein Filter angegeben, dann werden nur die neuen Mails ausgelesen.";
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

        public ImapGetMails()
        {
            // Five parameters without a filter, six with one.
            SetMinMaxParameterCount(5, 6);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string server = GetString(Parameter[0]);
            int port = GetInteger(Parameter[1]);
            string username = GetString(Parameter[2]);
            string password = GetString(Parameter[3]);
            bool useSSL = GetBoolean(Parameter[4]);

            // Without a sixth parameter the filter is null; what Utility.ImapGetMails then selects
            // is decided there.
            XmlElement xmlElement = Parameter.Length > 5 ? GetXmlElement(Parameter[5]) : null;

            List<WFMailMessage> mailMessages = Utility.ImapGetMails(server, port, username, password, useSSL, xmlElement);

            XmlDocument xmlDoc = new XmlDocument();
            // A bare root with no XML declaration makes xmlDoc.FirstChild below the Root element
            // itself.
            xmlDoc.LoadXml("<Root />");

            // An empty list yields just an empty Root element.
            foreach (WFMailMessage wfMail in mailMessages)
            {
                // Elements are created with an empty namespace URI, so the output carries no
                // namespaces.
                XmlNode mailNode = xmlDoc.CreateNode(XmlNodeType.Element, "Mail", string.Empty);
                xmlDoc.FirstChild.AppendChild(mailNode);

                XmlNode valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "UID", string.Empty);
                valueNode.InnerText = wfMail.Uid;
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "MessageId", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.MessageId;
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Subject", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.Subject;
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "From", string.Empty);
                // The address fields are written as the ToString text of their objects.
                valueNode.InnerText = wfMail.MailMessage.From.ToString();
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "To", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.To.ToString();
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Cc", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.Cc.ToString();
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Bcc", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.Bcc.ToString();
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Body", string.Empty);
                // The plain-text body is preferred; the HTML body is converted to plain text only
                // when the text body is null.
                valueNode.InnerText = wfMail.MailMessage.TextBody != null ? wfMail.MailMessage.TextBody : Utility.ConvertHtmlToPlainText(wfMail.MailMessage.HtmlBody);
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Date", string.Empty);
                // XmlConvert in local mode renders the timestamp as an ISO 8601 string in local
                // time with its offset.
                valueNode.InnerText = XmlConvert.ToString(wfMail.MailMessage.Date.DateTime, XmlDateTimeSerializationMode.Local);
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Priority", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.Priority.ToString();
                mailNode.AppendChild(valueNode);

                valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Importance", string.Empty);
                valueNode.InnerText = wfMail.MailMessage.Importance.ToString();
                mailNode.AppendChild(valueNode);

                // The Attachments element is added for every mail, even one without attachments,
                // so consumers can rely on it being there.
                XmlNode attachNode = xmlDoc.CreateNode(XmlNodeType.Element, "Attachments", string.Empty);
                mailNode.AppendChild(attachNode);

                if (wfMail.MailMessage.Attachments != null)
                {
                    foreach (var entity in wfMail.MailMessage.Attachments)
                    {
                        XmlNode attachmentNode = xmlDoc.CreateNode(XmlNodeType.Element, "Attachment", string.Empty);
                        attachNode.AppendChild(attachmentNode);

                        valueNode = xmlDoc.CreateNode(XmlNodeType.Element, "Filename", string.Empty);
                        // The name comes from the content-type name, else the content-disposition
                        // file name, else the content id; if all three are null the Filename
                        // element stays empty.
                        if (entity.ContentType != null)
                        {
                            valueNode.InnerText = entity.ContentType.Name;
                        }
                        else if (entity.ContentDisposition != null)
                        {
                            valueNode.InnerText = entity.ContentDisposition.FileName;
                        }
                        else if (entity.ContentId != null)
                        {
                            valueNode.InnerText = entity.ContentId;
                        }
                        
                        attachmentNode.AppendChild(valueNode);
                    }
                }
            }

            return xmlDoc.DocumentElement;
        }
    }
}
