/*
 * Holds process-wide configuration as static members: account, directory, timing, license, mail,
 * update and connection values. Nothing in this class loads them; they hold whatever callers
 * assign. Helpers build file paths from WorkingDirectory for the table list, the mobile device
 * list and the group list, most of them returning an empty string when no directory is set.
 * LicenseKeyMain picks the main license key based on WorkflowModule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BraroTro;

namespace WorkflowData
{
    public class Settings
    {
        #region enum

        /// <summary>
        /// The kind of program this process runs as. In this class it only affects LicenseKeyMain.
        /// </summary>
        public enum WorkflowModuleEnum
        {
            Designer,
            Engine,
            Workform,
            WebApi,
            MobileForms,
            Runtime
        }

        #endregion

        #region __________public vars

        /// <summary>
        /// Starts as Designer in every process until a host assigns another module.
        /// </summary>
        public static WorkflowModuleEnum WorkflowModule = WorkflowModuleEnum.Designer;

        public static string BPCompanyName { get; set; }
        public static string BPClientName { get; set; }
        public static string BPLoginName { get; set; }
        public static string BPPassword { get; set; }
        public static string WorkingDirectory { get; set; }
        public static string ServerName { get; set; }
        public static string ServiceName { get; set; }
        public static int MessageServerPort { get; set; }
        public static int SoftErrorDelay { get; set; }              // Wartezeit bei geringem Fehler
        public static int HardErrorDelay { get; set; }              // Wartezeit bei mittlerem Fehler
        public static int RequestRetryCount { get; set; }           // Anzahl Retries nach einem Fehler
        public static int ComAktivTimeout { get; set; }             // Com Objekte, die länger nicht benutzt wurden werden zerstört
        public static bool SetArbeitsdatum { get; set; }            // true:Vor dem Rechnungsexport wird das Arbeitsdatum gesetzt, False: es wird das aktuelle Systemdatum verwendet
        public static bool SetArbeitsdatumMonatswechsel { get; set; } // Vor dem Rechnungsexport wird das Arbeitsdatum gesetzt
        public static int ResetComMin { get; set; }                 // Bereich, in dem ein COM Objekt nach der Verwendung wieder zerstört wird
        public static int ResetComMax { get; set; }                 // Bereich, in dem ein COM Objekt nach der Verwendung wieder zerstört wird
        public static int ServiceLifeSignIntervalSec { get; set; }  // Zeit in Sekunde, in der der Dienst ein Lebenssignal an m_engine sendet
        public static int PrintQueueTimeoutSec { get; set; }        // Zeit in Sekunden, ab der passiv gesetzte Druckmaschinen wieder aktiviert werden.
        /// <summary>
        /// Starts at 1; every other int setting here starts at 0.
        /// </summary>
        public static int MaxPrintComObjects { get; set; } = 1;     // Maximale Anzahl von passiven PrintObjekten

        public static int WorkformHideToolbar { get; set; }         // Wenn 1 Menü und Sidebar ausblenden
        public static int WorkformHideMenu { get; set; }            // Wenn 1 Menü ausblenden
        public static int WorkformMenuSmallButtons { get; set; }    // Wenn > 0 Buttons kleiner darstellen

        public static string LicenseKey { get; set; }
        public static string LicenseKeyF { get; set; }
        public static string LicenseKeyD { get; set; }
        /// <summary>
        /// LicenseKeyF is used only when running as Workform; in any other module keyF stays empty
        /// and LicenseKey is returned as it is.
        /// </summary>
        public static string LicenseKeyMain
        {
            get
            {
                string key = LicenseKey;
                string keyF = string.Empty;
                if (WorkflowModule == WorkflowModuleEnum.Workform && LicenseKeyF != null)
                    keyF = LicenseKeyF;

                // When both keys are present, LicenseKey is decoded against BPCompanyName and kept
                // only if its type is DataSynchro or eSynK. Example: a Workform process whose
                // LicenseKey has another type, with LicenseKeyF set, gets LicenseKeyF.
                if (key != string.Empty && keyF != string.Empty)
                {
                    Decryption d = new Decryption();
                    d.CheckLizenseKey(key, Settings.BPCompanyName);
                    if (d.LicenseTypeE == Decryption.LicenseTypeEnum.DataSynchro || d.LicenseTypeE == Decryption.LicenseTypeEnum.eSynK)
                        return key;
                    else                    
                        return keyF;
                }
                
                // With only one key present that key is returned; with both empty the result is
                // empty.
                if (key != string.Empty)
                    return key;
                else
                    return keyF;
            }
        }
        public static string LicenseKeyMF { get; set; }

        public static string SmtpServer { get; set; }
        public static string SmtpPort { get; set; }
        public static bool SmtpSSL { get; set; }
        public static string SmtpUserName { get; set; }
        public static string SmtpPassword { get; set; }
        public static string MailAddress { get; set; }
        public static string MailSender { get; set; }

        public static DateTime UpdateCheckDate { get; set; }
        public static Version UpdateVersion { get; set; }
        public static string UpdateStatus { get; set; }

        /// <summary>
        /// WorkingDirectory with a trailing separator added only when missing: C:\Work becomes
        /// C:\Work\ and C:\Work\ stays as it is.
        /// </summary>
        public static string WorkingDirectoryBS
        {
            get
            {
                string wd = WorkingDirectory;
                if (!wd.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    wd += Path.DirectorySeparatorChar;
                return wd;
            }
        }

        public static string TableXmlFile()
        {
            return TableXmlFile(string.Empty);
        }

        /// <summary>
        /// Builds "&lt;dir&gt;\tables.xml", or "&lt;dir&gt;\tables_&lt;name&gt;.xml" for a named
        /// connection; for example "Sql1" gives C:\Work\tables_Sql1.xml. Returns an empty string
        /// when no working directory is set.
        /// </summary>
        public static string TableXmlFile(string ConnectionName)
        {
            if (WorkingDirectory == string.Empty)
                return string.Empty;

            string tablexml = WorkingDirectory;
            if (!tablexml.EndsWith(Path.DirectorySeparatorChar.ToString()))
                tablexml += Path.DirectorySeparatorChar;

            tablexml += "tables";
            if (ConnectionName != string.Empty)
                tablexml = tablexml + "_" + ConnectionName;
            
            tablexml += ".xml";
            return tablexml;
        }

        public static bool LogAllMessages { get; set; }
        public static bool UseUserAuthentication { get; set; }

        public static string PluginFolder { get; set; }
        public static List<PluginLicense> PluginLicenses { get; set; }

        /// <summary>
        /// Updates the key of the license with exactly this name, case-sensitive, or adds a new
        /// one. Does nothing while PluginLicenses is null, so a caller must create the list first.
        /// </summary>
        public static void SetPluginLicenseKey(string Name, string LicenseKey)
        {
            if (PluginLicenses == null)
                return;

            PluginLicense license = PluginLicenses.FirstOrDefault(x => x.Name == Name);
            if (license == null)
            {
                license = new PluginLicense(Name, LicenseKey);
                PluginLicenses.Add(license);
            }
            else
                license.LicenseKey = LicenseKey;
        }
        #endregion

        #region __________public methods

        /// <summary>
        /// Reads tables.xml from the working directory if it exists, otherwise returns an empty
        /// NextTableList. This is the same file TableXmlFile() names when no connection name is
        /// given.
        /// </summary>
        public static NextTableList GetTableList()
        {
            string xmlNextTable = Path.Combine(WorkingDirectory, "tables.xml");
            if (File.Exists(xmlNextTable))
            {
                return new NextTableList(xmlNextTable);
            }
            else
            {
                return new NextTableList();
            }
        }

        #endregion

        #region __________public methods Database Connections

        public static List<ConnectionSetting> Connections { get; set; }

        public static string ResellerCode { get; set; }
        public static string IISUserName { get; set; }
        public static string IISPassword { get; set; }
        public static string CustomerNumber { get; set; }

        /// <summary>
        /// Names are compared after ToLower on both sides. Returns null when nothing matches;
        /// throws if Connections is null.
        /// </summary>
        public static ConnectionSetting GetConnection(string ConnectionName)
        {
            return Connections.Find(c => c.Name.ToLower() == ConnectionName.ToLower());
        }

        /// <summary>
        /// Returns a new list with every connection of the given type, empty if none match.
        /// </summary>
        public static List<ConnectionSetting> GetConnections(ConnectionType ConnType)
        {
            var subset = Connections.Where(c => c.ConnectionType == ConnType);
            if (subset != null)
                return subset.ToList();
            else
                return new List<ConnectionSetting>(1);

        }

        /// <summary>
        /// Tabellenstruktur der Datenbank einlesen und in Tabellenliste zurückgeben
        /// </summary>
        /// <returns></returns>
        public static NextTableList GetSqlTableList(string ConnectionName)
        {
            // Null for an unknown connection name, otherwise the tables read through that
            // connection.
            ConnectionSetting conSetting = GetConnection(ConnectionName);
            if (conSetting != null)
            {
                return conSetting.GetTables();
            }
            return null;
        }
        #endregion

        #region Mobile Device List AB 4.8.3.20012018
        /// <summary>
        /// A static object callers can lock on, directly or through Semaphor, around access to the
        /// mobile device list.
        /// </summary>
        public static object mobileDeviceListLock = new object();
        public const string mobileDeviceListFilename = "MobileDeviceList.xml";
        public const string mobileGroupListFilename = "MobileGroupList.xml";

        /// <summary>
        /// Empty string when no working directory is set; otherwise the fixed device list name
        /// inside it.
        /// </summary>
        public static string GetMobileDeviceListFilename()
        {
            if (WorkingDirectory == string.Empty)
                return string.Empty;

            return Path.Combine(WorkingDirectory, mobileDeviceListFilename);
        }

        /// <summary>
        /// Same rule as for the device list, but with the group list's file name.
        /// </summary>
        public static string GetMobileDeviceGroupListFilename()
        {
            if (WorkingDirectory == string.Empty)
                return string.Empty;

            return Path.Combine(WorkingDirectory, mobileGroupListFilename);
        }
        #endregion
    }
}
