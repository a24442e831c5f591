/*
 * Shows the mobile forms license and the registered mobile devices, and lets the user change
 * either. The parameterless constructor builds the controls and calls LoadSettings, which decodes
 * WorkflowData.Settings.LicenseKeyMF into the license fields and binds the loaded device list to
 * the grid. WriteSettings saves that list. Editing the key is a two-step mode switched by
 * SetEditMode: "..." opens it, OK checks the typed key with BraroTro.Decryption against the
 * company name supplied by the GetActualBueroPlusSettings event, and Cancel restores the stored
 * key. _deviceList is shared by the grid binding, the device edit dialog and saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkflowCommon.SettingsForm
{
    public partial class MobileFormsSettingsPanel : SettingsPanel, ISettingsPanel
    {
        #region Constructors
        public MobileFormsSettingsPanel()
        {
            InitializeComponent();

            // This runs before the chained constructor assigns _settingsMode, so loading cannot
            // depend on the mode. The mode is read later, in the Load handler.
            LoadSettings();
        }

        public MobileFormsSettingsPanel(frmSettings2.SettingsModeEnum settingsMode)
            : this()
        {
            _settingsMode = settingsMode;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holds the list bound to the grid. frmMobileDevice edits its entries, and SaveDeviceList
        /// writes it back. It stays null until a load succeeds.
        /// </summary>
        private WorkflowData.MobileDeviceInfoList _deviceList = null;
        /// <summary>
        /// When the parameterless constructor is used alone, this keeps the enum's default value.
        /// </summary>
        private frmSettings2.SettingsModeEnum _settingsMode;


        #endregion

        #region Events
        public event EnableDisableMainButtonsHandler EnableDisableMainButtons;
        public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
        public event RestartHandler Restart;
        public event SaveSettingsHandler SaveAllSettings;
        #endregion

        #region public Variables
        public bool PerformRestart { get; set; }
        #endregion

        #region public functions
        public void LoadSettings()
        {
            // Reset to false on every load.
            PerformRestart = false;

            ShowLicenseInfo();
            LoadDeviceList();
        }

        /// <summary>
        /// The license key is not saved here. The OK and delete handlers write
        /// WorkflowData.Settings.LicenseKeyMF directly.
        /// </summary>
        public void WriteSettings()
        {

            SaveDeviceList();
        }
        #endregion

        #region Lizenzierung
        private void btnEnterKey_Click(object sender, EventArgs e)
        {
            SetEditMode(true);
            txtLicenseKey.Focus();
        }

        private void btnDeleteKey_Click(object sender, EventArgs e)
        {
            // An empty key box means there is nothing to delete, so the user is not asked.
            if (txtLicenseKey.Text == string.Empty)
            {
                return;
            }

            if (!BraroTro.Utility.AskUserSayYes("Möchten Sie den Lizenzkey wirklich löschen?", "Lizenzkey"))
            {
                return;
            }

            WorkflowData.Settings.LicenseKeyMF = string.Empty;
            txtLicenseKey.Text = string.Empty;
        }

        private void btnLicenseOK_Click(object sender, EventArgs e)
        {
            // OK on an empty box acts like Cancel: the stored key is shown again and edit mode
            // ends.
            if (txtLicenseKey.Text == string.Empty)
            {
                txtLicenseKey.Text = WorkflowData.Settings.LicenseKeyMF;

                SetEditMode(false);
                return;
            }

            try
            {
                BueroPlusSettingsEventArgs settings = new BueroPlusSettingsEventArgs();
                // The host must handle this event and fill settings.BPCompanyName, which both key
                // checks below use. Any exception raised on the way ends in the catch block.
                GetActualBueroPlusSettings(this, settings);

                BraroTro.Decryption dec = null;
                // The stored key is decoded only to learn its type, so that a downgrade can be
                // confirmed below.
                if (WorkflowData.Settings.LicenseKeyMF != string.Empty)
                {
                    dec = new BraroTro.Decryption();
                    dec.CheckLizenseKey(WorkflowData.Settings.LicenseKeyMF, settings.BPCompanyName);
                }
                BraroTro.Decryption checkKey = new BraroTro.Decryption();
                checkKey.CheckLizenseKey(txtLicenseKey.Text, settings.BPCompanyName);

                // Example: the new key is MobileForms and the stored one is MobileWFC, so the user
                // is asked to confirm. Answering no returns while still in edit mode. MobileWFC
                // and MobileWFCTester keys are stored without asking. Any other type gives a
                // warning and also leaves edit mode on.
                switch (checkKey.LicenseTypeE)
                {
                    case BraroTro.Decryption.LicenseTypeEnum.MobileForms:
                        if (dec != null)
                        {
                            if (dec.LicenseTypeE == BraroTro.Decryption.LicenseTypeEnum.MobileWFC)
                            {
                                if (!BraroTro.Utility.AskUserSayYes("Es ist bereits ein Key mit einer höheren Lizenzierungsstufe vorhanden. Möchten Sie diesen wirklich ändern?", "Lizenzierung"))
                                {
                                    return;
                                }
                            }
                        }
                        WorkflowData.Settings.LicenseKeyMF = txtLicenseKey.Text;
                        break;
                    case BraroTro.Decryption.LicenseTypeEnum.MobileWFC:
                    case BraroTro.Decryption.LicenseTypeEnum.MobileWFCTester:
                        WorkflowData.Settings.LicenseKeyMF = txtLicenseKey.Text;
                        break;
                    default:
                        BraroTro.Utility.ShowMessage("Ungültiger Lizenzkey!", "Lizenzkey", MessageBoxIcon.Warning);
                        return;
                }

                // Reached only after the key was stored. Leaving edit mode and redisplaying the
                // license reads the new key back from settings.
                SetEditMode(false);
                ShowLicenseInfo();
            }
            catch
            {
                // Edit mode stays active, so the user can correct the key or cancel.
                BraroTro.Utility.ShowMessage("Lizenzkey ungültig!", "Lizenzkey", MessageBoxIcon.Warning);
            }

        }


        private void btnLicenseCancel_Click(object sender, EventArgs e)
        {
            txtLicenseKey.Text = WorkflowData.Settings.LicenseKeyMF;
            SetEditMode(false);
        }

        private void btnLicenseKey_Click(object sender, EventArgs e)
        {
            try
            {
                // A mobile forms license can only be requested after the main engine key is set.
                if (WorkflowData.Settings.LicenseKeyMain == string.Empty)
                {
                    BraroTro.Utility.ShowMessage("Lizenzieren Sie zuerst Workflow+ Engine", "Lizenzkey", MessageBoxIcon.Warning);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;
                frmLicense KeyForm = new frmLicense(CMain.RegistrationModeEnum.MobileForms);
                // The license fields are refreshed only when the dialog ends with OK.
                if (KeyForm.ShowDialog() == DialogResult.OK)
                {
                    ShowLicenseInfo();
                }

            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        private void btnUserLicense_Click(object sender, EventArgs e)
        {

        }

        private void btnGetUserLicense_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// true makes the key box editable and shows OK and Cancel. It hides "..." and the info
        /// link and disables the other license controls. The host receives the inverted flag, so
        /// its main buttons are disabled while editing.
        /// </summary>
        private void SetEditMode(bool SetEditMode)
        {


            btnEnterKey.Visible = !SetEditMode;
            txtLicenseKey.ReadOnly = !SetEditMode;
            btnLicenseOK.Visible = SetEditMode;
            btnLicenseCancel.Visible = SetEditMode;
            btnLicenseKey.Enabled = !SetEditMode;
            if (EnableDisableMainButtons != null)
            {
                EnableDisableMainButtons(this, !SetEditMode);
            }

            lblLicenseInfo.Visible = !SetEditMode;
            panelUserLicense.Enabled = !SetEditMode;

        }

        /// <summary>
        /// Decodes the stored key with the company name from WorkflowData.Settings, not from the
        /// event. If the key is empty, all three fields are cleared.
        /// </summary>
        private void ShowLicenseInfo()
        {
            try
            {
                if (WorkflowData.Settings.LicenseKeyMF != string.Empty)
                {
                    BraroTro.Decryption dec = new BraroTro.Decryption();
                    try
                    {
                        // A failed check is ignored here, so the fields below show whatever state
                        // the Decryption object holds.
                        dec.CheckLizenseKey(WorkflowData.Settings.LicenseKeyMF,
                        WorkflowData.Settings.BPCompanyName);
                    }
                    catch
                    {
                    }
                    if (dec != null)
                    {
                        txtLicenseType.Text = dec.LicenseTypeText;

                        // Example: with WebUserCount 5 the type reads "<type text> 5 User", and
                        // the combo box, which lists 2 and 5, shows 5.
                        txtLicenseType.Text += $" {dec.WebUserCount} User";
                        cmbUserCount.Text = dec.WebUserCount.ToString();
                        

                        txtLicenseKey.Text = dec.LicenseKey;
                        txtValidTo.Text = dec.ValidTo.ToShortDateString();
                        lblValidTo.Text = "Gültig bis:";
                        return;
                    }
                }
                txtLicenseType.Text = string.Empty;
                txtLicenseKey.Text = string.Empty;
                txtValidTo.Text = string.Empty;
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler beim Laden der Lizenz");
            }
        }
        #endregion

        #region Devices
        private void LoadDeviceList()
        {
            try
            {
                // Replaces _deviceList with a freshly loaded instance, which drops any unsaved
                // edits.
                _deviceList = WorkflowData.MobileDeviceInfoList.LoadDeviceList();

                // With auto-generation off, only the designer columns appear, mapped to list
                // properties by DataPropertyName.
                devicesDataGridView.AutoGenerateColumns = false;
                // Clearing the source first forces the grid to rebind even when the same instance
                // is assigned again. The edit handler uses the same step.
                devicesDataGridView.DataSource = null;
                devicesDataGridView.DataSource = _deviceList;
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler beim Laden der Geräteliste");
            }
        }

        private void SaveDeviceList()
        {
            try
            {
                WorkflowData.MobileDeviceInfoList.SaveDeviceList(_deviceList);
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler beim Speichern der Geräteliste");
            }
        }

        private void devicesDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the "..." button column of a data row opens the editor, because RowIndex is -1
            // for the header. The row index is used directly as the index into _deviceList.
            if (e.ColumnIndex == colEdit.Index && e.RowIndex >= 0)
            {
                frmMobileDevice deviceConfigurationFormula = new frmMobileDevice(_deviceList[e.RowIndex]);
                deviceConfigurationFormula.StartPosition = FormStartPosition.CenterParent;
                DialogResult result = deviceConfigurationFormula.ShowDialog(this);

                // OK rebinds to show the edited entry and saves at once. Abort discards the edits
                // by reloading from storage. Any other result leaves the list as it is.
                if (result == DialogResult.OK)
                {
                    devicesDataGridView.DataSource = null;
                    devicesDataGridView.DataSource = _deviceList;

                    SaveDeviceList();
                }
                else if (result == DialogResult.Abort)
                {
                    LoadDeviceList();
                }
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Saving first keeps edits in the current list from being lost by the reload.
            SaveDeviceList();
            LoadDeviceList();
        }
        #endregion

        private void MobileFormsSettingsPanel_Load(object sender, EventArgs e)
        {
            // In MobileWebForms mode the device panel is moved to the top left and given the whole
            // panel size, which covers the license controls. This runs on Load, after the
            // constructor has set _settingsMode.
            if (_settingsMode == frmSettings2.SettingsModeEnum.MobileWebForms)
            {
                panelDevices.Location = new Point(0, 0);
                panelDevices.Size = Size;
            }
        }
    }
}
