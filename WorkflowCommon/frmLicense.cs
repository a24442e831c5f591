/*
 * Drives the licensing dialog: it tries to fetch an existing license from the license service when
 * it loads, offers the trial, enterprise and single-module choices, and registers the customer to
 * get a new key. The constructor with a mode calls InitForm, which relabels the product groups for
 * that mode and starts loading resellers in the background. Load then checks stored keys and
 * either closes with OK or enables the groups that fit the current license type. A product button
 * runs ShowRegistration, which reads customer data from Büro+ and shows the registration panel.
 * The register button then validates input, calls the service and stores the returned key in the
 * setting that matches the registration mode.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static WorkflowCommon.CMain;
using BraroTro;
using WorkflowData;
using WorkflowEngineNS;
using WorkflowEngineNS.LicenseRestService.Model;
using LicenseRestService = WorkflowEngineNS.LicenseRestService;

namespace WorkflowCommon
{
    public partial class frmLicense : Form
    {
        /// <summary>
        /// Set by ShowRegistration from the product button. btnRegistration_Click changes it to
        /// TestMobileForms when a trial is started from the MobileForms dialog, and SetKey branches
        /// on it.
        /// </summary>
        private RegistrationModeEnum _registrationMode;
        /// <summary>
        /// Mode the dialog was opened for. It chooses the labels in InitForm, the checks in Load
        /// and the modules asked for in CheckFullVersion.
        /// </summary>
        private RegistrationModeEnum _settingMode;
        /// <summary>
        /// The three Büro+ customer values are filled by reference through GetKundendaten. Every
        /// service lookup here needs all three to be non-empty.
        /// </summary>
        private string _bpCompanyName;
        private string _bpZip;
        private string _bpCustomerNo;
        /// <summary>
        /// Holder data returned by the service for this customer, or null. SendRegisterData updates
        /// it in place, or creates a new one, before sending it back.
        /// </summary>
        private LicenseHolder _licenseHolder;
        public frmLicense()
        {
            // Only builds the controls. Forms made with this constructor skip InitForm's
            // relabelling and reseller loading.
            InitializeComponent();
        }
        public frmLicense(RegistrationModeEnum settingMode)
             : this()
        {
            _settingMode = settingMode;
            // _settingMode must be set before InitForm, because its switch reads it.
            InitForm();
        }
        private void InitForm()
        {
            _bpCompanyName = String.Empty;
            _bpCustomerNo = String.Empty;
            _bpZip = String.Empty;
            cmbCountry.AutoCompleteSource = AutoCompleteSource.ListItems;
            // The registration panel is stacked on the trial group and kept hidden until
            // ShowRegistration brings it to the front.
            grpRegistration.Location = grpTestVersion.Location;
            grpRegistration.Visible = false;
            switch (_settingMode)
            {
                case RegistrationModeEnum.Workform:
                case RegistrationModeEnum.WebForm:
                    grpSingleModule.Text = "WorkForm+ / WebForm";
                    lblSingleModule.Text = "Hier lizenzieren Sie WorkForm+ bzw. WebForm als separates Module, wenn Sie nicht den gesamten Funktionsumfang von Workflow+ benötigen.";
                    btnSingleModule.Text = "WorkForm+ Lizenz erwerben";
                    break;
                case RegistrationModeEnum.Engine:
                    grpSingleModule.Text = "Workflow+ Engine";
                    lblSingleModule.Text = "Sie möchten nur die Workflow+ Engine ohne den Designer verwenden.";
                    btnSingleModule.Text = "Engine Lizenz erwerben";
                    lblWebFormUser2.Visible = false;
                    cmbWebFormUsers2.Visible = false;
                    break;
                case RegistrationModeEnum.WebApi:
                    grpEnterpriseVersion.Text = "Workflow+ WebApi";
                    lblEnterpriseVersion.Text = "Workflow+ WebApi für den Büro+ Datenbankzugriff mittels Rest Service.";
                    btnEnterpriseVersion.Text = "WebApi Lizenz erwerben";
                    lblWebFormUser1.Text = "Anzahl WebApi User:";
                    grpSingleModule.Visible = false;
                    break;
                case RegistrationModeEnum.MobileForms:
                    grpEnterpriseVersion.Text = "Workflow+ MobileForms";
                    lblEnterpriseVersion.Text = "Mit Workflow+ MobileForms nutzen Sie die WorkForm+ Formulare auf Handys und Tablets basierend auf Android oder iOS.";
                    btnEnterpriseVersion.Text = "MobileForms Lizenz erwerben";
                    lblWebFormUser1.Text = "Anzahl Gleichzeitige User:";
                    // MobileForms offers only 2 or 5 concurrent users. The designer's default text
                    // "5" stays selected.
                    lblTestVersion.Text = "Testen Sie Workflow+ MobileForms 30 Tage lang gratis und unverbindlich.";
                    grpSingleModule.Visible = false;
                    cmbWebFormUsers1.Items.Clear();
                    cmbWebFormUsers1.Items.Add("2");
                    cmbWebFormUsers1.Items.Add("5");
                    break;
                default:
                    grpSingleModule.Visible = false;
                    break;
            }
            // Runs on a separate thread, so the dialog can open before the reseller list arrives.
            LoadReseller();
        }
        private void frmLicense_Load(Object sender, EventArgs e)
        {
            int width = Width;
            // Shrinks the window to the left column of product groups: 552 + 2 × 12 + 16 = 592
            // pixels wide. The wide designer layout only exists to hold the registration panel
            // beside them.
            Width = grpTestVersion.Width + 2 * grpTestVersion.Left + 16;
            // Moves the window right by half of the width it lost, so its center stays where it
            // was.
            Left += (width - Width) / 2;
            if (WorkflowData.Settings.BPCompanyName == String.Empty)
            {
                Utility.ShowMessage("Für die Lizenzierung sind die Büro+ Verbindungsdaten (Firma, User, Mandant) erforderlich.\r\nErfassen sie diese und versuchen sie es erneut", "Lizenzierung",
                                     MessageBoxIcon.Warning);
                // No return follows, so the license checks below still run in the same Load call.
                DialogResult = DialogResult.Retry;
            }
            if (_settingMode == RegistrationModeEnum.MobileForms)
            {
                // MobileForms only asks the service when no MobileForms key is stored yet.
                if (WorkflowData.Settings.LicenseKeyMF == String.Empty)
                {
                    if (CheckFullVersionMobileForms())
                    {
                        Utility.ShowInfo("Die MobileForms Lizenz wurde erfolgreich aktiviert.", "Lizenz");
                        DialogResult = DialogResult.OK;
                        return;
                    }
                }
            }
            else
            {
                // An empty main key or a trial license triggers a lookup on the server, so a
                // license bought since then is picked up without registering again.
                if (WorkflowData.Settings.LicenseKeyMain == String.Empty || WorkflowEngine.License.LicenseTypeE == Decryption.LicenseTypeEnum.Test)
                {
                    if (CheckFullVersion())
                    {
                        Utility.ShowInfo("Ihre Lizenz wurde erfolgreich aktiviert.", "Lizenz");
                        DialogResult = DialogResult.OK;
                        return;
                    }
                }
                if (WorkflowData.Settings.LicenseKeyMain != String.Empty)
                {
                    var decryption = WorkflowEngine.License;
                    // An expired stored license gets one more server lookup before the groups are
                    // enabled or disabled.
                    if (decryption.ValidTo < DateTime.Now)
                    {
                        if (CheckFullVersion())
                        {
                            Utility.ShowInfo("Ihre Lizenz wurde erfolgreich aktiviert.", "Lizenz");
                            DialogResult = DialogResult.OK;
                            return;
                        }
                    }
                    // The remaining checks only switch groups on or off by license type. A stored
                    // trial hides the trial offer, while a runtime license, or a type not listed,
                    // locks all three groups.
                    if (decryption.LicenseTypeE == Decryption.LicenseTypeEnum.Test)
                    {
                        grpTestVersion.Enabled = false;
                    }
                    else if (decryption.LicenseTypeE == Decryption.LicenseTypeEnum.Runtime)
                    {
                        grpTestVersion.Enabled = false;
                        grpEnterpriseVersion.Enabled = false;
                        grpSingleModule.Enabled = false;
                    }
                    else if (decryption.LicenseTypeE == Decryption.LicenseTypeEnum.BPCloud2019 || decryption.LicenseTypeE == Decryption.LicenseTypeEnum.BPRest)
                    {
                        grpTestVersion.Enabled = false;
                        grpEnterpriseVersion.Enabled = true;
                        grpSingleModule.Enabled = false;
                    }
                    else if (decryption.LicenseTypeE == Decryption.LicenseTypeEnum.NotInitialized)
                    {
                        grpTestVersion.Enabled = false;
                    }
                    else
                    {
                        grpTestVersion.Enabled = false;
                        grpEnterpriseVersion.Enabled = false;
                        grpSingleModule.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only when the service returns a MobileForms key that differs from the
        /// stored one and is valid until today or later. It stores that key in LicenseKeyMF. Any
        /// exception is swallowed and counts as false.
        /// </summary>
        private bool CheckFullVersionMobileForms()
        {
            try
            {
                BpApplication.BPApplication.GetKundendaten(ref _bpCustomerNo, ref _bpCompanyName, ref _bpZip);
                if ((_bpCompanyName != String.Empty) && (_bpCustomerNo != String.Empty) && (_bpZip != String.Empty))
                {
                    // The license is looked up by company name and ZIP. The customer number is
                    // only used for the emptiness check.
                    var license = LicenseRestService.LicenseService.WorkflowLicenseGet(_bpCompanyName, _bpZip, WorkflowData.Settings.WorkflowModuleEnum.MobileForms);
                    if (license == null)
                    {
                        return false;
                    }
                    var decryption = new Decryption();
                    decryption.CheckLizenseKey(license.LicenseKeyString, _bpCompanyName);
                    // The same key is already stored, so there is nothing new to activate.
                    if (WorkflowData.Settings.LicenseKeyMF == license.LicenseKeyString)
                    {
                        return false;
                    }
                    // Compared with today's date, so a key whose ValidTo falls on today still
                    // counts as valid.
                    if (decryption.ValidTo >= DateTime.Now.Date)
                    {
                        WorkflowData.Settings.LicenseKeyMF = license.LicenseKeyString;
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Asks the service for a designer license first and stores any non-empty key in
        /// LicenseKey. Only when that key is empty does it try a module picked from _settingMode.
        /// Returns false on any exception or when nothing usable is found.
        /// </summary>
        private bool CheckFullVersion()
        {
            try
            {
                BpApplication.BPApplication.GetKundendaten(ref _bpCustomerNo, ref _bpCompanyName, ref _bpZip);
                if ((_bpCompanyName != String.Empty) && (_bpCustomerNo != String.Empty) && (_bpZip != String.Empty))
                {
                    var license = LicenseRestService.LicenseService.WorkflowLicenseGet(_bpCompanyName, _bpZip, WorkflowData.Settings.WorkflowModuleEnum.Designer);
                    if (license == null)
                    {
                        return false;
                    }
                    var decryption = new Decryption();
                    decryption.CheckLizenseKey(license.LicenseKeyString, _bpCompanyName);
                    // The server still returns the same trial key the customer already has.
                    // Returning false keeps the dialog open so an upgrade can be chosen.
                    if ((WorkflowData.Settings.LicenseKey == license.LicenseKeyString) && (decryption.LicenseTypeE == Decryption.LicenseTypeEnum.Test))
                    {
                        return false;
                    }
                    if (license.LicenseKeyString != String.Empty)
                    {
                        WorkflowData.Settings.LicenseKey = license.LicenseKeyString;
                        return true;
                    }
                    var key = String.Empty;
                    // Enterprise asks for the Designer module again; every other mode asks for the
                    // WorkForm module.
                    var module = _settingMode == RegistrationModeEnum.Enterprise ? WorkflowData.Settings.WorkflowModuleEnum.Designer : WorkflowData.Settings.WorkflowModuleEnum.Workform;
                    license = LicenseRestService.LicenseService.WorkflowLicenseGet(_bpCompanyName, _bpZip, module);
                    if (license != null)
                    {
                        key = license.LicenseKeyString;
                    }
                    if (key != String.Empty)
                    {
                        // Enterprise and WebForm keep the key in the main LicenseKey.
                        if (_settingMode == RegistrationModeEnum.Enterprise || _settingMode == RegistrationModeEnum.WebForm)
                        {
                            WorkflowData.Settings.LicenseKey = key;
                            return true;
                        }
                    }
                    // Workform stores the key separately in LicenseKeyF. Other modes, such as
                    // Engine or WebApi, end with false.
                    if (key != String.Empty && _settingMode == RegistrationModeEnum.Workform)
                    {
                        WorkflowData.Settings.LicenseKeyF = key;
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Prefills the registration fields from the holder data saved on the server. It reads the
        /// customer number and ZIP from the text boxes, so ShowRegistration must fill those boxes
        /// first. On failure the fields keep their current text.
        /// </summary>
        private void GetRegistrationInfo()
        {
            try
            {
                BpApplication.BPApplication.GetKundendaten(ref _bpCustomerNo, ref _bpCompanyName, ref _bpZip);
                if ((_bpCompanyName != String.Empty) && (_bpCustomerNo != String.Empty) && (_bpZip != String.Empty))
                {
                    _licenseHolder = LicenseRestService.LicenseService.LicenseHolderGet(txtCustomerNo.Text, txtZip.Text);
                    if (_licenseHolder != null)
                    {
                        txtContact.Text = _licenseHolder.ContactName;
                        txtStreet.Text = _licenseHolder.Street;
                        txtCity.Text = _licenseHolder.City;
                        cmbCountry.Text = _licenseHolder.Country;
                        txtEMail.Text = _licenseHolder.EMail;
                        txtPhone.Text = _licenseHolder.Phone1;
                        // Done through SelectReseller, so an empty value or a missing match leaves
                        // the reseller box as it is.
                        SelectReseller(_licenseHolder.Reseller);
                        txtRemark.Text = _licenseHolder.Description;
                    }
                }
            }
            catch
            {
                // ignored
            }
        }
        private void LoadReseller()
        {
            var loaderThread = new System.Threading.Thread(LoadResellerThread);
            loaderThread.Start();
        }
        /// <summary>
        /// Blocks this background thread until the reseller list arrives, then binds it. Items show
        /// CustomerName and use IdReseller as their value. On error the box stays unbound and the
        /// message is only kept in a local variable.
        /// </summary>
        private void LoadResellerThread()
        {
            try
            {
                var task = LicenseRestService.LicenseService.GetResellerListAsync();
                task.Wait();
                var resellerList = task.Result;
                cmbReseller.DisplayMember = "CustomerName";
                cmbReseller.ValueMember = "IdReseller";
                cmbReseller.DataSource = resellerList;
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }
        /// <summary>
        /// Callers receive Abort rather than the button's designer Cancel value.
        /// </summary>
        private void btnClose_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }
        private void btnTestVersion_Click(Object sender, EventArgs e)
        {
            ShowRegistration(RegistrationModeEnum.Test);
        }
        private void btnEnterpriseVersion_Click(Object sender, EventArgs e)
        {
            // The enterprise group is relabelled for WebApi and MobileForms in InitForm, so the
            // same button registers whichever product it currently shows.
            if (_settingMode == RegistrationModeEnum.WebApi)
            {
                ShowRegistration(RegistrationModeEnum.WebApi);
            }
            else if (_settingMode == RegistrationModeEnum.MobileForms)
            {
                ShowRegistration(RegistrationModeEnum.MobileForms);
            }
            else
            {
                ShowRegistration(RegistrationModeEnum.Enterprise);
            }
        }
        private void btnSingleModule_Click(Object sender, EventArgs e)
        {
            // The single-module group is only visible for Workform, WebForm and Engine, so the
            // opening mode is passed through unchanged.
            ShowRegistration(_settingMode);
        }
        private void btnBack1_Click(Object sender, EventArgs e)
        {
            // Only hides the panel; _registrationMode stays as it was until another product button
            // is pressed.
            grpRegistration.Visible = false;
        }
        private void btnRegistration_Click(Object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // A trial started from the MobileForms dialog is sent as TestMobileForms, so
                // SetKey writes the key to LicenseKeyMF instead of the main key.
                if (_settingMode == RegistrationModeEnum.MobileForms && _registrationMode == RegistrationModeEnum.Test)
                {
                    _registrationMode = RegistrationModeEnum.TestMobileForms;
                }
                if (SendRegisterData())
                {
                    // Closes the dialog only after a successful registration. Validation or
                    // service failures leave it open so the user can correct input and try again.
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Fehler beim Registrieren");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        private void ShowRegistration(RegistrationModeEnum RegMode)
        {
            Cursor.Current = Cursors.WaitCursor;
            var connectFinished = false;
            // Keeps retrying the Büro+ connection until it succeeds. Cancel in the prompt returns
            // without showing the panel.
            while (connectFinished == false)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    BpApplication.BPApplication.GetKundendaten(ref _bpCustomerNo, ref _bpCompanyName, ref _bpZip);
                    connectFinished = true;
                }
                catch
                {
                    Cursor.Current = Cursors.Default;
                    if (MessageBox.Show(
                        "Es kann keine Verbindung zu Büro+ hergestellt werden.Überprüfen sie die Verbindungseinstellungen.",
                        "Verbindung Büro+", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) ==
                        DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            // The Büro+ values go into read-only boxes. GetRegistrationInfo reads the customer
            // number and ZIP from them, which is why these lines come first.
            txtCompanyName.Text = _bpCompanyName;
            txtZip.Text = _bpZip;
            txtCustomerNo.Text = _bpCustomerNo;
            GetRegistrationInfo();
            _registrationMode = RegMode;
            // TestMobileForms is not a case here, because it is only set later in
            // btnRegistration_Click. The title stays as set for Test.
            switch (RegMode)
            {
                case RegistrationModeEnum.Enterprise:
                    grpRegistration.Text = "Enterprise Version registrieren";
                    break;
                case RegistrationModeEnum.Test:
                    grpRegistration.Text = "Testversion registrieren";
                    break;
                case RegistrationModeEnum.Workform:
                case RegistrationModeEnum.WebForm:
                    grpRegistration.Text = "WorkForm+ registrieren";
                    break;
                case RegistrationModeEnum.Engine:
                    grpRegistration.Text = "Engine registrieren";
                    break;
                case RegistrationModeEnum.WebApi:
                    grpRegistration.Text = "WebApi registrieren";
                    break;
                case RegistrationModeEnum.MobileForms:
                    grpRegistration.Text = "MobileForms registrieren";
                    break;
            }
            grpRegistration.Visible = true;
            grpRegistration.BringToFront();
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Case-insensitive prefix match on each item's string form. The loop does not stop early,
        /// so the last matching item wins.
        /// </summary>
        private void SelectReseller(String Reseller)
        {
            if (Reseller == String.Empty)
            {
                return;
            }
            foreach (var reseller in cmbReseller.Items)
            {
                if (reseller.ToString().StartsWithIgnoreCase( Reseller))
                {
                    cmbReseller.Text = reseller.ToString();
                }
            }
        }
        /// <summary>
        /// Selects a reseller by the IdReseller value member. An empty Guid is skipped, and any
        /// exception leaves the current selection unchanged.
        /// </summary>
        private void SelectReseller(Guid idReseller)
        {
            try
            {
                if (idReseller == Guid.Empty)
                {
                    return;
                }
                cmbReseller.SelectedValue = idReseller;
            }
            catch
            {
                // ignored
            }
        }
        private void GenerateKey()
        {
            WorkflowData.Settings.LicenseKey = Decryption.CreateTestkey("Testkey");
        }
        /// <summary>
        /// Validates the fields, then sends the holder data with a user count and the mode name. It
        /// returns true only when the service returns a license, whose key is stored by SetKey. An
        /// empty result and an exception both show a message and return false.
        /// </summary>
        private Boolean SendRegisterData()
        {
            if (!CheckData())
            {
                return false;
            }
            // Modes without a user choice, such as Test, Engine and WebApi, are sent with 5 users.
            var users = 5;
            if (_registrationMode == RegistrationModeEnum.Enterprise)
            {
                users = (cmbWebFormUsers1.Text).GetInteger();
            }
            else if (_registrationMode == RegistrationModeEnum.Workform || _registrationMode == RegistrationModeEnum.WebForm || _registrationMode == RegistrationModeEnum.MobileForms)
            {
                users = (cmbWebFormUsers2.Text).GetInteger();
            }
            // Raises any count below 5 to 5. For example, "2" from the MobileForms list is sent as
            // 5, while "25" is sent as 25.
            if (users < 5)
            {
                users = 5;
            }
            try
            {
                if (_licenseHolder == null)
                {
                    _licenseHolder = new LicenseHolder();
                }
                // The company name is sent as the holder's identification.
                _licenseHolder.Identification = txtCompanyName.Text;
                _licenseHolder.CustomerNumber = txtCustomerNo.Text;
                _licenseHolder.ContactName = txtContact.Text;
                _licenseHolder.Street = txtStreet.Text;
                _licenseHolder.ZIP = txtZip.Text;
                _licenseHolder.City = txtCity.Text;
                _licenseHolder.Country = cmbCountry.Text;
                _licenseHolder.EMail = txtEMail.Text;
                _licenseHolder.Phone1 = txtPhone.Text;
                if (cmbReseller.SelectedItem != null)
                {
                    // The bound reseller items are LicenseHolder objects, so the selected item is
                    // cast to read its IdReseller.
                    var reseller = (LicenseHolder) cmbReseller.SelectedItem;
                    _licenseHolder.IdReseller = reseller.IdReseller;
                }
                _licenseHolder.Description = txtRemark.Text;
                // The mode goes to the service as its enum name, for example "Enterprise" or
                // "TestMobileForms".
                var license = LicenseRestService.LicenseService.WorkflowRegister(_licenseHolder, users, _registrationMode.ToString());
                if (license != null)
                {
                    SetKey(license.LicenseKeyString, _registrationMode);
                    Utility.ShowInfo("Die Registrierung war erfolgreich.", "Registrieren");
                    return true;
                }
                Utility.ShowInfo("Bei der Registrierung ist ein Fehler aufgetreten: Ungültiger Rückgabewert.\r\n\r\nVersuchen sie es nochmals oder wenden sie sich an den Support der Firma " + WorkflowEngineNS.Properties.Resources.SupportInfo, "Registrieren");
                return false;
            }
            catch
            {
                Utility.ShowMessage( "Fehler bei der Registrierung von Workflow+. Möglicherweise besteht keine Internetverbidung oder der Dienst ist momentan nicht verfügbar.", "Fehler", MessageBoxIcon.Error); 
                return false;
            }
        }
        /// <summary>
        /// Chooses the setting from the _registrationMode field: Workform keys go to LicenseKeyF,
        /// both MobileForms modes go to LicenseKeyMF, and all others go to LicenseKey.
        /// </summary>
        private void SetKey( String Key,RegistrationModeEnum RegMode)
        {
            if (_registrationMode == RegistrationModeEnum.Workform)
            {
                WorkflowData.Settings.LicenseKeyF = Key;
            }
            else if (_registrationMode == RegistrationModeEnum.TestMobileForms || _registrationMode == RegistrationModeEnum.MobileForms)
            {
                WorkflowData.Settings.LicenseKeyMF = Key;
            }
            else
            {
                WorkflowData.Settings.LicenseKey = Key;
            }
        }
        /// <summary>
        /// Checks the required fields in a fixed order. Every empty field gets an error icon, but
        /// focus goes only to the first one. For example, if city and phone are empty, both are
        /// marked and the city box gets focus.
        /// </summary>
        private Boolean CheckData()
        {
            var result = true;
            // Clears the icons from an earlier attempt, so only fields that are still empty stay
            // marked.
            errorProvider1.Clear();
            if (txtContact.Text == String.Empty)
            {
                errorProvider1.SetError(txtContact, "Ansprechperson muss erfasst werden");
                txtContact.Focus();
                result = false;
            }
            if (txtCity.Text == String.Empty)
            {
                errorProvider1.SetError(txtCity, "Ort muss erfasst werden");
                if (result)
                {
                    txtCity.Focus();
                }
                result = false;
            }
            if (cmbCountry.Text == String.Empty)
            {
                errorProvider1.SetError(cmbCountry, "Land muss erfasst werden");
                if (result)
                {
                    cmbCountry.Focus();
                }
                result = false;
            }
            if (txtStreet.Text == String.Empty)
            {
                errorProvider1.SetError(txtStreet, "Strasse muss erfasst werden");
                if (result)
                {
                    txtStreet.Focus();
                }
                result = false;
            }
            if (txtPhone.Text == String.Empty)
            {
                errorProvider1.SetError(txtPhone, "Tel. Nr. muss erfasst werden");
                if (result)
                {
                    txtPhone.Focus();
                }
                result = false;
            }
            if (txtEMail.Text == String.Empty)
            {
                errorProvider1.SetError(txtEMail, "E-Mail Adresse muss erfasst werden");
                if (result)
                {
                    txtEMail.Focus();
                }
                result = false;
            }
            return result;
        }
    }
}
