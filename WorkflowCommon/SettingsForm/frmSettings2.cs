/*
 * Settings dialog with a page list on the left (selectionList1) and a host area (panel1) on the
 * right, where each settings page is created the first time it is selected and then brought to the
 * front. The constructor's mode hides the pages that do not apply, and the tab value picks the
 * page opened on Load. OK and Cancel, import/export and a panel's own requests all go through
 * SaveSettings(), which has every page created so far write its values and then raises
 * SaveSettingsEvent. File import and export go through the static LoadSettings/SaveSettings pair,
 * which move the static Settings values to and from a NameValueList XML file. Before the first
 * import, the current Settings are saved to a temp file so that Cancel can restore them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BraroTro;
using WorkflowData;
using WorkflowEngineNS.Functions;

namespace WorkflowCommon.SettingsForm;

public partial class frmSettings2 : Form
{
    /// <summary>
    /// Application the dialog is opened for. Init hides pages by this mode, and LoadSettings uses
    /// it to decide which license types it will accept.
    /// </summary>
    public enum SettingsModeEnum
    {
        Designer,
        WorkForm,
        WebForm,
        WebApi,
        Engine,
        Installer,
        None,
        MobileWebForms
    }

    /// <summary>
    /// Pages that can be preselected on Load. Only five are listed, so the Service, WorkForm, Web
    /// and MobileForms pages can be opened only by the user.
    /// </summary>
    public enum SettingsTabEnum
    {
        MainSettings,
        License,
        EMail,
        Connections,
        Plugins
    }

    /// <summary>
    /// Set by the constructors and read once in frmSettings2_Load.
    /// </summary>
    private SettingsTabEnum _activeTab;

    private SettingsModeEnum _settingsMode;

    /// <summary>
    /// Page instances, each null until its page is first selected. Once created, a page stays in
    /// panel1.Controls for the life of the dialog, so SaveSettings and ImportSettings reach every
    /// page opened so far.
    /// </summary>
    private MainSettingsPanel _baseSettings;
    private LicenseSettingsPanel _licenseSettings;
    private EMailSettingsPanel _emailSettings;
    private ConnectionsSettingsPanel _connectionsSettings;
    private PluginSettingsPanel _pluginSettings;
    private ServiceSettingsPanel _serviceSettings;
    private WorkFormSettingsPanel _workFormSettings;
    private WebFormSettingsPanel _webFormSettings;
    private MobileFormsSettingsPanel _mobileFormsSettingsPanel;
    
    public delegate void SaveSettingsHandler();
    /// <summary>
    /// Raised by SaveSettings() after all open pages have written their settings.
    /// </summary>
    public event SaveSettingsHandler SaveSettingsEvent;

    /// <summary>
    /// Set to true when a page asks for a restart. It is never reset to false within a save, so a
    /// single request is enough.
    /// </summary>
    public bool PerformRestart { get; set; }

    private string ServiceNameInstance { get; set; }
    /// <summary>
    /// Temp file holding the Settings from before the first import. Null means nothing has been
    /// imported since the dialog opened or since the last OK/Cancel.
    /// </summary>
    private string _importBackupFile;
    /// <summary>
    /// Help file set by the caller. The Help button and the placeholder dialog both use it.
    /// </summary>
    public string HelpFile { get; set; }

    /// <summary>
    /// This parameterless constructor does not call Init, so every page button keeps the visibility
    /// set in the designer.
    /// </summary>
    public frmSettings2()
    {
        InitializeComponent();
        _settingsMode = SettingsModeEnum.Designer;
        _activeTab = SettingsTabEnum.MainSettings;
        PerformRestart = false;
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so the controls exist before Init changes
    /// their visibility.
    /// </summary>
    public frmSettings2(SettingsModeEnum Mode, SettingsTabEnum ActiveTab) : this()
    {
        _settingsMode = Mode;
        _activeTab = ActiveTab;
        Init();
    }

    /// <summary>
    /// Adds the service or mode to the title. "|||" in the service name becomes a space, so "A|||B"
    /// shows as "Konfiguration Service: A B". An empty name instead appends the mode, for example
    /// "Konfiguration Engine".
    /// </summary>
    public frmSettings2(SettingsModeEnum Mode, SettingsTabEnum ActiveTab, string ServiceName) : this(Mode, ActiveTab)
    {
        ServiceNameInstance = string.Empty;
        if (ServiceName != string.Empty)
        {
            ServiceNameInstance = ServiceName.Replace("|||", " ");
            Text = Text + @" Service: " + ServiceNameInstance;
        }
        else
        {
            Text = $@"{Text} {Mode}";
        }
    }

    /// <summary>
    /// Only the buttons named in a case change. Every other button keeps its designer visibility,
    /// and the None and MobileWebForms modes leave all buttons shown. Installer mode leaves only
    /// the base settings page plus Help, Cancel and OK, which is relabelled "Weiter".
    /// </summary>
    private void Init()
    {
        switch (_settingsMode)
        {
            case SettingsModeEnum.Designer:
                btnSelService.Visible = true;
                btnSelWorkForm.Visible = false;
                btnSelWeb.Visible = false;
                btnPlaceholder.Visible = false;
                break;
            case SettingsModeEnum.Engine:
                btnSelWorkForm.Visible = false;
                btnSelWeb.Visible = false;
                btnSelMobileForms.Visible = true;
                break;
            case SettingsModeEnum.WebForm:
            case SettingsModeEnum.WebApi:
                btnSelService.Visible = false;
                btnSelWorkForm.Visible = false;
                btnSelMobileForms.Visible = false;
                break;
            case SettingsModeEnum.WorkForm:
                btnSelService.Visible = false;
                btnSelWeb.Visible = false;
                btnSelMobileForms.Visible = false;
                break;
            case SettingsModeEnum.Installer:
                btnSelConnections.Visible = false;
                btnSelEMail.Visible = false;
                btnSelService.Visible = false;
                btnSelWeb.Visible = false;
                btnSelWorkForm.Visible = false;
                btnSelLicense.Visible = false;
                btnSelPlugins.Visible = false;
                btnSelMobileForms.Visible = false;
                btnImport.Visible = false;
                btnExport.Visible = false;
                btnPlaceholder.Visible = false;
                btnOk.Text = @"Weiter";
                break;
        }
    }

    /// <summary>
    /// Each button's CommandName in the designer matches a case in selectionList1_SelectionChanged
    /// (btnSelLicense carries "License", for example), so clicking the button for the active tab
    /// opens that page when the dialog loads.
    /// </summary>
    private void frmSettings2_Load(object sender, EventArgs e)
    {
        switch (_activeTab)
        {
            case SettingsTabEnum.MainSettings:
                btnSelBaseSettings.PerformClick();
                break;
            case SettingsTabEnum.License:
                btnSelLicense.PerformClick();
                break;
            case SettingsTabEnum.EMail:
                btnSelEMail.PerformClick();
                break;
            case SettingsTabEnum.Connections:
                btnSelConnections.PerformClick();
                break;
            case SettingsTabEnum.Plugins:
                btnSelPlugins.PerformClick();
                break;
            default:
                btnSelBaseSettings.PerformClick();
                break;
        }
    }

    /// <summary>
    /// The page is added to panel1 and docked to fill it, and all pages overlap, so BringToFront
    /// decides which one is visible. The four events are wired once per page, because this is
    /// called only when a page is first created.
    /// </summary>
    private void AddSettingsPanel(SettingsPanel panel)
    {
        panel1.Controls.Add(panel);
        panel.Dock = DockStyle.Fill;
        if (panel is ISettingsPanel settingsPanel)
        {
            settingsPanel.EnableDisableMainButtons += settingsPanel_EnableDisableMainButtons;
            settingsPanel.GetActualBueroPlusSettings += settingsPanel_GetActualBueroPlusSettings;
            settingsPanel.SaveAllSettings += settingsPanel_SaveAllSettings;
            settingsPanel.Restart += settingsPanel_Restart;
        }
    }

    /// <summary>
    /// Lets a page commit every open page at once. The result is discarded, because SaveSettings()
    /// already reports errors to the user.
    /// </summary>
    private void settingsPanel_SaveAllSettings(object sender)
    {
        _ = SaveSettings();
    }

    /// <summary>
    /// Triggers the OK path, so the settings are saved and the dialog closes with PerformRestart
    /// set. If the save fails, the dialog stays open.
    /// </summary>
    private void settingsPanel_Restart(object sender)
    {
        PerformRestart = true;
        btnOk.PerformClick();
    }

    /// <summary>
    /// Writes only the pages that have been opened, since unopened pages are never added to panel1.
    /// Any exception, from a page or from the event, is shown to the user and returns false, and
    /// callers then stop (OK does not close, Export does not export).
    /// </summary>
    private bool SaveSettings()
    {
        try
        {
            foreach (ISettingsPanel settingsPanel in panel1.Controls)
            {
                settingsPanel.WriteSettings();
                if (settingsPanel.PerformRestart)
                {
                    PerformRestart = settingsPanel.PerformRestart;
                }
            }

            SaveSettingsEvent();
            return true;
        }
        catch (Exception ex)
        {
            _ = Utility.ShowError(ex, "Fehler beim Speichern der Einstellungen");
            return false;
        }
    }

    /// <summary>
    /// Writes the static Settings, not the pages, to the chosen file. btnExport_Click therefore
    /// runs SaveSettings() first so the pages' values are written before export. If the file dialog
    /// is cancelled, nothing is written and no message appears.
    /// </summary>
    private void ExportSettings()
    {
        var Filename = "WorkflowSettings.xml";
        saveFileDialog1.InitialDirectory = Settings.WorkingDirectory;
        saveFileDialog1.FileName = Filename;
        saveFileDialog1.Filter = @"XML Dateien|*.xml|Alle Dateien|*.*";
        saveFileDialog1.DefaultExt = @"*.xml";

        if (saveFileDialog1.ShowDialog() == DialogResult.OK)
        {
            Filename = saveFileDialog1.FileName;
        }
        else
        {
            return;
        }

        SaveSettings(Filename);
        _ = Utility.ShowMessage("Einstellungen erfolgreich exportiert", "Export",
            MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// The backup is taken only on the first import, so a later Cancel returns to the state from
    /// before any import, not before the latest one. The imported values go into the static
    /// Settings, and each open page then reloads from them, so the user sees the change before
    /// deciding to save or cancel.
    /// </summary>
    private void ImportSettings()
    {
        if (Settings.WorkingDirectory != "")
        {
            openFileDialog1.InitialDirectory = Settings.WorkingDirectory;
        }

        openFileDialog1.DefaultExt = @"*.xml";
        openFileDialog1.Filter = @"XML Dateien|*.xml|Alle Dateien|*.*";

        if (openFileDialog1.ShowDialog() != DialogResult.OK)
        {
            return;
        }

        // A second import must not overwrite the backup with values that were themselves imported.
        if (_importBackupFile == null)
        {
            _importBackupFile = Path.GetTempFileName();
            SaveSettings(_importBackupFile);
        }

        LoadSettings(openFileDialog1.FileName, _settingsMode);
        foreach (ISettingsPanel panel in panel1.Controls)
        {
            panel.LoadSettings();
        }

        _ = Utility.ShowMessage(
            "Die Einstellungen wurde erfolgreich importiert.\r\n" +
            "Klicken Sie anschliesend auf Speichern um diese zu übernehmen oder auf Abbrechen um zu verwerfen.",
            "Import", MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Copies recognised entries from an XML NameValueList file into the static Settings. Unknown
    /// names are ignored. A missing file or one that cannot be loaded changes nothing. Entries are
    /// applied in file order.
    /// </summary>
    public static void LoadSettings(string filename, SettingsModeEnum settingsMode)
    {
        if (!File.Exists(filename))
        {
            return;
        }

        var settings = DataMain.LoadXML(filename, typeof(NameValueList));
        if (settings == null)
        {
            return;
        }

        foreach (var setting in (NameValueList)settings)
        {
            // Null or empty values are normalised to an empty string, so the comparisons below
            // never see null.
            if (string.IsNullOrEmpty(setting.EntryValue))
            {
                setting.EntryValue = string.Empty;
            }
            switch (setting.EntryName)
            {
                case "WorkingDirectory":
                    Settings.WorkingDirectory = setting.EntryValue;
                    break;
                // ServerName, ServiceName and LicenseKey are applied only when the value is not
                // empty; otherwise the current value is kept.
                case "ServerName" when setting.EntryValue != "":
                    Settings.ServerName = setting.EntryValue;
                    break;
                case "ServiceName" when setting.EntryValue != "":
                    Settings.ServiceName = setting.EntryValue;
                    break;
                // An empty value or "0" falls back to port 7250. Any other text goes through
                // GetInteger.
                case "MessageServerPort":
                    if (setting.EntryValue == "" || setting.EntryValue == "0")
                    {
                        Settings.MessageServerPort = 7250;
                    }
                    else
                    {
                        Settings.MessageServerPort = setting.EntryValue.GetInteger();
                    }
                    break;
                case "BPCompanyName":
                    Settings.BPCompanyName = setting.EntryValue;
                    break;
                case "BPClientName":
                    Settings.BPClientName = setting.EntryValue;
                    break;
                case "BPLoginName":
                    Settings.BPLoginName = setting.EntryValue;
                    break;
                case "BPPassword":
                    Settings.BPPassword = setting.EntryValue;
                    break;
                // The key is checked against Settings.BPCompanyName as it is at this point.
                // SaveSettings writes BPCompanyName ahead of LicenseKey, so in its files the
                // imported company name is already in place here. None and Invalid leave the
                // current key unchanged.
                case "LicenseKey" when setting.EntryValue != "":
                    var decr = new Decryption();
                    decr.CheckLizenseKey(setting.EntryValue, Settings.BPCompanyName);

                    switch (decr.LicenseTypeE)
                    {
                        case Decryption.LicenseTypeEnum.None:
                            break;
                        case Decryption.LicenseTypeEnum.Invalid:
                            break;
                        case Decryption.LicenseTypeEnum.BaseLicense:
                        case Decryption.LicenseTypeEnum.Test:
                        case Decryption.LicenseTypeEnum.OfflineLicense:
                        case Decryption.LicenseTypeEnum.ProfessionalLicense:
                            Settings.LicenseKey = setting.EntryValue;
                            Settings.LicenseKeyD = setting.EntryValue;
                            break;
                        // These license types are taken only when the dialog runs in Engine mode.
                        // A mismatched type is skipped and the old key stays.
                        case Decryption.LicenseTypeEnum.DatahouseLicense:
                        case Decryption.LicenseTypeEnum.WorkOrderLicense:
                            if (settingsMode == SettingsModeEnum.Engine)
                            {
                                Settings.LicenseKey = setting.EntryValue;
                                Settings.LicenseKeyD = setting.EntryValue;
                            }

                            break;
                        // Form licenses are stored in LicenseKeyF, while all other accepted types
                        // go to LicenseKeyD.
                        case Decryption.LicenseTypeEnum.Workform:
                        case Decryption.LicenseTypeEnum.WebForm:
                            if (settingsMode == SettingsModeEnum.WebForm ||
                                settingsMode == SettingsModeEnum.WorkForm)
                            {
                                Settings.LicenseKey = setting.EntryValue;
                                Settings.LicenseKeyF = setting.EntryValue;
                            }

                            break;
                        case Decryption.LicenseTypeEnum.WebApi:
                        case Decryption.LicenseTypeEnum.PlaceholderLicense:
                            if (settingsMode == SettingsModeEnum.WebApi)
                            {
                                Settings.LicenseKey = setting.EntryValue;
                                Settings.LicenseKeyD = setting.EntryValue;
                            }

                            break;
                        // Accepted in every mode except Designer.
                        case Decryption.LicenseTypeEnum.MobileForms:
                            if (settingsMode != SettingsModeEnum.Designer)
                            {
                                Settings.LicenseKey = setting.EntryValue;
                                Settings.LicenseKeyD = setting.EntryValue;
                            }

                            break;
                    }

                    break;
                case "SmtpServer":
                    Settings.SmtpServer = setting.EntryValue;
                    break;
                case "SmtpPort":
                    Settings.SmtpPort = setting.EntryValue;
                    break;
                case "SmtpUserName":
                    Settings.SmtpUserName = setting.EntryValue;
                    break;
                case "SmtpPassword":
                    Settings.SmtpPassword = setting.EntryValue;
                    break;
                case "SmtpSSL":
                    // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                    // white space, which matches what SaveSettings writes via bool.ToString. Any
                    // other text throws, and ImportSettings' caller shows that as an import error.
                    Settings.SmtpSSL = bool.Parse(setting.EntryValue);
                    break;
                case "MailAddress":
                    Settings.MailAddress = setting.EntryValue;
                    break;
                case "MailSender":
                    Settings.MailSender = setting.EntryValue;
                    break;
                case "PluginFolder":
                    Settings.PluginFolder = setting.EntryValue;
                    break;
                case "Connections":
                    // If the value does not deserialize to a List<ConnectionSetting>, the current
                    // connections are kept.
                    if (Utility.DeserializeObject(setting.EntryValue, typeof(List<ConnectionSetting>)) is not List<ConnectionSetting> actSettings)
                    {
                        break;
                    }

                    Settings.Connections = actSettings;
                    break;
                case "CustomerNumber":
                    Settings.CustomerNumber = setting.EntryValue;
                    break;
            }
        }
    }

    /// <summary>
    /// Writes the static Settings to an XML NameValueList file, in the order LoadSettings expects
    /// for BPCompanyName before LicenseKey. Connections and PluginLicenses are serialized to XML
    /// text and added only when they are not null.
    /// </summary>
    public static void SaveSettings(string filename)
    {
        var settings = new NameValueList
            {
                { "WorkingDirectory", Settings.WorkingDirectory },
                { "ServerName", Settings.ServerName },
                { "ServiceName", Settings.ServiceName },
                { "MessageServerPort", Settings.MessageServerPort.ToString() },
                { "BPCompanyName", Settings.BPCompanyName },
                { "BPClientName", Settings.BPClientName },
                { "BPLoginName", Settings.BPLoginName },
                { "BPPassword", Settings.BPPassword },
                { "LicenseKey", Settings.LicenseKey },
                { "SmtpServer", Settings.SmtpServer },
                { "SmtpPort", Settings.SmtpPort },
                { "SmtpUserName", Settings.SmtpUserName },
                { "SmtpPassword", Settings.SmtpPassword },
                { "SmtpSSL", Settings.SmtpSSL.ToString() },
                { "MailAddress", Settings.MailAddress },
                { "MailSender", Settings.MailSender },
                { "CustomerNumber", Settings.CustomerNumber }
            };

        if (Settings.Connections != null)
        {
            var xmlData = Utility.SerializeObject(Settings.Connections);
            settings.Add("Connections", xmlData);
        }

        if (Settings.PluginLicenses != null)
        {
            var xmlData = Utility.SerializeObject(Settings.PluginLicenses);
            settings.Add("PluginLicenses", xmlData);
        }

        settings.Add("PluginFolder", Settings.PluginFolder);
        DataMain.SaveXML(filename, settings);
    }

    /// <summary>
    /// Shows the page for the clicked button's CommandName and creates it on first use. Commands
    /// with no matching case do nothing. The wait cursor is always reset in finally, and a page
    /// whose constructor throws stays null, so it is built again on the next click.
    /// </summary>
    private void selectionList1_SelectionChanged(string CommandText)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            switch (CommandText)
            {
                case "BaseSettings":
                    if (_baseSettings == null)
                    {
                        _baseSettings = new MainSettingsPanel(_settingsMode);
                        AddSettingsPanel(_baseSettings);
                    }

                    _baseSettings.BringToFront();
                    break;
                case "License":
                    if (_licenseSettings == null)
                    {
                        _licenseSettings = new LicenseSettingsPanel(_settingsMode);
                        AddSettingsPanel(_licenseSettings);
                    }

                    _licenseSettings.BringToFront();
                    break;
                case "EMail":
                    if (_emailSettings == null)
                    {
                        _emailSettings = new EMailSettingsPanel();
                        AddSettingsPanel(_emailSettings);
                    }

                    _emailSettings.BringToFront();
                    break;
                case "Connection":
                    if (_connectionsSettings == null)
                    {
                        _connectionsSettings = new ConnectionsSettingsPanel();
                        AddSettingsPanel(_connectionsSettings);
                    }

                    _connectionsSettings.BringToFront();
                    break;
                case "Plugins":
                    if (_pluginSettings == null)
                    {
                        _pluginSettings = new PluginSettingsPanel();
                        // Set before the page is added, so the flag is in place from its first
                        // use.
                        _pluginSettings.RestartRequired = true;
                        AddSettingsPanel(_pluginSettings);
                    }

                    _pluginSettings.BringToFront();
                    break;
                case "Service":
                    if (_serviceSettings == null)
                    {
                        // The service page is told only whether the dialog runs in Engine mode.
                        _serviceSettings = new ServiceSettingsPanel(_settingsMode == SettingsModeEnum.Engine);
                        AddSettingsPanel(_serviceSettings);
                    }

                    _serviceSettings.BringToFront();
                    break;
                case "WorkForm":
                    if (_workFormSettings == null)
                    {
                        _workFormSettings = new WorkFormSettingsPanel();
                        AddSettingsPanel(_workFormSettings);
                    }

                    _workFormSettings.BringToFront();
                    break;
                case "Web":
                    if (_webFormSettings == null)
                    {
                        _webFormSettings = new WebFormSettingsPanel(_settingsMode);
                        AddSettingsPanel(_webFormSettings);
                    }

                    _webFormSettings.BringToFront();
                    break;
                case "MobileForms":
                    if (_mobileFormsSettingsPanel == null)
                    {
                        _mobileFormsSettingsPanel = new MobileFormsSettingsPanel(_settingsMode);
                        AddSettingsPanel(_mobileFormsSettingsPanel);
                    }

                    _mobileFormsSettingsPanel.BringToFront();
                    break;
            }
        }
        catch (Exception ex)
        {
            _ = Utility.ShowError(ex, "Fehler beim Laden der Einstellungsseite");
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Answers a page's request for the current BüroPlus login values. The first open page with
    /// HasMainSettings supplies them, which lets unsaved edits on the main page count. If no such
    /// page exists, the saved static Settings are used. Every control in panel1 can be cast because
    /// AddSettingsPanel is the only way pages are added.
    /// </summary>
    private void settingsPanel_GetActualBueroPlusSettings(object sender, BueroPlusSettingsEventArgs e)
    {
        foreach (Control control in panel1.Controls)
        {
            var panel = (SettingsPanel)control;
            if (!panel.HasMainSettings)
            {
                continue;
            }

            e.BPClientName = panel.BPClientName;
            e.BPCompanyName = panel.BPCompanyName;
            e.BPLoginName = panel.BPLoginName;
            e.BPPassword = panel.BPPassword;
            e.WorkgingDirectory = panel.WorkingDirectory;
            return;
        }

        e.BPClientName = Settings.BPClientName;
        e.BPCompanyName = Settings.BPCompanyName;
        e.BPLoginName = Settings.BPLoginName;
        e.BPPassword = Settings.BPPassword;
        e.WorkgingDirectory = Settings.WorkingDirectory;
    }

    /// <summary>
    /// Only the page list is locked, so the user cannot leave the current page, while OK, Cancel
    /// and the other bottom buttons stay usable.
    /// </summary>
    private void settingsPanel_EnableDisableMainButtons(object sender, bool SetEnabled)
    {
        selectionList1.Enabled = SetEnabled;
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
        // Opens the fixed topic "KonfigurationUndLizenzierung.html" in HelpFile, with a new,
        // never-shown Form passed as the help parent.
        Help.ShowHelp(new Form(), HelpFile, HelpNavigator.Topic, "KonfigurationUndLizenzierung.html");
    }

    /// <summary>
    /// Export runs the full save first, including SaveSettingsEvent, so the on-screen values are
    /// committed even if the export itself is then cancelled or fails.
    /// </summary>
    private void btnExport_Click(object sender, EventArgs e)
    {
        if (!SaveSettings())
        {
            return;
        }

        try
        {
            ExportSettings();
        }
        catch (Exception ex)
        {
            _ = Utility.ShowError(ex, "Fehler beim Export der Einstellungen");
        }
    }

    private void btnImport_Click(object sender, EventArgs e)
    {
        try
        {
            ImportSettings();
        }
        catch (Exception ex)
        {
            _ = Utility.ShowError(ex, "Fehler beim Import der Einstellungen");
        }
    }

    /// <summary>
    /// The dialog closes only after a successful save. The import backup is deleted then, because
    /// the imported values are now kept.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
        if (SaveSettings())
        {
            if (_importBackupFile != null)
            {
                File.Delete(_importBackupFile);
                _importBackupFile = null;
            }

            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// If an import happened, the static Settings are restored from the backup before the dialog
    /// closes. Pages are not reloaded because they are discarded with the dialog. Without an
    /// import, nothing is undone here.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        if (_importBackupFile != null)
        {
            LoadSettings(_importBackupFile, _settingsMode);
            File.Delete(_importBackupFile);
            _importBackupFile = null;
        }

        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// The placeholder editor opens only if FunctionInfo reports "Placeholder" as a valid function.
    /// Otherwise an info message is shown. The editor is modal over this dialog and gets the same
    /// HelpFile.
    /// </summary>
    private void btnPlaceholder_Click(object sender, EventArgs e)
    {
        try
        {
            if (!FunctionInfo.IsValidFunction("Placeholder"))
            {
                _ = Utility.ShowInfo(
                    "Ihre Lizenz unterstützt keine Platzhalter. Bitte wenden Sie sich an ihren Fachhändler",
                    "Lizenzinfo");
                return;
            }

            var form = new frmPlaceholderAssignment();
            form.HelpFile = HelpFile;
            _ = form.ShowDialog(this);
        }
        catch (Exception ex)
        {
            _ = Utility.ShowError(ex, "Fehler beim Laden der Platzhalter");
        }
    }
}
