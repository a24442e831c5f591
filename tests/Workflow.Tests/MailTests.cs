using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MimeKit;
using WorkflowCommon.SettingsForm;
using WorkflowData;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// E-mail against the servers of tests/setup-mail.sh (127.0.0.1 only): SendMail/SendMailFrom and the IMAP functions
    /// in worker scripts behind the licence gate, the workflow's error mail, and the settings panel's test mail.
    /// </summary>
    public class MailTests
    {
        // as tests/setup-mail.sh sets them up
        private const string Server = "127.0.0.1";
        private const int SmtpPort = 2525;
        private const int ClosedPort = 2526;
        private const string Received = "/srv/wfmail/smtp";
        private const int ImapPort = 1143;
        private const string ImapUser = "wfmail";
        private const string ImapPassword = "wfpass";

        private static string Local(string name) => Path.Combine(EngineTests.Folder, name);

        /// <summary>The settings that SendMail and the error mail read: the receiver, no login, no TLS.</summary>
        private static void SmtpSettings()
        {
            Settings.SmtpServer = Server;
            Settings.SmtpPort = SmtpPort.ToString();
            Settings.SmtpUserName = string.Empty;
            Settings.SmtpPassword = string.Empty;
            Settings.SmtpSSL = false;
            Settings.MailSender = "workflow@beispiel.ch";
        }

        /// <summary>The mails the receiver stored whose envelope names a recipient with the token, oldest first.</summary>
        private static List<MimeMessage> MailsTo(string token) =>
            Directory.GetFiles(Received, "*.eml").OrderBy(f => f).Select(f => MimeMessage.Load(f))
                .Where(m => m.Headers["X-Rcpt-To"].Contains(token)).ToList();

        private static string RunScript(string script)
        {
            EngineTests.Run(EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Mail", Script = script }));
            string result = Local("result.txt");
            return File.Exists(result) ? File.ReadAllText(result) : null;
        }

        private static string Token() => Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void SendMailAndSendMailFromDeliverSubjectBodyCopiesAndAttachment()
        {
            EngineTests.BehindLicenceGate();
            SmtpSettings();
            string t = Token();
            File.WriteAllText(Local("beilage.txt"), "Beilage " + t);
            string file = Local("beilage.txt").Replace("\\", "\\\\");
            string result = Local("result.txt").Replace("\\", "\\\\");
            RunScript($@"Declare r as String
r = SendMail(""an{t}@beispiel.ch; zwei{t}@beispiel.ch"", ""Betreff {t}"", ""Text eins"", ""{file}"", ""cc{t}@beispiel.ch"", ""high"", ""bcc{t}@beispiel.ch"")
r = r + "","" + SendMailFrom(""von{t}@beispiel.ch"", ""absender@beispiel.ch"", ""Zweiter {t}"", ""Text zwei"")
FileWriteText(""{result}"", r)");

            Assert.Equal("True,True", File.ReadAllText(Local("result.txt")));
            List<MimeMessage> mails = MailsTo(t);
            Assert.Equal(2, mails.Count);
            MimeMessage first = mails[0];
            Assert.Equal($"Betreff {t}", first.Subject);
            Assert.Equal("Text eins", first.TextBody.Trim());
            Assert.Equal("workflow@beispiel.ch", first.From.Mailboxes.Single().Address);
            Assert.Equal(new[] { $"an{t}@beispiel.ch", $"zwei{t}@beispiel.ch" }, first.To.Mailboxes.Select(m => m.Address));
            Assert.Equal($"cc{t}@beispiel.ch", first.Cc.Mailboxes.Single().Address);
            Assert.Empty(first.Bcc);
            Assert.Contains($"bcc{t}@beispiel.ch", first.Headers["X-Rcpt-To"]);
            Assert.Equal(MessagePriority.Urgent, first.Priority);
            MimePart attachment = first.Attachments.OfType<MimePart>().Single();
            Assert.Equal("beilage.txt", attachment.FileName);
            using (var content = new MemoryStream())
            {
                attachment.Content.DecodeTo(content);
                Assert.Equal("Beilage " + t, System.Text.Encoding.UTF8.GetString(content.ToArray()));
            }
            Assert.Equal($"Zweiter {t}", mails[1].Subject);
            Assert.Equal("absender@beispiel.ch", mails[1].From.Mailboxes.Single().Address);
            Assert.Equal("Text zwei", mails[1].TextBody.Trim());
        }

        [Fact]
        public void AWorkerFailingTheTwelfthTimeInARowSendsTheErrorMail()
        {
            EngineTests.BehindLicenceGate();
            SmtpSettings();
            string t = Token();
            Settings.MailAddress = $"admin{t}@beispiel.ch";
            // 11 failed runs before: the 12th makes FaultCount > 6 a hard error, and every 6th sends the mail
            var trigger = new Trigger { TriggerType = DataTypeEnum.Time, Title = "Stündlich", FaultCount = 11 };
            string file = EngineTests.SaveWorkflow(trigger, new Worker { Title = "Kaputt", Script = "Declare x as Integer\nx = GibtEsNicht(1)" });
            try
            {
                EngineTests.Run(file);
            }
            finally
            {
                Settings.MailAddress = string.Empty;
            }

            MimeMessage mail = MailsTo(t).Single();
            Assert.Equal($"Fehler in Workflow {file}", mail.Subject);
            Assert.Equal("workflow@beispiel.ch", mail.From.Mailboxes.Single().Address);
            Assert.Contains("Trigger:  Stündlich", mail.TextBody);
            Assert.Contains("12 mal nacheinander ein Fehler aufgetreten", mail.TextBody);
            Assert.Contains("-----------", mail.TextBody.Substring(mail.TextBody.IndexOf("Ereignisprotokoll:")));   // entries of the last minute
            Assert.Equal(12, WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single().FaultCount);
        }

        [Fact]
        public void TestmailOfTheSettingsPanelReachesTheReceiverAndAWrongPortShowsTheError()
        {
            Windows.Configure();
            string t = Token();
            using (var dialogs = new Windows.Dialogs())
            {
                frmSettings2 window = Windows.OpenSettings();
                Windows.Select(window, "EMail");
                Windows.Find<TextBox>(window, "txtMailSmtpServer").Text = Server;
                Windows.Find<TextBox>(window, "txtMailPort").Text = SmtpPort.ToString();
                Windows.Find<TextBox>(window, "txtMailUser").Text = string.Empty;
                Windows.Find<CheckBox>(window, "chkMailSSL").Checked = false;
                Windows.Find<TextBox>(window, "txtMailAddress").Text = $"test{t}@beispiel.ch";
                Windows.Find<TextBox>(window, "txtMailSender").Text = "workflow@beispiel.ch";
                var button = Windows.Find<Button>(window, "btnSendTestmail");
                button.PerformClick();
                Assert.Equal(new[] { "Mail erfolgreich gesendet" }, dialogs.Texts);

                Windows.Find<TextBox>(window, "txtMailPort").Text = ClosedPort.ToString();
                button.PerformClick();
                window.Close();
                Assert.Equal(2, dialogs.Texts.Count);
                Assert.Contains("refused", dialogs.Texts[1], StringComparison.OrdinalIgnoreCase);
            }

            MimeMessage mail = MailsTo(t).Single();
            Assert.Equal("Workflow Testmail", mail.Subject);
            Assert.Contains("alle Mail-Parameter korrekt erfasst", mail.TextBody);
        }

        /// <summary>The mailbox emptied and filled by APPEND: an unseen invoice with an attachment and an unseen newsletter.</summary>
        private static void FillMailbox(string t)
        {
            using (var client = new ImapClient())
            {
                client.Connect(Server, ImapPort, MailKit.Security.SecureSocketOptions.None);
                client.Authenticate(ImapUser, ImapPassword);
                foreach (IMailFolder folder in new[] { client.Inbox, client.GetFolder("Archiv") })
                {
                    folder.Open(FolderAccess.ReadWrite);
                    folder.AddFlags(folder.Search(SearchQuery.All), MessageFlags.Deleted, true);
                    folder.Expunge();
                }
                var invoice = new MimeMessage { Subject = $"Rechnung {t}" };
                invoice.From.Add(MailboxAddress.Parse("lieferant@beispiel.ch"));
                invoice.To.Add(MailboxAddress.Parse("eingang@beispiel.ch"));
                var body = new BodyBuilder { TextBody = "Anbei die Rechnung" };
                body.Attachments.Add("rechnung.txt", System.Text.Encoding.UTF8.GetBytes("Betrag 47.11"));
                invoice.Body = body.ToMessageBody();
                var news = new MimeMessage { Subject = "Newsletter", Body = new TextPart("plain") { Text = "Neuigkeiten" } };
                news.From.Add(MailboxAddress.Parse("news@beispiel.ch"));
                news.To.Add(MailboxAddress.Parse("eingang@beispiel.ch"));
                client.Inbox.Append(invoice);
                client.Inbox.Append(news);
                client.Disconnect(true);
            }
        }

        [Fact]
        public void ImapFunctionsReadFilterSaveMarkAndMoveMails()
        {
            EngineTests.BehindLicenceGate();
            string t = Token();
            FillMailbox(t);
            string login = $"\"{Server}\", {ImapPort}, \"{ImapUser}\", \"{ImapPassword}\", false";
            string saved = Local("anhang.txt").Replace("\\", "\\\\");
            string result = Local("result.txt").Replace("\\", "\\\\");
            string r = RunScript($@"Declare r as String
Declare f as XmlElement
Declare m as XmlElement
Declare l as XmlElementList
Declare uid as String
m = ImapGetMails({login})
r = MaxIndex(XmlGetElementList(m, ""Mail"")) + ""|""
f = XmlElementCreate(""Filter"")
XmlSetText(f, ""From"", ""lieferant"")
XmlSetText(f, ""Subject"", ""{t}"")
XmlSetText(f, ""Seen"", ""false"")
l = XmlGetElementList(ImapGetMails({login}, f), ""Mail"")
uid = XmlGetText(l[0], ""UID"")
r = r + MaxIndex(l) + ""|"" + XmlGetText(l[0], ""Subject"") + ""|"" + XmlGetText(l[0], ""From"") + ""|"" + XmlGetText(l[0], ""Body"") + ""|"" + XmlGetInnerText(XmlGetElement(l[0], ""Attachments"")) + ""|""
r = r + ImapSaveAttachement({login}, uid, ""rechnung.txt"", ""{saved}"") + ImapSaveAttachement({login}, uid, ""fehlt.txt"", ""{saved}.x"")
r = r + ImapMarkMailAsRead({login}, uid) + ""|""
r = r + MaxIndex(XmlGetElementList(ImapGetMails({login}), ""Mail"")) + ""|""
r = r + ImapMoveMailToFolder({login}, uid, ""Archiv"")
FileWriteText(""{result}"", r)");

            Assert.Equal($"1|0|Rechnung {t}|lieferant@beispiel.ch|Anbei die Rechnung|rechnung.txt|TrueFalseTrue|0|True", r);
            Assert.Equal("Betrag 47.11", File.ReadAllText(Local("anhang.txt")));
            using (var client = new ImapClient())
            {
                client.Connect(Server, ImapPort, MailKit.Security.SecureSocketOptions.None);
                client.Authenticate(ImapUser, ImapPassword);
                client.Inbox.Open(FolderAccess.ReadOnly);
                Assert.Equal(new[] { "Newsletter" }, client.Inbox.Fetch(0, -1, MessageSummaryItems.Envelope).Select(s => s.Envelope.Subject));
                IMailFolder archive = client.GetFolder("Archiv");
                archive.Open(FolderAccess.ReadOnly);
                IMessageSummary moved = archive.Fetch(0, -1, MessageSummaryItems.Envelope | MessageSummaryItems.Flags).Single();
                Assert.Equal($"Rechnung {t}", moved.Envelope.Subject);
                Assert.True(moved.Flags.Value.HasFlag(MessageFlags.Seen));
                client.Disconnect(true);
            }
        }
    }
}
