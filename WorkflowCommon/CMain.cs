/*
 * Moves the application's settings between the static WorkflowData.Settings object and string
 * values under one HKEY_LOCAL_MACHINE registry key, and runs update checks and license queries
 * through LicenseService. ReadConfig fills Settings from the registry, substituting defaults,
 * decrypting passwords with EasyDecrypt and deserializing the connection and plugin-license XML
 * lists. SaveConfig and the smaller Save methods write the same values back, encrypting and
 * serializing in the reverse direction. The update methods compare the running
 * Application.ProductVersion with the release reported by the service, keep the outcome in
 * UpdateStatus, UpdateVersion and UpdateCheckDate, and persist those three through SaveUpdateInfo.
 * Settings is the only shared state, so CheckVersion relies on the update fields that ReadConfig
 * loads.
 */
using BpApplication;
using BraroTro;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using WorkflowEngineNS;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.LicenseRestService.Model;
using WorkflowData;
using System.Runtime.Serialization.Json;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace WorkflowCommon
{
    /// <summary>
    /// Static helper with no instance state; every member reads or writes WorkflowData.Settings,
    /// the registry, or the license service.
    /// </summary>
    public class CMain
    {
        /// <summary>
        /// Subkey path under HKEY_LOCAL_MACHINE; every setting below is a named value in this one
        /// key.
        /// </summary>
        const string registryKeyPath = @"Software\Zenrilor\Workflow+";

        #region registry operations
        /// <summary>
        /// Stores every value as a string; writing under HKEY_LOCAL_MACHINE normally needs
        /// administrative rights on Windows.
        /// </summary>
        static void WriteRegistryString(string SettingName, string Value)
        {
            BraroTro.Utility.WriteRegistryValue(BraroTro.Utility.RegistryRootKeys.HKEY_LOCAL_MACHINE, registryKeyPath, SettingName, Value);
        }


        /// <summary>
        /// Uses an empty string as the default, so a missing value reaches the caller as "".
        /// </summary>
        static string ReadRegistryString(string SettingName)
        {
            return ReadRegistryString(SettingName, string.Empty);
        }


        /// <summary>
        /// On any exception the result is string.Empty, whatever DefaultValue was passed, so a
        /// failed read looks the same to callers as a missing value.
        /// </summary>
        static string ReadRegistryString(string SettingName, string DefaultValue)
        {
            try
            {
                return BraroTro.Utility.ReadRegistryValue(BraroTro.Utility.RegistryRootKeys.HKEY_LOCAL_MACHINE, registryKeyPath, SettingName, DefaultValue).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion


        #region Settings operations
        /// <summary>
        /// Each numeric setting passes its default to GetInteger, and each text setting keeps
        /// whatever string the registry read returned.
        /// </summary>
        public static void ReadConfig()
        {
            WorkflowData.Settings.WorkingDirectory = ReadRegistryString("WorkingDirectory");
            WorkflowData.Settings.ServerName = ReadRegistryString("ServerName");
            WorkflowData.Settings.ServiceName = ReadRegistryString("ServiceName");
            // A service name without text is replaced by the built-in name, so
            // Settings.ServiceName is never left empty after reading.
            if (!WorkflowData.Settings.ServiceName.HasText())
            {
                WorkflowData.Settings.ServiceName = "WorkflowPlus Service";
            }
            WorkflowData.Settings.MessageServerPort = ReadRegistryString("MessageServerPort").GetInteger(7250);
            // A stored port of 0 is also replaced by 7250, so the port is never zero after this
            // method.
            if (WorkflowData.Settings.MessageServerPort == 0)
            {
                WorkflowData.Settings.MessageServerPort = 7250;
            }
            WorkflowData.Settings.SoftErrorDelay = ReadRegistryString("SoftErrorDelay").GetInteger(10);
            WorkflowData.Settings.HardErrorDelay = ReadRegistryString("HardErrorDelay").GetInteger(60);
            WorkflowData.Settings.RequestRetryCount = ReadRegistryString("RequestRetryCount").GetInteger(0);
            WorkflowData.Settings.ComAktivTimeout = ReadRegistryString("ComAktivTimeout").GetInteger(10);
            WorkflowData.Settings.ResetComMin = ReadRegistryString("ResetComMin").GetInteger(4);
            WorkflowData.Settings.ResetComMax = ReadRegistryString("ResetComMax").GetInteger(0);
            WorkflowData.Settings.ServiceLifeSignIntervalSec = ReadRegistryString("ServiceLifeSignIntervalSec").GetInteger(300);
            WorkflowData.Settings.PrintQueueTimeoutSec = ReadRegistryString("PrintQueueTimeoutSec").GetInteger(60);
            WorkflowData.Settings.MaxPrintComObjects = ReadRegistryString("MaxPrintComObjects").GetInteger(1);
            WorkflowData.Settings.BPClientName = ReadRegistryString("BPClientName");
            WorkflowData.Settings.BPCompanyName = ReadRegistryString("BPCompanyName");
            WorkflowData.Settings.BPLoginName = ReadRegistryString("BPLoginName");
            // The registry holds the password in the form produced by EasyEncrypt in SaveConfig;
            // the two must stay a matching pair.
            WorkflowData.Settings.BPPassword = BraroTro.Utility.EasyDecrypt(ReadRegistryString("BPPassword"));
            WorkflowData.Settings.SetArbeitsdatum = ReadRegistryString("SetArbeitsdatum").GetBoolean();
            WorkflowData.Settings.SetArbeitsdatumMonatswechsel = ReadRegistryString("SetArbeitsdatumMonatswechsel").GetBoolean();
            WorkflowData.Settings.LicenseKey = ReadRegistryString("LicenseKey");
            WorkflowData.Settings.LicenseKeyD = ReadRegistryString("LicenseKeyD");
            WorkflowData.Settings.LicenseKeyF = ReadRegistryString("LicenseKeyF");
            WorkflowData.Settings.LicenseKeyMF = ReadRegistryString("LicenseKeyMF");
            WorkflowData.Settings.SmtpServer = ReadRegistryString("SmtpServer");
            WorkflowData.Settings.SmtpPort = ReadRegistryString("SmtpPort");
            WorkflowData.Settings.SmtpUserName = ReadRegistryString("SmtpUserName");
            var smtpPass = ReadRegistryString("SmtpPassword");
            // Decrypts only when something was stored; with an empty value Settings.SmtpPassword
            // keeps whatever it held before this call.
            if (smtpPass.Length > 0)
            {
                WorkflowData.Settings.SmtpPassword = BraroTro.Utility.EasyDecrypt(smtpPass);
            }
            // bool.ToString in SaveConfig writes "True", which matches after ToLower; empty or any
            // other text gives false.
            WorkflowData.Settings.SmtpSSL = ReadRegistryString("SmtpSSL").ToLower() == "true"; //Workaround
            WorkflowData.Settings.MailAddress = ReadRegistryString("MailAddress");
            WorkflowData.Settings.MailSender = ReadRegistryString("MailSender");
            WorkflowData.Settings.WorkformHideMenu = ReadRegistryString("WorkformHideMenu").GetInteger(320);
            WorkflowData.Settings.WorkformHideToolbar = ReadRegistryString("WorkformHideToolbar").GetInteger(320);
            WorkflowData.Settings.WorkformMenuSmallButtons = ReadRegistryString("WorkformMenuSmallButtons").GetInteger(320);
            var hlp = ReadRegistryString("UpdateCheckDate");
            // The date format must match the one SaveUpdateInfo writes. An empty or unparseable
            // value becomes DateTime.MinValue, which makes the day difference in CheckVersion
            // huge, so the next CheckVersion call queries the update service.
            if (hlp == string.Empty || !hlp.IsDate("dd.MM.yyyy HH:mm:ss"))
            {
                WorkflowData.Settings.UpdateCheckDate = DateTime.MinValue;
            }
            else
            {
                WorkflowData.Settings.UpdateCheckDate = hlp.GetDate("dd.MM.yyyy HH:mm:ss").Value;
            }

            hlp = ReadRegistryString("UpdateVersion");
            Version updVersion;
            if (!Version.TryParse(hlp, out updVersion))
            {
                updVersion = new Version(0, 0, 0, 1);
            }
            WorkflowData.Settings.UpdateVersion = updVersion;
            WorkflowData.Settings.UpdateStatus = ReadRegistryString("UpdateStatus");

            var connXml = ReadRegistryString("Connections");
            // Replaces Settings.Connections with the deserialized list, or with an empty list when
            // nothing usable was stored.
            SetConnectionsFromXml(connXml);

            var xml = ReadRegistryString("PluginLicenses");
            // Replaces Settings.PluginLicenses; any error there is absorbed and yields an empty
            // list.
            SetPluginLicensesFromXml(xml);

            WorkflowData.Settings.PluginFolder = ReadRegistryString("PluginFolder");
        }


        /// <summary>
        /// Returns the settings file path and creates its folder if missing, but not the file
        /// itself. Example: with CommonApplicationData at C:\ProgramData the result is
        /// C:\ProgramData\Workflow\Workflow.wfs.
        /// </summary>
        public static string GetSettingSourceFile()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            path = Path.Combine(path, "Workflow");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return Path.Combine(path, "Workflow.wfs");
        }


        /// <summary>
        /// Under code access security this asserts unrestricted registry permission for the
        /// duration of the method, so less-privileged callers on the stack do not block the writes.
        /// </summary>
        [RegistryPermission(SecurityAction.Assert, Unrestricted = true)]
        public static void SaveConfig()
        {
            // Writes the ReadConfig values except UpdateCheckDate, UpdateVersion and UpdateStatus,
            // which only SaveUpdateInfo writes.
            WriteRegistryString("WorkingDirectory", WorkflowData.Settings.WorkingDirectory);
            WriteRegistryString("ServerName", WorkflowData.Settings.ServerName);
            WriteRegistryString("ServiceName", WorkflowData.Settings.ServiceName);
            WriteRegistryString("MessageServerPort", WorkflowData.Settings.MessageServerPort.ToString());
            WriteRegistryString("SoftErrorDelay", WorkflowData.Settings.SoftErrorDelay.ToString());
            WriteRegistryString("HardErrorDelay", WorkflowData.Settings.HardErrorDelay.ToString());
            WriteRegistryString("RequestRetryCount", WorkflowData.Settings.RequestRetryCount.ToString());
            WriteRegistryString("ComAktivTimeout", WorkflowData.Settings.ComAktivTimeout.ToString());
            WriteRegistryString("ResetComMin", WorkflowData.Settings.ResetComMin.ToString());
            WriteRegistryString("ResetComMax", WorkflowData.Settings.ResetComMax.ToString());
            WriteRegistryString("ServiceLifeSignIntervalSec", WorkflowData.Settings.ServiceLifeSignIntervalSec.ToString());
            WriteRegistryString("PrintQueueTimeoutSec", WorkflowData.Settings.PrintQueueTimeoutSec.ToString());
            WriteRegistryString("MaxPrintComObjects", WorkflowData.Settings.MaxPrintComObjects.ToString());
            WriteRegistryString("BPClientName", WorkflowData.Settings.BPClientName);
            WriteRegistryString("BPCompanyName", WorkflowData.Settings.BPCompanyName);
            WriteRegistryString("BPLoginName", WorkflowData.Settings.BPLoginName);
            // Stored encrypted; ReadConfig applies EasyDecrypt when loading it back.
            WriteRegistryString("BPPassword", BraroTro.Utility.EasyEncrypt(WorkflowData.Settings.BPPassword));
            WriteRegistryString("SetArbeitsdatum", WorkflowData.Settings.SetArbeitsdatum.ToString());
            WriteRegistryString("SetArbeitsdatumMonatswechsel", WorkflowData.Settings.SetArbeitsdatumMonatswechsel.ToString());
            WriteRegistryString("SmtpServer", WorkflowData.Settings.SmtpServer);
            WriteRegistryString("SmtpPort", WorkflowData.Settings.SmtpPort);
            WriteRegistryString("SmtpUserName", WorkflowData.Settings.SmtpUserName);
            WriteRegistryString("SmtpPassword", BraroTro.Utility.EasyEncrypt(WorkflowData.Settings.SmtpPassword));
            WriteRegistryString("SmtpSSL", WorkflowData.Settings.SmtpSSL.ToString());
            WriteRegistryString("MailAddress", WorkflowData.Settings.MailAddress);
            WriteRegistryString("MailSender", WorkflowData.Settings.MailSender);
            WriteRegistryString("WorkformHideMenu", WorkflowData.Settings.WorkformHideMenu.ToString());
            WriteRegistryString("WorkformHideToolbar", WorkflowData.Settings.WorkformHideToolbar.ToString());
            WriteRegistryString("WorkformMenuSmallButtons", WorkflowData.Settings.WorkformMenuSmallButtons.ToString());
            // Serialized with the same utility that SetConnectionsFromXml uses to deserialize.
            var connXml = GetConnectionsAsXml();
            WriteRegistryString("Connections", connXml);
            SavePluginKeys();
            WriteRegistryString("PluginFolder", WorkflowData.Settings.PluginFolder);
            SaveLicenseKeys();
        }


        /// <summary>
        /// Writes only the four license keys, so they can be stored without rewriting the other
        /// settings; SaveConfig calls it last.
        /// </summary>
        public static void SaveLicenseKeys()
        {
            WriteRegistryString("LicenseKey", WorkflowData.Settings.LicenseKey);
            WriteRegistryString("LicenseKeyD", WorkflowData.Settings.LicenseKeyD);
            WriteRegistryString("LicenseKeyF", WorkflowData.Settings.LicenseKeyF);
            WriteRegistryString("LicenseKeyMF", WorkflowData.Settings.LicenseKeyMF);
        }


        /// <summary>
        /// Persists Settings.PluginLicenses as XML under "PluginLicenses", the value ReadConfig
        /// passes to SetPluginLicensesFromXml.
        /// </summary>
        public static void SavePluginKeys()
        {
            var xml = GetPluginLicensesAsXml();
            WriteRegistryString("PluginLicenses", xml);
        }


        public static void SaveUpdateInfo()
        {
            WriteRegistryString("UpdateCheckDate", WorkflowData.Settings.UpdateCheckDate.ToString("dd.MM.yyyy HH:mm:ss"));
            WriteRegistryString("UpdateVersion", WorkflowData.Settings.UpdateVersion.ToString());
            WriteRegistryString("UpdateStatus", WorkflowData.Settings.UpdateStatus);
        }


        /// <summary>
        /// Produces the string stored under "Connections"; its format must stay readable by
        /// SetConnectionsFromXml.
        /// </summary>
        public static string GetConnectionsAsXml()
        {
            return BraroTro.Utility.SerializeObject(WorkflowData.Settings.Connections);
        }


        /// <summary>
        /// A null result gives an empty list. There is no catch here, so any exception from
        /// DeserializeObject reaches the caller, unlike SetPluginLicensesFromXml.
        /// </summary>
        public static void SetConnectionsFromXml(string XmlString)
        {
            var obj = BraroTro.Utility.DeserializeObject(XmlString, typeof(List<ConnectionSetting>));
            if (obj != null)
            {
                WorkflowData.Settings.Connections = (List<ConnectionSetting>)obj;
            }
            else
            {
                WorkflowData.Settings.Connections = new List<ConnectionSetting>();
            }
        }


        public static string GetPluginLicensesAsXml()
        {
            return BraroTro.Utility.SerializeObject(WorkflowData.Settings.PluginLicenses);
        }


        /// <summary>
        /// Both a null result and any exception leave an empty list, so PluginLicenses is never
        /// null after this call.
        /// </summary>
        public static void SetPluginLicensesFromXml(string XmlString)
        {
            try
            {
                var obj = BraroTro.Utility.DeserializeObject(XmlString, typeof(List<PluginLicense>));
                if (obj != null)
                {
                    WorkflowData.Settings.PluginLicenses = (List<PluginLicense>)obj;
                }
                else
                {
                    WorkflowData.Settings.PluginLicenses = new List<PluginLicense>();
                }
            }
            catch
            {
                WorkflowData.Settings.PluginLicenses = new List<PluginLicense>();
            }
        }


        /// <summary>
        /// ServiceError reports that the service could not be queried; a null release without an
        /// error is treated elsewhere as "already up to date".
        /// </summary>
        public static SoftwareRelease CheckUpdate(out bool ServiceError)
        {
            return LicenseService.CheckUpdate(out ServiceError);
        }
        #endregion

        #region Update and License operations

        public enum RegistrationModeEnum { Enterprise, Test, Workform, WebForm, Engine, WebApi, Runtime, MobileForms, TestMobileForms };

        /// <summary>
        /// Close is returned after the installer process started, Disabled when UpdateStatus is
        /// "disabled" once the dialog closes without starting an update, Nothing otherwise.
        /// </summary>
        public enum UpdateDialogResultEnum { Nothing, Close, Disabled };


        /// <summary>
        /// Checks, if an update is available. If yes it sets UpdateVersion and UpdateStatus of the settings.
        /// </summary>
        public static void CheckVersion()
        {
            try
            {
                // The service is contacted at most once per day. Example: a last check 23 hours
                // ago gives TotalDays of about 0.96, so the query is skipped; DateTime.MinValue
                // always triggers it.
                var checkDate = WorkflowData.Settings.UpdateCheckDate;
                var diff = DateTime.Now - checkDate;
                // The running product version is parsed once and used in both comparisons below.
                var version = new Version(Application.ProductVersion);
                if (diff.TotalDays >= 1)
                {
                    bool serviceError;
                    var softwareRelease = CheckUpdate(out serviceError);
                    // When the service still offers the same version whose status is "disabled",
                    // nothing changes. Otherwise the status becomes "new" only for a release that
                    // differs from the stored one and is newer than the running program.
                    if (!serviceError && softwareRelease != null)
                    {
                        //if nothing is changed then do nothing
                        if (WorkflowData.Settings.UpdateVersion == softwareRelease.ProgramVersion
                            && WorkflowData.Settings.UpdateStatus == "disabled")
                        {
                        }
                        else
                        {
                            //check version on update server
                            if (WorkflowData.Settings.UpdateVersion != softwareRelease.ProgramVersion
                            && version < softwareRelease.ProgramVersion)
                            {
                                WorkflowData.Settings.UpdateStatus = "new";
                                WorkflowData.Settings.UpdateVersion = softwareRelease.ProgramVersion;
                            }
                        }
                    }
                    // The check date is updated even after a service error, so a failing service
                    // is retried at most once a day.
                    WorkflowData.Settings.UpdateCheckDate = DateTime.Now;
                    SaveUpdateInfo();

                }
                //check version if we have installed a new one
                if (WorkflowData.Settings.UpdateStatus == "new" && version >= WorkflowData.Settings.UpdateVersion)
                {
                    WorkflowData.Settings.UpdateStatus = "installed";
                    SaveUpdateInfo();
                }

            }
            catch (Exception ex)
            {
                // Every exception is shown in an error dialog and not rethrown, so callers always
                // continue.
                BraroTro.Utility.ShowError(ex, "Fehler in der Funktion CheckVersion");
            }
        }


        static UpdateDialogResultEnum ShowUpdateDialog(SoftwareRelease sr)
        {
            // The dialog is modal; its StartUpdate flag is read only after it closes.
            frmUpdateInfo dlg = new frmUpdateInfo(sr);
            dlg.ShowDialog();
            //!!!nach Ausführung nichts mehr machen!!!
            if (dlg.StartUpdate)
            {
                //start update
                string installerPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                // The installer is expected at a fixed path under the 32-bit Program Files folder.
                installerPath = Path.Combine(installerPath, @"Zenrilor GmbH\Workflow+ Installer\WorkflowInstaller.exe");
                try
                {
                    // Returns Close right after starting the installer process, without waiting
                    // for it.
                    System.Diagnostics.Process.Start(installerPath);
                    return UpdateDialogResultEnum.Close;
                }
                catch
                {
                    // A failed start shows a message with a help button that links to the download
                    // site, then falls through to Nothing.
                    MessageBox.Show(
                        "Der Workflow+ Installer kann nicht gestartet werden. \r\nMögliche Ursachen: Der Installer befindent sich nicht im Standard Verzeichnis, es sind keine ausreichenden Benutzerrechte vorhanden oder der Installer ist nicht vorhanden.\r\n\r\nFalls Workflow+ Installer auf diesem System installiert ist, starten Sie diesen manuell über 'Startmenu/Alle Programme/Workflow+'. Beenden Sie vorher Workflow+.\r\n\r\nFehlt der Installer auf diesem Rechner, dann führen Sie das Setup von der Webseite www.installer-downloads.example erneut aus.\r\nKlicken Sie auf den Hilfe Button, um auf die Webseite zu galangen.",
                        "Workflow+ Update", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1,
                        0, "http://www.installer-downloads.example");
                }
            }
            else
            {
                // UpdateStatus is read after the dialog closed, so a "disabled" value present then
                // yields Disabled.
                if (WorkflowData.Settings.UpdateStatus == "disabled")
                {
                    return UpdateDialogResultEnum.Disabled;
                }
            }
            return UpdateDialogResultEnum.Nothing;
        }


        /// <summary>
        /// Zeigt den neuesten Dialog an, falls eine Updateversion erkannt wurde.
        /// </summary>
        public static UpdateDialogResultEnum ShowUpdateDialog()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Queries the service anew instead of relying on stored settings.
                var sr = CheckUpdate(out bool serviceError);
                if (serviceError || sr == null)
                {
                    WorkflowData.Settings.UpdateStatus = string.Empty;
                    WorkflowData.Settings.UpdateVersion = new Version(0, 0, 0, 1);
                    SaveUpdateInfo();
                    BraroTro.Utility.ShowMessage("Das Update oder der Update-Dienst ist zur Zeit nicht verfügbar. Versuchen Sie es später nochmals.", "Update", MessageBoxIcon.Information);
                }
                else
                {
                    return ShowUpdateDialog(sr);
                }
                return UpdateDialogResultEnum.Nothing;
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler in ShowUpdateDialog()");
                return UpdateDialogResultEnum.Nothing;
            }
            finally
            {
                // Restores the normal cursor on every path, including the early returns and the
                // catch.
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Prüft auf neue Versionen und zeigt ggf. das Updatefenster an.
        /// </summary>
        public static UpdateDialogResultEnum CheckUpdateWithDialog()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Unlike CheckVersion, this runs regardless of the last check date and does not
                // compare the release with the running version.
                var sr = CheckUpdate(out bool serviceError);
                if (serviceError)
                {
                    BraroTro.Utility.ShowMessage("Der Update-Dienst ist zur Zeit nicht erreichbar. Versuchen Sie es später nochmals.", "Update", MessageBoxIcon.Information);
                }
                else
                {
                    if (sr == null)
                    {
                        // A null release without a service error means the service offers nothing
                        // newer.
                        BraroTro.Utility.ShowMessage("Workflow+ ist auf dem aktuellsten Stand", "Update", MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Records the release and check date before the dialog opens, so
                        // CheckVersion skips its own server query for the next day.
                        WorkflowData.Settings.UpdateStatus = "new";
                        WorkflowData.Settings.UpdateVersion = sr.ProgramVersion;
                        WorkflowData.Settings.UpdateCheckDate = DateTime.Now;
                        SaveUpdateInfo();
                        return ShowUpdateDialog(sr);
                    }
                }
                return UpdateDialogResultEnum.Nothing;
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler beim Prüfen der Version");
                return UpdateDialogResultEnum.Nothing;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        /// <summary>
        /// Customer data is filled through the ref parameters; only the reseller and address number
        /// go to the license service, and a missing license holder counts as not a reseller.
        /// </summary>
        public static bool IsWorkflowReseller()
        {
            var reseller = string.Empty;
            var kundennummer = string.Empty;
            var adressnummer = string.Empty;
            BPApplication.GetKundendaten(ref reseller, ref kundennummer, ref adressnummer);



            var lh = LicenseService.LicenseHolderGet(reseller, adressnummer);
            if (lh == null)
            {
                return false;
            }
            return lh.IsResellerWorkflow;
        }


        /// <summary>
        /// Passes all three customer values, unlike IsWorkflowReseller.
        /// </summary>
        public static string GetResellerCode()
        {
            var reseller = string.Empty;
            var kundennummer = string.Empty;
            var adressnummer = string.Empty;
            BPApplication.GetKundendaten(ref reseller, ref kundennummer, ref adressnummer);
            var task = LicenseService.GetTempLoginKey(kundennummer, reseller, adressnummer);
            // Blocks the calling thread until the service answers; a faulted task makes Wait throw
            // an AggregateException.
            task.Wait();
            return task.Result;
        }


        public static bool CheckResellerCode(string Code)
        {
            // Reading Result blocks the caller the same way until the check completes.
            return LicenseService.CheckTempLoginKey(Code).Result;
        }


        /// <summary>
        /// Check user count in relation to license and show error message if neccessary.
        /// </summary>
        /// <param name="UserDataList"></param>
        /// <returns></returns>
        public static bool CheckUserCount(UserDataList UserDataList)
        {
            int maxUserCount = 0, userCount = 0;
            BraroTro.Decryption license = null;
            // Any exception while fetching the license is ignored and leaves license null, which
            // lets the check pass.
            try
            {
                license = WorkflowEngine.License;
            }
            catch { }
            if (license == null)
            {
                return true;//should never happen
            }
            // A revoked license also passes this check unconditionally.
            if (license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.Revoked)
            {
                return true;// if access is revoked do nothing
            }
            if (license != null)
            {
                // Only these six license types take the limit from WebUserCount; any other type
                // leaves maxUserCount at 0, so any user with access enabled fails the check.
                if (license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.Engine
                    || license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.WorkflowForms
                    || license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.BasicForms
                    || license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.WorkflowFormsMobile
                    || license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.MobileForms
                    || license.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.BasicFormsMobile)
                {
                    maxUserCount = license.WebUserCount;
                }
            }

            userCount = 0;
            // Counts only users whose AllowAccess is set; disabled users never use up a license.
            foreach (var user in UserDataList.Items)
            {
                if (user.AllowAccess)
                {
                    userCount++;
                }
            }
            // Example: WebUserCount 5 with 6 enabled users gives 6 > 5, so the warning is shown
            // and false returned; 5 enabled users pass.
            if (userCount <= maxUserCount)
            {
                return true;
            }
            BraroTro.Utility.ShowMessage($"Sie haben {userCount} Benutzer aktiviert, Ihre Lizenzen erlaubt jedoch nur {maxUserCount} Benutzer.\r\nDeaktivieren oder löschen Sie überzählige Benutzer.",
                    "Benutzerlizenzen", MessageBoxIcon.Warning);
            return false;
        }

        #endregion
    }
}
