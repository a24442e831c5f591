/*
 * Shows the product license in a settings panel and lets the user change it. On load, the stored
 * main key is decoded through WorkflowEngine.License and a print key is fetched from the license
 * service, and both fill read-only fields. Pressing the edit button switches the panel into edit
 * mode through SetLiceseMode. The OK handler then decodes the typed key, checks its type against
 * the current settings mode and any existing key, writes it to one of the Settings key slots and
 * refreshes the display. Other buttons run the registration dialog, request a changed web user
 * count or a print key, and check a reseller code. The panel reaches its host only through its
 * events, and the host must subscribe to GetActualBueroPlusSettings and SaveAllSettings before the
 * related buttons are used, because they are invoked directly.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using WorkflowData;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.LicenseRestService.Model;
using BpApplication;
using BraroTro;
using WorkflowEngineNS;
using System.Windows.Forms;
using System.Collections.Generic;

namespace WorkflowCommon.SettingsForm
{
    public partial class LicenseSettingsPanel : SettingsPanel, ISettingsPanel
    {
        /// <summary>
        /// Builds the controls and fills them from Settings right away. Used on its own, this
        /// leaves _settingsMode at its default value and the reseller panel visible.
        /// </summary>
        public LicenseSettingsPanel()
        {
            InitializeComponent();
            LoadSettings();
        }
        /// <summary>
        /// Chains to the parameterless constructor, so LoadSettings has already run before the mode
        /// is stored. The reseller code panel stays visible only in Designer mode.
        /// </summary>
        public LicenseSettingsPanel(frmSettings2.SettingsModeEnum settingsMode) : this()
        {
            _settingsMode = settingsMode;
            if (_settingsMode != frmSettings2.SettingsModeEnum.Designer)
                panelResellerCode.Visible = false;
        }

        #region Events
        /// <summary>
        /// The host fills the passed args with the login, company, client and password values
        /// currently entered in its form, which may differ from the saved Settings.
        /// </summary>
        public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
        public event RestartHandler Restart;
        /// <summary>
        /// Invoked before the registration dialog opens, so the host persists the current
        /// configuration first.
        /// </summary>
        public event SaveSettingsHandler SaveAllSettings;
        /// <summary>
        /// Raised with false while a key is being edited and with true when editing ends, so the
        /// host can lock its own main buttons meanwhile.
        /// </summary>
        public event EnableDisableMainButtonsHandler EnableDisableMainButtons;
        #endregion

        #region Properties
        public bool PerformRestart { get; set; }
        #endregion

        #region Private Variables
        private frmSettings2.SettingsModeEnum _settingsMode;
        /// <summary>
        /// Customer number captured by ShowLicenseInfo. btnGetPrintKey_Click does nothing while it
        /// is null or empty.
        /// </summary>
        private string _bpCustomerNumber;
        #endregion

        #region Public Member
        public void LoadSettings()
        {
            // Cleared on every reload; this panel never sets it to true.
            PerformRestart = false;

            ShowLicenseInfo();
        }

        public void WriteSettings()
        {
            // Only a non-empty reseller code is written, so clearing the box never erases a stored
            // code.
            if (txtResellerCode.Text != string.Empty)
                Settings.ResellerCode = txtResellerCode.Text;
        }
        #endregion

        #region Private Member
        /// <summary>
        /// Switches the key box between view and edit. In edit mode the key becomes writable, OK
        /// and Cancel appear, and the other license actions are disabled so that no request runs
        /// against a half-typed key. For example, SetLiceseMode(true) hides the edit button, shows
        /// OK and Cancel, and raises EnableDisableMainButtons with false.
        /// </summary>
        private void SetLiceseMode(bool SetEditMode)
        {
            btnEnterKey.Visible = !SetEditMode;
            txtLicenseKey.ReadOnly = !SetEditMode;
            btnLicenseOK.Visible = SetEditMode;
            btnLicenseCancel.Visible = SetEditMode;
            btnLicenseKey.Enabled = !SetEditMode;
            EnableDisableMainButtons?.Invoke(this, !SetEditMode);
            lblLicenseInfo.Visible = !SetEditMode;
            // The reseller panel is only enabled or disabled while it is shown, which after the
            // mode constructor means Designer mode.
            if (panelResellerCode.Visible)
                panelResellerCode.Enabled = !SetEditMode;
            panelUserLicense.Enabled = !SetEditMode;
        }

        private void btnEnterKey_Click(object sender, EventArgs e)
        {
            SetLiceseMode(true);
            txtLicenseKey.Focus();
        }

        /// <summary>
        /// Tests a connection using the login values currently entered in the host form rather than
        /// the saved ones. It snapshots the four saved values, overwrites Settings with the host's
        /// values and reconnects through GetKundendaten. The finally block restores the snapshot,
        /// so Settings ends unchanged whether the test succeeds or throws. Returns true only when
        /// GetKundendaten returns without an exception.
        /// </summary>
        private bool CheckConnection()
        {
            Dictionary<string, string> bPSettings = new Dictionary<string, string>(4);
            bPSettings["BPAnmeldename"] = Settings.BPLoginName;
            bPSettings["BPFirmenname"] = Settings.BPCompanyName;
            bPSettings["BPMandant"] = Settings.BPClientName;
            bPSettings["BPPasswort"] = Settings.BPPassword;

            try
            {
                BueroPlusSettingsEventArgs args = new BueroPlusSettingsEventArgs();
                GetActualBueroPlusSettings.Invoke(this, args);
                Settings.BPLoginName = args.BPLoginName;
                Settings.BPCompanyName = args.BPCompanyName;
                Settings.BPClientName = args.BPClientName;
                Settings.BPPassword = args.BPPassword;
                Cursor.Current = Cursors.WaitCursor;
                // Releasing the application instance makes the following call connect again with
                // the temporarily swapped credentials.
                BPApplication.ReleaseBpApp();
                string customerNumber = string.Empty;
                string bpCompanyName = string.Empty;
                string bpClientName = string.Empty;
                // Only the absence of an exception matters here; the customer data it returns is
                // discarded.
                BPApplication.GetKundendaten(ref customerNumber, ref bpCompanyName, ref bpClientName);
                return true;
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Fehler beim Verbinden zu Büro+");
                return false;
            }
            finally
            {
                Settings.BPLoginName = bPSettings["BPAnmeldename"];
                Settings.BPCompanyName = bPSettings["BPFirmenname"];
                Settings.BPClientName = bPSettings["BPMandant"];
                Settings.BPPassword = bPSettings["BPPasswort"];
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills the print-key row and the license fields. The print key is looked up only when a
        /// login name is stored. Lookup failures are logged rather than shown, and both print-key
        /// buttons then stay disabled. Otherwise Copy is enabled when a print key exists and
        /// Request is enabled when it does not.
        /// </summary>
        private void ShowLicenseInfo()
        {
            btnCopy.Enabled = false;
            btnGetPrintKey.Enabled = false;
            if (Settings.BPLoginName.HasText())
            {
                try
                {
                    string bpCompanyName = string.Empty;
                    string bpClientName = string.Empty;
                    // Reset before the lookup, so a failed lookup leaves it empty and the
                    // print-key request handler returns early.
                    _bpCustomerNumber = string.Empty;
                    BPApplication.GetKundendaten(ref _bpCustomerNumber, ref bpCompanyName, ref bpClientName);
                    LicenseHolder currentLicenseUser = LicenseService.LicenseHolderGet(_bpCustomerNumber, bpClientName);
                    // When no license holder comes back, the print-key box keeps whatever text it
                    // already had.
                    if (currentLicenseUser != null)
                        txtPrintKey.Text = currentLicenseUser.PrintKey;
                    btnCopy.Enabled = txtPrintKey.Text.HasText();
                    btnGetPrintKey.Enabled = !txtPrintKey.Text.HasText();
                }
                catch (Exception ex)
                {
                    Utility.LogError(ex, "Fehler beim Abrufen der Lizenzinformationen", Utility.EventIdEnum.DataIO601);
                }
            }
            if (Settings.LicenseKeyMain != string.Empty)
            {
                Decryption key = null;
                // Any exception from decoding the stored key is swallowed and treated as no key,
                // which falls through to clearing the fields.
                try { key = WorkflowEngine.License; } catch { }
                if (key != null)
                {
                    txtLicenseType.Text = key.LicenseTypeText;
                    // Only these four types carry a web user count. For example, a key with 10
                    // users shows its type text followed by " 10 User" and puts 10 into the combo.
                    if (key.LicenseTypeE == Decryption.LicenseTypeEnum.Full ||
                        key.LicenseTypeE == Decryption.LicenseTypeEnum.WebForm ||
                        key.LicenseTypeE == Decryption.LicenseTypeEnum.Workform ||
                        key.LicenseTypeE == Decryption.LicenseTypeEnum.WorkformWF2017)
                    {
                        txtLicenseType.Text += $" {key.WebUserCount} User";
                        cmbUserCount.Text = key.WebUserCount.ToString();
                    }
                    txtLicenseKey.Text = key.LicenseKey;
                    txtValidTo.Text = key.ValidTo.ToShortDateString();
                    // For these types the date is shown as the end of support rather than as the
                    // end of validity.
                    if (key.LicenseTypeE == Decryption.LicenseTypeEnum.Full ||
                        key.LicenseTypeE == Decryption.LicenseTypeEnum.DesignerWF2017 ||
                        key.LicenseTypeE == Decryption.LicenseTypeEnum.WorkformWF2017)
                        lblValidTo.Text = "Support bis:";
                    else
                        lblValidTo.Text = "Gültig bis:";
                    // Returning here skips the clearing below. The clearing runs only when no main
                    // key is stored or the stored key cannot be decoded.
                    return;
                }
            }
            txtLicenseType.Text = string.Empty;
            txtLicenseKey.Text = string.Empty;
            txtValidTo.Text = string.Empty;
        }

        /// <summary>
        /// Clears the key slot for the current mode: LicenseKey and LicenseKeyD in Designer mode,
        /// LicenseKeyF otherwise. Only the key box is emptied, since ShowLicenseInfo is not called,
        /// so the type and date fields keep their values until the next reload.
        /// </summary>
        private void btnDeleteKey_Click(object sender, EventArgs e)
        {
            if (txtLicenseKey.Text == string.Empty)
                return;
            if (Utility.AskUserSayYes("Möchten Sie den Lizenzkey wirklich löschen?", "Lizenzkey"))
            {
                if (_settingsMode == frmSettings2.SettingsModeEnum.Designer)
                {
                    Settings.LicenseKey = string.Empty;
                    Settings.LicenseKeyD = string.Empty;
                }
                else
                    Settings.LicenseKeyF = string.Empty;
                txtLicenseKey.Text = string.Empty;
            }
        }

        /// <summary>
        /// Runs the online registration in a fixed order. The connection test must pass, then all
        /// settings are saved, then frmLicense is shown in the registration mode mapped from
        /// _settingsMode. The display is refreshed only when the dialog returns OK.
        /// </summary>
        private void btnLicenseKey_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (CheckConnection() == false)
                    return;
                //In der Registration muss die Aktuelle Konfiguration in der Datenbank stehen!!!!!
                SaveAllSettings.Invoke(this);
                frmLicense frmLicense = new frmLicense(GetLicenseSettingMode());
                if(frmLicense.ShowDialog() == DialogResult.OK)
                    ShowLicenseInfo();
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Fehler");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Maps each settings mode to a registration mode. Installer maps to Test, and any unlisted
        /// mode throws.
        /// </summary>
        private CMain.RegistrationModeEnum GetLicenseSettingMode()
        {
            switch (_settingsMode)
            {
                case frmSettings2.SettingsModeEnum.Designer:
                    return CMain.RegistrationModeEnum.Enterprise;
                case frmSettings2.SettingsModeEnum.Engine:
                    return CMain.RegistrationModeEnum.Engine;
                case frmSettings2.SettingsModeEnum.Installer:
                    return CMain.RegistrationModeEnum.Test;
                case frmSettings2.SettingsModeEnum.WebApi:
                    return CMain.RegistrationModeEnum.WebApi;
                case frmSettings2.SettingsModeEnum.WebForm:
                    return CMain.RegistrationModeEnum.WebForm;
                case frmSettings2.SettingsModeEnum.WorkForm:
                    return CMain.RegistrationModeEnum.Workform;
                default:
                    throw new Exception("Ungültiger Modus");
            }
        }

        /// <summary>
        /// Toggles the user-count editor; the visibility of the request button doubles as the
        /// open/closed state.
        /// </summary>
        private void btnUserLicense_Click(object sender, EventArgs e)
        {
            if (!btnGetUserLicense.Visible)
            {
                cmbUserCount.Enabled = true;
                btnGetUserLicense.Visible = true;
            }
            else
            {
                cmbUserCount.Enabled = false;
                btnGetUserLicense.Visible = false;
            }
        }

        /// <summary>
        /// Validates and stores a typed key. An empty box restores the stored main key and leaves
        /// edit mode. Otherwise the existing main key, if there is one, and the new key are both
        /// decoded against the company name supplied by the host. Any exception from decoding or
        /// from later steps is caught and reported as an invalid key, and edit mode stays on.
        /// </summary>
        private void btnLicenseOK_Click(object sender, EventArgs e)
        {
            if (txtLicenseKey.Text == string.Empty)
            {
                txtLicenseKey.Text = Settings.LicenseKeyMain;
                SetLiceseMode(false);
                return;
            }
            try
            {
                BueroPlusSettingsEventArgs args = new BueroPlusSettingsEventArgs();
                GetActualBueroPlusSettings.Invoke(this, args);
                Decryption keyAktuell = null;
                if (Settings.LicenseKeyMain != string.Empty)
                {
                    keyAktuell = new Decryption();
                    keyAktuell.CheckLizenseKey(Settings.LicenseKeyMain, args.BPCompanyName);
                }
                Decryption key = new Decryption();
                key.CheckLizenseKey(txtLicenseKey.Text, args.BPCompanyName);
                // Each license type decides which Settings slot receives the key (LicenseKey,
                // LicenseKeyD or LicenseKeyF) and whether it is allowed in this mode and beside
                // the existing key. A return inside a case leaves edit mode active.
                switch (key.LicenseTypeE)
                {
                    case Decryption.LicenseTypeEnum.Enterprise:
                        // An existing Full, DesignerWF2017 or WorkformWF2017 key counts as a
                        // higher level, and the user must confirm replacing it.
                        if (keyAktuell != null)
                        {
                            if (keyAktuell.LicenseTypeE == Decryption.LicenseTypeEnum.Full ||
                                keyAktuell.LicenseTypeE == Decryption.LicenseTypeEnum.DesignerWF2017 ||
                                keyAktuell.LicenseTypeE == Decryption.LicenseTypeEnum.WorkformWF2017)
                            {
                                if (!Utility.AskUserSayYes("Es ist bereits ein Key mit einer höheren Lizenzierungsstufe vorhanden. Möchten Sie diesen wirklich ändern?", "Lizenzierung"))
                                    return;
                            }
                        }
                        Settings.LicenseKey = txtLicenseKey.Text;
                        if (_settingsMode == frmSettings2.SettingsModeEnum.Designer)
                            Settings.LicenseKeyD = string.Empty;
                        else
                            Settings.LicenseKeyF = string.Empty;
                        break;
                    case Decryption.LicenseTypeEnum.Full:
                    case Decryption.LicenseTypeEnum.WebForm:
                        Settings.LicenseKey = txtLicenseKey.Text;
                        if (_settingsMode == frmSettings2.SettingsModeEnum.Designer)
                            Settings.LicenseKeyD = string.Empty;
                        else
                            Settings.LicenseKeyF = string.Empty;
                        break;
                    // Designer-level keys go to LicenseKeyD and are rejected in WorkForm mode.
                    // When a key already exists, they are accepted only if that key is Full; for
                    // example, an existing Enterprise key blocks them.
                    case Decryption.LicenseTypeEnum.DesignerWF2017:
                    case Decryption.LicenseTypeEnum.SmallDesigner:
                        if (_settingsMode == frmSettings2.SettingsModeEnum.WorkForm)
                        {
                            Utility.ShowMessage("Key ist nicht gültig für dieses Modul", "Lizenzierung", MessageBoxIcon.Asterisk);
                            return;
                        }
                        else if (keyAktuell != null)
                        {
                            if (keyAktuell.LicenseTypeE != Decryption.LicenseTypeEnum.Full)
                            {
                                Utility.ShowMessage("Es ist bereits ein Key mit einer höheren Lizenzierungsstufe vorhanden.", "Lizenzierung", MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        Settings.LicenseKeyD = txtLicenseKey.Text;
                        break;
                    // Workform keys go to LicenseKeyF. They are rejected in Designer mode and when
                    // the existing key is Full.
                    case Decryption.LicenseTypeEnum.WorkformWF2017:
                    case Decryption.LicenseTypeEnum.Workform:
                        if (_settingsMode == frmSettings2.SettingsModeEnum.Designer)
                        {
                            Utility.ShowMessage("Key ist nicht gültig für dieses Modul", "Lizenzierung", MessageBoxIcon.Asterisk);
                            return;
                        }
                        else if (keyAktuell != null)
                        {
                            if (keyAktuell.LicenseTypeE == Decryption.LicenseTypeEnum.Full)
                            {
                                Utility.ShowMessage("Es ist bereits ein Key mit einer höheren Lizenzierungsstufe vorhanden.", "Lizenzierung", MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                        Settings.LicenseKeyF = txtLicenseKey.Text;
                        break;
                    // Engine keys are blocked by an existing Full key only while its ValidTo is
                    // today or later, so an expired Full key can be replaced.
                    case Decryption.LicenseTypeEnum.Serverengine:
                    case Decryption.LicenseTypeEnum.Enginewartung:
                        if (_settingsMode == frmSettings2.SettingsModeEnum.Designer)
                        {
                            Utility.ShowMessage("Key ist nicht gültig für dieses Modul", "Lizenzierung", MessageBoxIcon.Asterisk);
                            return;
                        }
                        if (keyAktuell != null)
                        {
                            if (keyAktuell.LicenseTypeE == Decryption.LicenseTypeEnum.Full)
                            {
                                if (keyAktuell.ValidTo >= System.DateTime.Now.Date)
                                {
                                    Utility.ShowMessage("Es ist bereits ein Key mit einer höheren Lizenzierungsstufe vorhanden.", "Lizenzierung", MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }
                        Settings.LicenseKey = txtLicenseKey.Text;
                        break;
                    // Outside Designer and WorkForm modes this case stores nothing, but it still
                    // continues to the date check and leaves edit mode.
                    case Decryption.LicenseTypeEnum.EngineWF2017:
                        {
                            if (_settingsMode == frmSettings2.SettingsModeEnum.Designer)
                            {
                                Utility.ShowMessage("Key ist nicht gültig für dieses Modul", "Lizenzierung", MessageBoxIcon.Asterisk);
                                return;
                            }
                            else if (_settingsMode == frmSettings2.SettingsModeEnum.WorkForm)
                                Settings.LicenseKeyF = txtLicenseKey.Text;
                        }
                        break;
                    // Reseller keys are accepted only in WebApi mode.
                    case Decryption.LicenseTypeEnum.ResellerLicense:
                        if (_settingsMode != frmSettings2.SettingsModeEnum.WebApi)
                        {
                            Utility.ShowMessage("Key ist nicht gültig für dieses Modul", "Lizenzierung", MessageBoxIcon.Asterisk);
                            return;
                        }
                        Settings.LicenseKey = txtLicenseKey.Text;
                        break;
                    default:
                        Utility.ShowMessage("Ungültiger Lizenzkey!", "Lizenzkey", MessageBoxIcon.Warning);
                        return;
                }
                // For these types the key's validity date must not fall before a fixed cutoff,
                // which is parsed from a dd.MM.yyyy string.
                if (key.LicenseTypeE == Decryption.LicenseTypeEnum.DesignerWF2017 ||
                    key.LicenseTypeE == Decryption.LicenseTypeEnum.Serverengine ||
                    key.LicenseTypeE == Decryption.LicenseTypeEnum.Full ||
                    key.LicenseTypeE == Decryption.LicenseTypeEnum.WorkformWF2017 ||
                    key.LicenseTypeE == Decryption.LicenseTypeEnum.ResellerLicense)
                {
                    if (key.ValidTo < DateTime.ParseExact("31.07.2014", "dd.MM.yyyy", null))
                    {
                        Utility.ShowMessage("Der Key ist nicht gültig für diese Programmversion!", "Lizenzkey", MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                SetLiceseMode(false);
                ShowLicenseInfo();
            }
            catch
            {
                Utility.ShowMessage("Lizenzkey ungültig!", "Lizenzkey", MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Discards the typed text by restoring the stored main key, then leaves edit mode.
        /// </summary>
        private void btnLicenseCancel_Click(object sender, EventArgs e)
        {
            txtLicenseKey.Text = Settings.LicenseKeyMain;
            SetLiceseMode(false);
        }

        private void lblLicenseInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the licensing information page in the default browser.
            Process.Start("http://www.vendor.example/pricing/");
        }

        /// <summary>
        /// Requests a key with a different web user count. The combo text must be a non-zero
        /// integer that differs from the current key's WebUserCount, and the user must confirm. A
        /// null response or an empty key string reports failure. A returned key string equal to the
        /// current key means the server registered the count without issuing a new key. Any other
        /// key string is stored in Settings.LicenseKey, the display is reloaded and the user-count
        /// controls are closed.
        /// </summary>
        private void btnGetUserLicense_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtLicenseKey.Text == string.Empty)
                    return;
                Cursor = Cursors.WaitCursor;
                // The current key and user count come from the decoded stored key, not from the
                // text box.
                Decryption des = WorkflowEngine.License;
                //Prüfen, ob User eingegeben wurden
                if (!cmbUserCount.Text.IsInteger() || cmbUserCount.Text.GetInteger(0) == 0)
                {
                    Utility.ShowMessage("Ungültige Anzahl User", "Anzahl User", MessageBoxIcon.Warning);
                    return;
                }
                //Ist die eingegebene Anzahl User gleich wie im Lizenzkey enthalten?
                int count = cmbUserCount.Text.GetInteger(0);
                if (count == des.WebUserCount)
                {
                    Utility.ShowMessage($"Ihr aktueller Lizenzkey enthält bereits {count} User", "Anzahl User", MessageBoxIcon.Warning);
                    return;
                }
                if (!Utility.AskUserSayYes("Möchten Sie wirklich die Anzahl Userlizenzen für WebForm ändern?", "Userlizenzen"))
                    return;
                //Senden an den Lizenzserver
                License response = LicenseService.SendNewUserCountRequest(des.LicenseKey, count);
                if ((response == null) || (response.LicenseKeyString == string.Empty))
                {
                    Utility.ShowMessage("Registrierung fehlgeschlagen. Versuchen Sie es später nochmals oder benachrichtigen Sie ihren Fachhändler.", "Registrierung", MessageBoxIcon.Asterisk);
                    return;
                }
                // Nochmal die gleiche Anzahl User (der Lizenzserver kann die gleiche Anzahl zurückschicken, wenn noch nichts geändert wurde.)
                if (response.LicenseKeyString == des.LicenseKey)
                    Utility.ShowMessage("Neue Anzahl WebUser wurden registriert", "Registrierung", MessageBoxIcon.Asterisk);
                else
                {
                    txtLicenseKey.Text = response.LicenseType;
                    Settings.LicenseKey = response.LicenseKeyString;
                    ShowLicenseInfo();
                    btnGetUserLicense.Visible = false;
                    cmbUserCount.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Fehler beim Senden der Anforderung", Utility.EventIdEnum.Licens618);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnResellerCode_Click(object sender, EventArgs e)
        {
            // Only sets the check label; the code itself is saved later by WriteSettings.
            if (CMain.CheckResellerCode(txtResellerCode.Text))
                lblResellerCodeCheck.Text = @"Code gültig";
            else
                lblResellerCodeCheck.Text = @"Code ungültig";
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            // Does nothing when there is no print key, so no empty text is placed on the
            // clipboard.
            if (txtPrintKey.Text != string.Empty)
            {
                Clipboard.SetText(txtPrintKey.Text);
                Utility.ShowMessage("Der Print Key wurde in die Zwischenablage kopiert", "Kopieren", MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Needs the customer number captured by ShowLicenseInfo. The host supplies the current
        /// company name, which is sent as the client name. Wait blocks the UI thread until the
        /// service task completes. On success the request button is disabled so this panel does not
        /// send the same request twice.
        /// </summary>
        private void btnGetPrintKey_Click(object sender, EventArgs e)
        {
            if (!_bpCustomerNumber.HasText())
                return;
            try
            {
                BueroPlusSettingsEventArgs args = new BueroPlusSettingsEventArgs();
                GetActualBueroPlusSettings.Invoke(this, args);
                string bpClientName = $"{args.BPCompanyName}";
                Task<bool> waitTask = LicenseService.LicenseHolderRequestPrintKey(_bpCustomerNumber, bpClientName);
                waitTask.Wait();
                if (waitTask.Result)
                {
                    Utility.ShowMessage("Die Anforderung wurde gesendet. Da dieser Key manuell erstellt werden muss, wird die Bearbeitung mind. ein Arbeitstag in Anspruch nehmen. In dringenden Fällen kontaktieren sie bitte den Support der Firma RenleTra.", "PrintKey Anforderung", MessageBoxIcon.Asterisk);
                    
                    btnGetPrintKey.Enabled = false;
                }
                else
                    Utility.ShowMessage("Bei dieser Aktion ist ein Fehler aufgetreten. Versuchen Sie es später nochmals.", "Fehler", MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Bei dieser Aktion ist ein Fehler aufgetreten. Versuchen Sie es später nochmals.");
            }
        }
        #endregion
    }
}
