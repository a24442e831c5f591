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

namespace Workflow.Tests
{
    /// <summary>
    /// The settings window as "WorkflowPlus.exe settings" opens it, under Xvfb. Message boxes and dialogs that the
    /// windows open are answered by a timer, as a user would answer them.
    /// </summary>
    public class SettingsWindowTests
    {
        /// <summary>
        /// Collects the text of each message box (and answers it with its first button: OK or Yes); the dialog named
        /// in HandleForm is handed once to Handler (after the timer's tick, so that its own message boxes are answered too).
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            public readonly List<string> Texts = new List<string>();
            public string HandleForm;
            public Action<Form> Handler;
            private readonly Timer _timer = new Timer { Interval = 200 };

            public Dialogs()
            {
                _timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        var type = form.GetType();
                        if (type.Name == "MessageBoxForm")
                        {
                            Texts.Add((string)type.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                            ((Button[])type.GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).First(b => b != null).PerformClick();
                        }
                        else if (type.Name == HandleForm)
                        {
                            HandleForm = null;
                            form.BeginInvoke(Handler, form);
                        }
                    }
                };
                _timer.Start();
            }

            public void Dispose() => _timer.Dispose();
        }

        private static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        private static Control Select(frmSettings2 window, string command)
        {
            Find<SelectionList>(window, "selectionList1").Controls.OfType<FlatButton>().Single(b => b.CommandName == command).PerformClick();
            Application.DoEvents();
            return ((Panel)typeof(frmSettings2).GetField("panel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window)).Controls[0];
        }

        private static void Pump(Func<bool> until)
        {
            for (int i = 0; i < 100 && !until(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        private static frmSettings2 OpenSettings()
        {
            CMain.ReadConfig();
            var window = new frmSettings2(frmSettings2.SettingsModeEnum.Engine, frmSettings2.SettingsTabEnum.MainSettings, string.Empty);
            window.SaveSettingsEvent += CMain.SaveConfig;
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>The registry holds the settings of a working directory with the BüroPlus stand-in's data (PluginSettingsPanel asks BüroPlus).</summary>
        private static void Configure()
        {
            CMain.ReadConfig();
            TestFiles.BueroPlus(TestFiles.NewFolder());
            CMain.SaveConfig();
        }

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

            CMain.ReadConfig();
            Assert.Equal("wfserver", Settings.ServerName);
            Assert.Equal("smtp.beispiel.ch", Settings.SmtpServer);
            Settings.SmtpServer = string.Empty;

            frmSettings2 again = OpenSettings();
            Select(again, "EMail");
            Assert.Equal("smtp.beispiel.ch", Find<TextBox>(again, "txtMailSmtpServer").Text);
            Assert.Equal("2525", Find<TextBox>(again, "txtMailPort").Text);
            again.Close();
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
