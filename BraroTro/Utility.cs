using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Search;
using MailKit.Security;
using Microsoft.Win32;
using MimeKit;
using UniqueId = MailKit.UniqueId;

namespace BraroTro
{
    /// <summary>
    /// Allgemeine Hilfsfunktionen: Protokoll, Meldungen, Registry, XML, Verschlüsselung, Dateien, Umwandlungen und Mail
    /// </summary>
    public static class Utility
    {
        public enum RegistryRootKeys
        {
            HKEY_CLASSES_ROOT,
            HKEY_CURRENT_USER,
            HKEY_LOCAL_MACHINE,
            HKEY_USERS,
            HKEY_CURRENT_CONFIG
        }

        public enum LogTypeEnum
        {
            Message, Info, Warning, Error, Debug,
            DebugLog, WarningLog, ErrorLog
        }

        /// <summary>
        /// Ereignis-IDs im Ereignisprotokoll; die Zahl im Namen ist der Wert
        /// </summary>
        public enum EventIdEnum
        {
            None = 0,
            Default = 1000, AdvertProcessList, AllgemeinerFehler, DeEntlDatEx, DebugInitialisation, DebugLogArchivePath,
            DebugMeldFenster, DebugPrint, DebugTaskAction, DebugTaskQuery, DebugTransform, EntSvDatenEx,
            ErrorApplication, ErrorExceptionThrown, ErrorGeneral, ErrorMandPath, ErrorMeldFenster, ErrorPrintTimeout,
            ErrorProcessKill, ErrorRelease, ErrorTask, Error_FTP, Error_FileDelete, Error_FileDownload, Error_FileUpload,
            Error_Standard, FC_SqlDB, FTPClientWCF, Im_UserVariable, Info_FileDownloaded, Info_FileStartDownload,
            Info_FileStartUpload, Info_FileUploadSuccesfull, Info_Standard, LoadPlugins, LoadPluginsFromDirectory, LogError,
            LogExpertOutputLevel4, Not_Implemented, OTHER_ERROR, RunFunction_UpdateRecord, SaveImage, Serial,
            SetValueMethod, StateSaveError, TriggerProcess, UserError, WF_EngineFunctions, WF_EngineInfoAndWarning,
            WF_LICENSE, WF_LoadPlugins, WF_PluginLicense, WarningConnectionTimeout, WarningProcessKilled,
            WorkflowEngineFunctions, WorkflowSaveError, WorkflowTestError,
            WorkflowActive14 = 14, DataIO601 = 601, Licens618 = 618,
            Event10000 = 10000, Event0000Reserved10000 = 10000, Event0000Reserved10001 = 10001, Event0000Reserved10002 = 10002,
            Event0000Reserved10003 = 10003, OtherMesg10004 = 10004, WorkflowCanceled10005 = 10005, RestartH10006 = 10006,
            WorkflowStart10007 = 10007, Event0000Reserved10016 = 10016, InitCompany10022 = 10022, ServiceLifeSign10030 = 10030,
            FormStart10031 = 10031,
            Event20000Reserved20000 = 20000, WorkflowNoExecute20000 = 20000, StartStop20002 = 20002, Event20004BreakWithWarning = 20004,
            ErrorComActivTimeOut20007 = 20007, BusinessObjecsErrors20008 = 20008, ErrorComActivTimeOut20011 = 20011,
            ErrorComActivTimeOut20012 = 20012, BusinessObjecsErrors20014 = 20014,
            Event30000DeveloperInfo = 30000, MainError30000 = 30000, Warning_30000 = 30000, WorkflowEngine30000 = 30000,
            Event30001EngineError = 30001, Event30002TriggerAborted = 30002, ErrorStartWorkflow30002 = 30002, Event30004COMError = 30004,
            Event30007ThreadAborted = 30007, Event30008DataProcessingError = 30008, Event30013SendingMailFailed = 30013,
            MainSapOverAxapta30016 = 30016, OtherErrors30020 = 30020, WorkflowEngine30037 = 30037
        }

