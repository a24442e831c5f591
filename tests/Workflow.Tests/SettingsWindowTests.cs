using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WorkflowCommon;
using WorkflowCommon.Controls;
using WorkflowCommon.SettingsForm;
using WorkflowData;
using Xunit;
using static Workflow.Tests.Windows;

namespace Workflow.Tests
{
    /// <summary>
    /// The settings window as "WorkflowPlus.exe settings" opens it, under Xvfb. Message boxes and dialogs that the
    /// windows open are answered by a timer, as a user would answer them.
    /// </summary>
    public class SettingsWindowTests
    {

        [Fact]
        public void EachSelectorShowsItsPanelAndTypedValuesAreSavedAndShownAgain()
        {
            Configure();
            using (var dialogs = new Dialogs())
            {
                frmSettings2 window = OpenSettings();
                var panels = new Dictionary<string, string>
                {
                    { "License", "LicenseSettingsPanel" }, { "EMail", "EMailSettingsPanel" }, { "Connection", "ConnectionsSettingsPanel" },
                    { "Plugins", "PluginSettingsPanel" }, { "Service", "ServiceSettingsPanel" }, { "MobileForms", "MobileFormsSettingsPanel" },
                    { "BaseSettings", "MainSettingsPanel" }
                };
                foreach (var panel in panels)
                {
                    Assert.Equal(panel.Value, Select(window, panel.Key).GetType().Name);
                }
                var status = Find<Label>(window, "lblServiceStatus");
                Pump(() => status.Text != string.Empty);
                Assert.Equal("nicht verfügbar", status.Text);

                Find<TextBox>(window, "txtServerName").Text = "wfserver";
                Select(window, "EMail");
                Find<TextBox>(window, "txtMailSmtpServer").Text = "smtp.beispiel.ch";
                Find<TextBox>(window, "txtMailPort").Text = "2525";
                Find<Button>(window, "btnOk").PerformClick();
                Application.DoEvents();
                Assert.Empty(dialogs.Texts);
            }

            // a stored update check date in another format counts as no check yet
            BraroTro.Utility.WriteRegistryValue(BraroTro.Utility.RegistryRootKeys.HKEY_LOCAL_MACHINE, @"Software\Zenrilor\Workflow+", "UpdateCheckDate", "12.12.2026");
            CMain.ReadConfig();
            Assert.Equal(DateTime.MinValue, Settings.UpdateCheckDate);
            Assert.Equal("wfserver", Settings.ServerName);
            Assert.Equal("smtp.beispiel.ch", Settings.SmtpServer);
            Settings.SmtpServer = string.Empty;

            using (new Dialogs())
            {
                frmSettings2 again = OpenSettings();
                Select(again, "EMail");
                Assert.Equal("smtp.beispiel.ch", Find<TextBox>(again, "txtMailSmtpServer").Text);
                Assert.Equal("2525", Find<TextBox>(again, "txtMailPort").Text);
                again.Close();
            }
        }

        [Fact]
        public void LicenceKeysAndRegistrationAreRefusedAndTheUpdateServiceIsNotAvailable()
        {
            Configure();
            string keyBefore = Settings.LicenseKey;
            using (var dialogs = new Dialogs())
            {
                frmSettings2 window = OpenSettings();
                Select(window, "License");

                // a typed key: Decryption holds no key, so every key is refused
                Find<Button>(window, "btnEnterKey").PerformClick();
                Find<TextBox>(window, "txtLicenseKey").Text = "WFPL-1234-5678-ABCD";
                Find<Button>(window, "btnLicenseOK").PerformClick();
                Assert.Contains("Lizenzkey ungültig!", dialogs.Texts);
                Find<Button>(window, "btnLicenseCancel").PerformClick();

                // "Lizenz beziehen": the registration dialog asks the licence server, whose stand-in refuses
                dialogs.HandleForm = "frmLicense";
                dialogs.Handler = form =>
                {
                    Find<Button>(form, "btnSingleModule").PerformClick();
                    Find<TextBox>(form, "txtContact").Text = "Hans Muster";
                    foreach (string name in new[] { "txtStreet", "txtCity", "txtEMail", "txtPhone" }) Find<TextBox>(form, name).Text = "x@beispiel.ch";
                    Find<ComboBox>(form, "cmbCountry").Text = "Schweiz";
                    Find<Button>(form, "btnRegistration").PerformClick();
                    Find<Button>(form, "btnClose").PerformClick();
                };
                Find<Button>(window, "btnLicenseKey").PerformClick();
                Assert.Contains(dialogs.Texts, t => t.StartsWith("Bei der Registrierung ist ein Fehler aufgetreten: Ungültiger Rückgabewert."));

                // "Neuer Key" (more users for the key shown): without a valid licence the request does not get as far as the licence server
                Find<TextBox>(window, "txtLicenseKey").Text = "WFPL-1234-5678-ABCD";
                Find<Button>(window, "btnUserLicense").PerformClick();
                Find<ComboBox>(window, "cmbUserCount").Text = "10";
                Find<Button>(window, "btnGetUserLicense").PerformClick();
                Assert.Contains(dialogs.Texts, t => t.StartsWith("Fehler beim Senden der Anforderung"));

                Assert.Equal(CMain.UpdateDialogResultEnum.Nothing, CMain.CheckUpdateWithDialog());
                Assert.Equal("Der Update-Dienst ist zur Zeit nicht erreichbar. Versuchen Sie es später nochmals.", dialogs.Texts.Last());
                window.Close();
            }
            Assert.Equal(keyBefore, Settings.LicenseKey);
        }
    }
}
