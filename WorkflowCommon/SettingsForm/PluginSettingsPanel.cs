/*
 * Lists the plugins from a chosen folder in a grid, marks those with a newer online version, and
 * lets the user add, update, configure or remove plugins and enter license keys. LoadSettings
 * reads the folder and customer data, then LoadPlugins builds a new FunctionMain, writes the
 * folder back into Settings and binds the plugin list to the grid. After a folder pick, refresh,
 * add, update or delete, the panel either reloads through LoadPlugins or, when RestartRequired is
 * set, leaves the work to a restart raised through the Restart event. WriteSettings copies license
 * keys from the loaded plugins into Settings.PluginLicenses.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WorkflowCommon;
using WorkflowData;
using WorkflowEngineNS;
using System.IO;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.Functions;

namespace WorkflowCommon.SettingsForm
{
    public partial class PluginSettingsPanel : SettingsPanel, ISettingsPanel
    {
        public event EnableDisableMainButtonsHandler EnableDisableMainButtons;
        public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
        public event RestartHandler Restart;
        public event SaveSettingsHandler SaveAllSettings;

        /// <summary>
        /// Filled by reference through GetKundendaten in LoadSettings and reset to empty before
        /// each call; company name and customer number are later passed to SetLicense.
        /// </summary>
        private string _customerNumber;
        private string _companyName;
        private string _customerZip;
        /// <summary>
        /// Serves as the grid's DataSource, so a grid row index reads straight from this list;
        /// LoadPlugins replaces the list and the DataSource together to keep them aligned.
        /// </summary>
        private List<WorkflowPluginInfo> _plugins;
        private FunctionMain _pluginFunctionsMain;


        /// <summary>
        /// Set to true just before the Restart event is raised and reset to false in LoadSettings.
        /// </summary>
        public bool PerformRestart { get; set; }
        /// <summary>
        /// Decides each install path: when true, downloaded or removed plugins wait for a restart;
        /// when false, PluginHelper.InstallPlugins runs at once and the grid is reloaded.
        /// </summary>
        public bool RestartRequired { get; set; }

        public PluginSettingsPanel()
        {
            // Must run first, because LoadSettings writes to txtPluginFolder and binds
            // dataGridViewPlugins.
            InitializeComponent();
            LoadSettings();
        }

        public void LoadSettings()
        {
            PerformRestart = false;
            txtPluginFolder.Text = Settings.PluginFolder;

            _customerNumber = string.Empty;
            _companyName = String.Empty;
            _customerZip = string.Empty;
            BpApplication.BPApplication.GetKundendaten(ref _customerNumber, ref _companyName, ref _customerZip);

            LoadPlugins();
        }


        /// <summary>
        /// For each plugin that needs a license, updates the key of the Settings entry whose name
        /// matches the license name, or appends a new entry. Plugins without a license requirement
        /// are skipped, and entries that no longer match any plugin stay in place. This relies on
        /// _pluginFunctionsMain having been set by LoadPlugins.
        /// </summary>
        public void WriteSettings()
        {
            foreach (var plugin in _pluginFunctionsMain.Plugins.Values)
                if (plugin.LicenseRequired)
                {
                    var setting = Settings.PluginLicenses.FirstOrDefault(x => x.Name == plugin.License.Name);

                    if (setting != null)
                        setting.LicenseKey = plugin.LicenseKey;
                    else
                        Settings.PluginLicenses.Add(new PluginLicense(plugin.License.Name, plugin.LicenseKey));
                }
        }


        private void LoadPlugins()
        {
            try
            {
                var pluginFolder = txtPluginFolder.Text;

                _pluginFunctionsMain = new FunctionMain(false);  //Options hier nicht verwenden darum false
                // Whatever is in the text box becomes the stored plugin folder, even if the user
                // never confirmed it.
                Settings.PluginFolder = pluginFolder;
                _plugins = _pluginFunctionsMain.Plugins.Values.ToList();

                //Prüfen auf Update
                foreach (var item in _plugins)
                {
                    try
                    {
                        // Each online lookup has its own try, so a failed lookup for one plugin
                        // does not stop the others. Only a VersionCompare result of 1 sets
                        // HasUpdate; a null local version, a null online record or any other
                        // result leaves the flag unchanged.
                        var plugin = LicenseService.PluginInfoGet(item.Name);
                        if (plugin != null)
                            if (item.Version != null && item.Version.VersionCompare(plugin.ActualVersion) == 1)
                                item.HasUpdate = true;
                    }
                    catch
                    {
                        //Einfach ignorieren im Fehlerfall
                    }
                }
                // Without auto-generation, only the designer columns appear, bound through their
                // DataPropertyName.
                dataGridViewPlugins.AutoGenerateColumns = false;
                dataGridViewPlugins.DataSource = _plugins;

            }
            catch (Exception ex)
            {
                // The error message includes the folder path; the grid keeps its previous data.
                Utility.ShowError(ex, "Fehler beim Laden der Plugins aus Verzeichnis: " + txtPluginFolder.Text, Utility.EventIdEnum.LoadPluginsFromDirectory);
            }
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.SelectedPath = txtPluginFolder.Text;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtPluginFolder.Text = dlg.SelectedPath;
                    // PerformClick runs btnRefresh_Click, which reloads the list from the new
                    // folder. If the dialog is cancelled, nothing changes.
                    btnRefresh.PerformClick();
                }
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Fehler");
            }
        }


        private void btnRefresh_Click(object sender, EventArgs e)
        {
            LoadPlugins();
        }

        private void btnPluginAdd_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The dialog receives RestartRequired. When it is true, a restart happens only if
                // the dialog reports PerformRestart; otherwise the plugins are installed at once
                // and the grid is reloaded.
                frmPluginSelection dlg = new frmPluginSelection(RestartRequired);
                dlg.ShowDialog();
                if (RestartRequired)
                {
                    if (dlg.PerformRestart)
                    {
                        PerformRestart = true;
                        Restart(this);
                    }
                }
                else
                {
                    PluginHelper.InstallPlugins(true);
                    LoadPlugins();
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Laden der Plugins", Utility.EventIdEnum.LoadPlugins);
                Utility.ShowMessage("Fehler beim Laden der Plugins. Versuchen Sie es später nochmals", "Plugins hinzufügen", MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void btnPluginUpdate_Click(object sender, EventArgs e)
        {

        }

        private void dataGridViewPlugins_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks arrive with row index -1 and are ignored before any lookup in
            // _plugins.
            if (e.RowIndex < 0)
                return;

            try
            {
                if (e.ColumnIndex == colPluginEditLicense.Index)
                {
                    var plugin = _plugins[e.RowIndex];

                    if (!plugin.LicenseRequired)
                        return;

                    this.Cursor = Cursors.WaitCursor;
                    var dlg = new frmPluginLicense(_plugins[e.RowIndex])
                    {
                        StartPosition = FormStartPosition.CenterParent
                    };
                    dlg.ShowDialog(this);
                    // Runs however the dialog was closed: reapplies whatever key the plugin now
                    // holds, using the customer data from LoadSettings. The Refresh repaints the
                    // row so the license columns show the new state.
                    _plugins[e.RowIndex].SetLicense(_plugins[e.RowIndex].LicenseKey, _companyName, _customerNumber);
                    dataGridViewPlugins.Refresh();
                }
                else if (e.ColumnIndex == colPluginUpdate.Index)
                {
                    var plugin = _plugins[e.RowIndex];
                    // If there is no online record, the click does nothing; otherwise the user
                    // confirms, the plugin is downloaded, and it is then installed either now or
                    // on restart.
                    var pluginOnline = LicenseService.PluginInfoGet(plugin.Name);

                    if (pluginOnline == null)
                        return;

                    if (!Utility.AskUserSayYes(string.Format("Es wird die aktuellste Version von '{0}' heruntergeladen.\r\n\r\nVorgang fortsetzen?", plugin.Name), "Plugin aktualisieren"))
                        return;
                    LicenseService.DownloadPlugin(pluginOnline.Number, pluginOnline.PluginName);

                    if (RestartRequired)
                    {
                        //Installieren erfolgt beim Programmstart
                        if (Utility.AskUserSayYes("Die Dateien wurden erfolgreich heruntergeladen. Starten Sie das Programm neu um die Installation abzuschliessen. Stellen Sie sicher, dass alle Workflow+ Programme geschlossen werden.\r\n\r\nMöchten Sie Workflow+ jetzt neu starten?", "Plugin Installation"))
                        {
                            PerformRestart = true;
                            Restart(this);
                        }
                    }
                    else
                    {
                        PluginHelper.InstallPlugins(true);
                        LoadPlugins();
                    }
                }
                else if (e.ColumnIndex == colPluginConfig.Index)
                {
                    var plugin = _plugins[e.RowIndex];
                    // Only plugins with a Configuration react. The inner try gives configuration
                    // errors their own message and resets the cursor.
                    if (plugin.Configuration != null)
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            plugin.Configuration.OpenConfiguration();
                        }
                        catch (Exception ex)
                        {
                            Utility.ShowError(ex, "Fehler beim Öffnen der Plugin Konfiguration");
                        }
                        finally
                        {
                            this.Cursor = Cursors.Default;
                        }
                }
                else if (e.ColumnIndex == colPluginDelete.Index)
                {
                    var plugin = _plugins[e.RowIndex];
                    if (!Utility.AskUserSayYes(string.Format("Möchten Sie '{0}' wirklich entfernen?", plugin.Name), "Plugin entfernen"))
                        return;

                    //Löschung kommt ins File um es beim nächsten Start zu löschen
                    var tempFolder = Path.GetTempPath();
                    // Removal is recorded as an empty marker file in a subfolder of the system
                    // temp path, which is created if it is missing.
                    tempFolder = Path.Combine(tempFolder, Utility.PluginDownloadFolder);
                    if (!Directory.Exists(tempFolder))
                        Directory.CreateDirectory(tempFolder);
                    // Falls back to Name when FolderName is null and keeps only the part before
                    // the first backslash; for example, a folder "A\B" gives the marker
                    // "A.delete".
                    var pluginFolder = plugin.FolderName ?? plugin.Name;
                    if (pluginFolder.Contains("\\"))
                        pluginFolder = pluginFolder.Split("\\")[0];   //Sollte nur für DMS der Ketten gelten
                    var deleteFile = $"{pluginFolder}.delete";

                    //Es kann sein, dass das .delete File bereits vorhanden ist weil Plugin zwei Actions hat
                    if (!File.Exists(deleteFile))
                    {
                        deleteFile = Path.Combine(tempFolder, deleteFile);
                        // Closed at once so no open handle remains on the empty marker.
                        File.CreateText(deleteFile).Close();
                    }

                    // Same split as the other actions: restart only after the user agrees,
                    // otherwise install and reload now.
                    if (RestartRequired)
                    {
                        if (Utility.AskUserSayYes("Um das Plugin zu entfernen muss das Programm neu gestartet werden.\r\n\r\nMöchten Sie Workflow+ jetzt neu starten?", "Plugin entfernen"))
                        {
                            PerformRestart = true;
                            Restart(this);
                            //Installieren erfolgt beim Programmstart
                        }
                    }
                    else
                    {
                        PluginHelper.InstallPlugins(true);
                        LoadPlugins();
                    }
                }

            }
            catch (Exception ex)
            {
                Utility.ShowError(ex, "Fehler");
            }
            finally
            {
                // Restores the cursor after every branch, including early returns and errors.
                this.Cursor = Cursors.Default;
            }
        }

        private void dataGridViewPlugins_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Gives the Version cell a red background for rows whose plugin has HasUpdate set; all
            // other columns keep their style.
            if (e.RowIndex >= 0 && e.ColumnIndex == colVersion.Index)
            {
                if (_plugins[e.RowIndex].HasUpdate)
                    e.CellStyle.BackColor = Color.Red;
            }
        }
    }
}