        /// <summary>
        /// Unterordner des Temp-Verzeichnisses, in den Plugins heruntergeladen und .delete Dateien geschrieben werden
        /// </summary>
        public static string PluginDownloadFolder = "WorkflowPluginDownload";

        private const string EventLogSource = "Workflow+";
        private const string EventLogName = "Application";
        private const string EasyKey = "smzKPYklF1e8/p3atu3Z5lPve27cP3vT";
        private const string EasyIv = "K+XhOy50gPI=";

        /// <summary>
        /// Das Programm läuft unter Mono (nicht unter dem .NET Framework von Windows)
        /// </summary>
        public static bool IsMono => Type.GetType("Mono.Runtime") != null;

        static Utility()
        {
            // Mono schreibt das Ereignisprotokoll nur mit MONO_EVENTLOG_TYPE; sonst wird es verworfen
            if (IsMono && Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE") == null)
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Workflow+", "EventLog");
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + path);
            }
        }

        #region Protokoll

        public static void LogError(Exception ex, string Text, EventIdEnum EventId = EventIdEnum.Error_Standard)
        {
            LogMessage(ex, Text, LogTypeEnum.Error, EventId);
        }

        public static void LogMessage(string Text, LogTypeEnum LogType, EventIdEnum EventId)
        {
            LogMessage(null, Text, LogType, EventId);
        }

        public static void LogMessage(Exception ex, string Text, LogTypeEnum LogType = LogTypeEnum.Message, EventIdEnum EventId = EventIdEnum.Info_Standard)
        {
            string message = Text ?? string.Empty;
            if (ex != null)
            {
                message += (message == string.Empty ? string.Empty : "\r\n\r\n") + ex;
            }

            EventLogEntryType entryType;
            switch (LogType)
            {
                case LogTypeEnum.Error:
                case LogTypeEnum.ErrorLog:
                    entryType = EventLogEntryType.Error;
                    break;
                case LogTypeEnum.Warning:
                case LogTypeEnum.WarningLog:
                    entryType = EventLogEntryType.Warning;
                    break;
                default:
                    entryType = EventLogEntryType.Information;
                    break;
            }

            try
            {
                if (!EventLog.SourceExists(EventLogSource))
                {
                    EventLog.CreateEventSource(EventLogSource, EventLogName);
                }
                EventLog.WriteEntry(EventLogSource, message, entryType, (int)EventId & 0xFFFF);
            }
            catch (Exception logEx)
            {
                Trace.WriteLine($"{entryType}: {message} ({logEx.Message})");
            }
        }

        /// <summary>
        /// Einträge von Workflow+ im Ereignisprotokoll zwischen DateFrom und DateTo, die neuesten zuerst
        /// </summary>
        public static IEnumerable<BpInterfaceEventLog> GetEventLogEntries(DateTime DateTo, string Filter, DateTime DateFrom)
        {
            var entries = new List<BpInterfaceEventLog>();
            if (!EventLog.SourceExists(EventLogSource))
            {
                return entries;
            }

            using (var log = new EventLog(EventLogName))
            {
                int count = log.Entries.Count;
                for (int i = count - 1; i >= 0; i--)   // von hinten: das Protokoll ist chronologisch
                {
                    EventLogEntry entry;
                    try
                    {
                        entry = log.Entries[i];
                    }
                    catch (FormatException)
                    {
                        continue;   // ein Eintrag, den ein anderer Prozess gerade schreibt
                    }
                    if (entry.TimeGenerated < DateFrom) break;
                    if (entry.Source == EventLogSource && entry.TimeGenerated >= DateFrom && entry.TimeGenerated <= DateTo
                        && (string.IsNullOrEmpty(Filter) || entry.Message.ContainsIgnoreCase(Filter)))
                    {
                        entries.Add(new BpInterfaceEventLog(entry));
                    }
                }
            }
            return entries.OrderByDescending(x => x.TimeGenerated).ThenByDescending(x => x.Index);
        }

        #endregion Protokoll

        #region Meldungen

        public static DialogResult ShowError(Exception ex, string Text, EventIdEnum EventId = EventIdEnum.ErrorGeneral)
        {
            LogError(ex, Text, EventId);
            string message = Text == string.Empty ? ex?.Message : Text + (ex != null ? "\r\n\r\n" + ex.Message : string.Empty);
            return MessageBox.Show(message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowMessage(string Text, string Caption, MessageBoxIcon Icon)
        {
            return MessageBox.Show(Text, Caption, MessageBoxButtons.OK, Icon);
        }

        public static DialogResult ShowInfo(string Text, string Caption)
        {
            return ShowMessage(Text, Caption, MessageBoxIcon.Information);
        }

        public static bool AskUserSayYes(string Text, string Caption)
        {
            return MessageBox.Show(Text, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static bool AskForDelete(string Text)
        {
            return MessageBox.Show(Text, "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        #endregion Meldungen

        #region Registry

        private static RegistryKey GetRootKey(RegistryRootKeys RootKey)
        {
            switch (RootKey)
            {
                case RegistryRootKeys.HKEY_CLASSES_ROOT: return Registry.ClassesRoot;
                case RegistryRootKeys.HKEY_CURRENT_USER: return Registry.CurrentUser;
                case RegistryRootKeys.HKEY_USERS: return Registry.Users;
                case RegistryRootKeys.HKEY_CURRENT_CONFIG: return Registry.CurrentConfig;
                default: return Registry.LocalMachine;
            }
        }

        public static object ReadRegistryValue(RegistryRootKeys RootKey, string KeyPath, string ValueName, object DefaultValue)
        {
            using (RegistryKey key = GetRootKey(RootKey).OpenSubKey(KeyPath))
            {
                return key?.GetValue(ValueName, DefaultValue) ?? DefaultValue;
            }
        }

        public static void WriteRegistryValue(RegistryRootKeys RootKey, string KeyPath, string ValueName, object Value)
        {
            using (RegistryKey key = GetRootKey(RootKey).CreateSubKey(KeyPath))
            {
                key.SetValue(ValueName, Value ?? string.Empty);
            }
        }

        #endregion Registry

        #region XML

        public static string SerializeObject(object Data)
        {
            var serializer = new XmlSerializer(Data.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, Data);
                return writer.ToString();
            }
        }

        public static object DeserializeObject(string Xml, Type ObjectType)
        {
            if (string.IsNullOrEmpty(Xml)) return null;
            var serializer = new XmlSerializer(ObjectType);
            using (var reader = new StringReader(Xml))
            {
                return serializer.Deserialize(reader);
            }
        }

        public static void SaveXML(string Filename, object Data)
        {
            var serializer = new XmlSerializer(Data.GetType());
            using (var writer = new StreamWriter(Filename, false, Encoding.UTF8))
            {
                serializer.Serialize(writer, Data);
            }
        }

        public static object LoadXML(string Filename, Type ObjectType)
        {
            var serializer = new XmlSerializer(ObjectType);
            using (var stream = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return serializer.Deserialize(stream);
            }
        }

        public static string XmlRemoveInvalidCharacters(string Xml)
        {
            if (string.IsNullOrEmpty(Xml)) return Xml;
            return new string(Xml.Where(XmlConvert.IsXmlChar).ToArray());
        }

        #endregion XML

        #region Verschlüsselung

        public static string EasyEncrypt(string Text)
        {
            if (string.IsNullOrEmpty(Text)) return string.Empty;
            return CustomEncryption.Encrypt(Text, EasyKey, EasyIv);
        }

        public static string EasyDecrypt(string Text)
        {
            if (string.IsNullOrEmpty(Text)) return string.Empty;
            return CustomEncryption.Decrypt(Text, EasyKey, EasyIv);
        }

        /// <summary>
        /// MD5 Hash als Hex-String
        /// </summary>
        public static string CreateHash(byte[] Data)
        {
            if (Data == null) return string.Empty;
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Data).Select(b => b.ToString("x2")));
            }
        }

        public static string GetFileHash(string Filename)
        {
            return CreateHash(File.ReadAllBytes(Filename));
        }

        public static string GetUniqueString()
        {
            return Guid.NewGuid().ToString("N");
        }

        #endregion Verschlüsselung

        #region Dateien

        public static List<string> LoadFiles(string Directory, string Pattern)
        {
            if (!System.IO.Directory.Exists(Directory)) return new List<string>();
            return System.IO.Directory.GetFiles(Directory, Pattern).Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Kopiert alle Dateien und Unterverzeichnisse von SourceFolder nach TargetFolder
        /// </summary>
        public static void CopyFiles(string SourceFolder, string TargetFolder, bool Overwrite)
        {
            System.IO.Directory.CreateDirectory(TargetFolder);
            foreach (string file in System.IO.Directory.GetFiles(SourceFolder))
            {
                File.Copy(file, Path.Combine(TargetFolder, Path.GetFileName(file)), Overwrite);
            }
            foreach (string folder in System.IO.Directory.GetDirectories(SourceFolder))
            {
                CopyFiles(folder, Path.Combine(TargetFolder, Path.GetFileName(folder)), Overwrite);
            }
        }

        /// <summary>
        /// Löscht die Dateien, auf die der Pfad mit Platzhaltern passt, die älter als Minutes sind
        /// </summary>
        public static void DeleteOldFiles(string PathWithWildcard, int Minutes)
        {
            string folder = Path.GetDirectoryName(PathWithWildcard);
            if (string.IsNullOrEmpty(folder) || !System.IO.Directory.Exists(folder)) return;

            foreach (string file in System.IO.Directory.GetFiles(folder, Path.GetFileName(PathWithWildcard)))
            {
                try
                {
                    if (File.GetLastWriteTime(file) < DateTime.Now.AddMinutes(-Minutes))
                    {
                        File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex, $"Datei konnte nicht gelöscht werden: {file}", EventIdEnum.Error_FileDelete);
                }
            }
        }

        /// <summary>
        /// Löscht die Dateien im Temp-Verzeichnis von Workflow+, die älter als Hours Stunden sind
        /// </summary>
        public static void DeleteTempFiles(int Hours)
        {
            DeleteOldFiles(Path.Combine(GetTempFolder(), "*"), Hours * 60);
        }

        public static string GetTempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Workflow+");
            System.IO.Directory.CreateDirectory(folder);
            return folder;
        }

        public static string GetBase64StringFromImage(string Filename)
        {
            return Convert.ToBase64String(File.ReadAllBytes(Filename));
        }

        public static Font GetFontFromString(string FontText)
        {
            if (string.IsNullOrEmpty(FontText)) return Control.DefaultFont;
            return (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(FontText);
        }

        /// <summary>
        /// Zeitpunkt, an dem das System zuletzt heruntergefahren (und neu gestartet) wurde
        /// </summary>
        public static DateTime GetLastSystemShutdown()
        {
            return DateTime.Now.AddMilliseconds(-(uint)Environment.TickCount);
        }

        #endregion Dateien

        #region Umwandlungen

        public static string GetString(object Value)
        {
            if (Value == null || Value is DBNull) return string.Empty;
            if (Value is decimal || Value is double || Value is float) return Convert.ToString(Value, CultureInfo.CurrentCulture);
            return Value.ToString();
        }

        public static bool GetBoolean(object Value)
        {
            if (Value == null || Value is DBNull) return false;
            if (Value is bool b) return b;
            if (Value is string s) return s.Trim().GetBoolean();
            try
            {
                return Convert.ToDecimal(Value) != 0;
            }
            catch
            {
                return false;
            }
        }

        public static DateTime GetDateTime(object Value)
        {
            if (Value == null || Value is DBNull) return DateTime.MinValue;
            if (Value is DateTime d) return d;
            return TryGetDateTime(Value.ToString().Trim(), out d) ? d : DateTime.MinValue;
        }

        /// <summary>
        /// Datum aus einem Text: in der aktuellen Kultur, deutsch oder invariant geschrieben
        /// </summary>
        public static bool TryGetDateTime(string Text, out DateTime Value)
        {
            return DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.None, out Value)
                || DateTime.TryParse(Text, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out Value)
                || DateTime.TryParse(Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out Value);
        }

        public static int GetInteger(object Value)
        {
            return GetInteger(Value, 0);
        }

        public static int GetInteger(object Value, int DefaultValue)
        {
            if (Value == null || Value is DBNull) return DefaultValue;
            if (Value is int i) return i;
            if (Value is bool b) return b ? 1 : 0;
            string s = Value.ToString().Trim();
            if (s == string.Empty) return DefaultValue;
            if (int.TryParse(s, out i)) return i;
            decimal? d = GetDecimalNullable(Value);
            return d.HasValue ? (int)Math.Round(d.Value, MidpointRounding.AwayFromZero) : DefaultValue;
        }

        public static decimal GetDecimal(object Value)
        {
            return GetDecimalNullable(Value) ?? 0M;
        }

        public static decimal? GetDecimalNullable(object Value)
        {
            if (Value == null || Value is DBNull) return null;
            if (Value is bool b) return b ? 1 : 0;
            if (Value is IConvertible && !(Value is string) && !(Value is DateTime)) return Convert.ToDecimal(Value);
            string s = Value.ToString().Trim();
            if (s == string.Empty || !s.IsDecimal()) return null;
            return s.GetDecimal();
        }

        /// <summary>
        /// Ersetzt alle Zeichen zwischen FromAscii und ToAscii durch Replacement
        /// </summary>
        public static string RemoveChar(string Text, int FromAscii, int ToAscii, string Replacement)
        {
            if (string.IsNullOrEmpty(Text)) return Text;
            var sb = new StringBuilder(Text.Length);
            foreach (char c in Text)
            {
                if (c >= FromAscii && c <= ToAscii) sb.Append(Replacement);
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string ConvertHtmlToPlainText(string Html)
        {
            if (string.IsNullOrEmpty(Html)) return string.Empty;
            string text = Regex.Replace(Html, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>|</tr>|</li>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }

        /// <summary>
        /// Name der ersten Tabelle nach FROM in einer SQL-Abfrage
        /// </summary>
        public static string SqlGetTableName(string Sql)
        {
            Match m = Regex.Match(Sql ?? string.Empty, @"\bfrom\s+([\[\]\w\.""]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : string.Empty;
        }

        #endregion Umwandlungen

        #region Mail

        public static void SendMail(string MailAddress, string Subject, string MailText, string MailSender, string UserName, string Password,
            int Port, string SmtpServer, bool UseSSL, string Files, string CcMailAddress, string Priority = "", string BccMailAddress = "")
        {
            var message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(MailSender));
            message.To.AddRange(InternetAddressList.Parse(MailAddress.Replace(';', ',')));
            if (!string.IsNullOrEmpty(CcMailAddress)) message.Cc.AddRange(InternetAddressList.Parse(CcMailAddress.Replace(';', ',')));
            if (!string.IsNullOrEmpty(BccMailAddress)) message.Bcc.AddRange(InternetAddressList.Parse(BccMailAddress.Replace(';', ',')));
            message.Subject = Subject;

            switch ((Priority ?? string.Empty).ToLower())
            {
                case "high": message.Priority = MessagePriority.Urgent; break;
                case "low": message.Priority = MessagePriority.NonUrgent; break;
            }

            var body = new BodyBuilder { TextBody = MailText };
            foreach (string file in (Files ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                body.Attachments.Add(file.Trim());
            }
            message.Body = body.ToMessageBody();

            using (var client = new SmtpClient())
            {
                client.Connect(SmtpServer, Port, UseSSL ? SecureSocketOptions.Auto : SecureSocketOptions.None);
                if (!string.IsNullOrEmpty(UserName))
                {
                    client.Authenticate(UserName, Password);
                }
                client.Send(message);
                client.Disconnect(true);
            }
        }

        private static ImapClient ImapConnect(string Server, int Port, string UserName, string Password, bool UseSSL)
        {
            var client = new ImapClient();
            client.Connect(Server, Port, UseSSL ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            client.Authenticate(UserName, Password);
            client.Inbox.Open(FolderAccess.ReadWrite);
            return client;
        }

        /// <summary>
        /// Liest die Mails des Posteingangs; ohne Filter nur die ungelesenen.
        /// Filter: Elemente From, To, Subject, Body, Since, Before, Seen
        /// </summary>
        public static List<WFMailMessage> ImapGetMails(string Server, int Port, string UserName, string Password, bool UseSSL, XmlElement Filter)
        {
            SearchQuery query = Filter == null ? SearchQuery.NotSeen : SearchQuery.All;
            if (Filter != null)
            {
                foreach (XmlElement element in Filter.ChildNodes.OfType<XmlElement>())
                {
                    string value = element.InnerText;
                    switch (element.Name.ToLower())
                    {
                        case "from": query = query.And(SearchQuery.FromContains(value)); break;
                        case "to": query = query.And(SearchQuery.ToContains(value)); break;
                        case "subject": query = query.And(SearchQuery.SubjectContains(value)); break;
                        case "body": query = query.And(SearchQuery.BodyContains(value)); break;
                        case "since": query = query.And(SearchQuery.DeliveredAfter(GetDateTime(value).AddDays(-1))); break;
                        case "before": query = query.And(SearchQuery.DeliveredBefore(GetDateTime(value))); break;
                        case "seen": query = query.And(value.GetBoolean() ? SearchQuery.Seen : SearchQuery.NotSeen); break;
                    }
                }
            }

            var mails = new List<WFMailMessage>();
            using (var client = ImapConnect(Server, Port, UserName, Password, UseSSL))
            {
                foreach (UniqueId uid in client.Inbox.Search(query))
                {
                    mails.Add(new WFMailMessage(client.Inbox.GetMessage(uid), uid.ToString()));
                }
                client.Disconnect(true);
            }
            return mails;
        }

        public static bool ImapMarkMailAsRead(string Server, int Port, string UserName, string Password, bool UseSSL, string Uid)
        {
            using (var client = ImapConnect(Server, Port, UserName, Password, UseSSL))
            {
                client.Inbox.AddFlags(UniqueId.Parse(Uid), MessageFlags.Seen, true);
                client.Disconnect(true);
            }
            return true;
        }

        public static bool ImapMoveTo(string Server, int Port, string UserName, string Password, bool UseSSL, string Uid, string FolderName)
        {
            using (var client = ImapConnect(Server, Port, UserName, Password, UseSSL))
            {
                IMailFolder folder = client.GetFolder(client.PersonalNamespaces[0]).GetSubfolder(FolderName);
                client.Inbox.MoveTo(UniqueId.Parse(Uid), folder);
                client.Disconnect(true);
            }
            return true;
        }

        /// <summary>
        /// Speichert den Anhang Filename des Mails Uid in TargetFile
        /// </summary>
        public static bool ImapSaveAttachement(string Server, int Port, string UserName, string Password, bool UseSSL, string Uid, string Filename, string TargetFile)
        {
            using (var client = ImapConnect(Server, Port, UserName, Password, UseSSL))
            {
                MimeMessage message = client.Inbox.GetMessage(UniqueId.Parse(Uid));
                MimePart attachment = message.Attachments.OfType<MimePart>().FirstOrDefault(x => x.FileName == Filename);
                client.Disconnect(true);
                if (attachment == null) return false;

                using (var stream = File.Create(TargetFile))
                {
                    attachment.Content.DecodeTo(stream);
                }
            }
            return true;
        }

        #endregion Mail
    }
}
