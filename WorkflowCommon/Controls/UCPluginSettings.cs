/*
 * Lists the workflow plugins found in a chosen folder in a grid and lets the user enter license
 * keys, download newer versions, open plugin configuration and mark plugins for removal.
 * SetPlugins is the central loader: it builds a FunctionMain for the folder, flags plugins for
 * which the license service reports a differing version, and binds the list to the grid. The
 * refresh and folder buttons call it, and so does every path that installs plugins at once. The
 * _restartRequired flag decides whether a download or removal ends with a restart prompt that
 * raises PerformRestart, or with an immediate install and reload. Grid row indexes are used
 * directly as indexes into _plugins, so the grid's DataSource must remain that same list.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WorkflowData;
using WorkflowEngineNS.Functions;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.LicenseRestService.Model;

namespace WorkflowCommon.Controls
{
	public partial class UCPluginSettings : System.Windows.Forms.UserControl
	{
		#region fields

		/// <summary>
		/// Bound as the grid's DataSource, so a grid row index is also an index into this list;
		/// SetPlugins replaces it on each call.
		/// </summary>
		List<WorkflowPluginInfo> _plugins;
		private string _pluginFolder;
		/// <summary>
		/// When true, downloads and removals end in a restart prompt instead of an immediate
		/// install and reload.
		/// </summary>
		private bool _restartRequired;

		/// <summary>
		/// Filled by the parameterless constructor; company name and customer number are passed to
		/// SetLicense after a key is entered.
		/// </summary>
		private string _customerNumber;
		private string _companyName;
		private string _customerZip;

		#endregion

		#region events

		/// <summary>
		/// Raised only after the user agrees to restart; with no subscriber the null-conditional
		/// call does nothing.
		/// </summary>
		public event PerformRestartDelegate PerformRestart;

		public delegate void PerformRestartDelegate();

		#endregion

		#region properties

		/// <summary>
		/// Replaced with a new FunctionMain on each SetPlugins call.
		/// </summary>
		public FunctionMain PluginFunctions
		{
			get;
			set;
		}

		/// <summary>
		/// Reads and writes the text box directly, so it can differ from the folder last loaded by
		/// SetPlugins.
		/// </summary>
		public string PluginFolder
		{
			get
			{
				return txtPluginFolder.Text;
			}

			set
			{
				txtPluginFolder.Text = value;
			}
		}

		#endregion

		#region constructor

		public UCPluginSettings()
		{
			this.InitializeComponent();

			_customerNumber = string.Empty;
			_companyName = string.Empty;
			_customerZip = string.Empty;

			// Fills the three customer fields through ref parameters; they start as empty strings
			// so they are non-null even if the call leaves them untouched.
			BpApplication.BPApplication.GetKundendaten(ref _customerNumber, ref _companyName, ref _customerZip);
		}

		/// <summary>
		/// Chains to the parameterless constructor first, so customer data is present before the
		/// first load.
		/// </summary>
		public UCPluginSettings(string PluginFolder, bool RestartRequired)
			: this()
		{
			this.SetPlugins(PluginFolder, RestartRequired);
		}

		#endregion

		#region methods

		/// <summary>
		/// Loads all plugins in specified plug folder
		/// </summary>
		public void SetPlugins(string PluginFolder, bool RestartRequired)
		{
			try
			{
				txtPluginFolder.Text = PluginFolder;
				_restartRequired = RestartRequired;

				// FunctionMain takes its folder from the global Settings, so the requested folder
				// is set only for the construction and the previous value is put back afterwards.
				var oldvalue = Settings.PluginFolder;
				Settings.PluginFolder = PluginFolder;
				this.PluginFunctions = new FunctionMain(false);
				Settings.PluginFolder = oldvalue;

				_plugins = this.PluginFunctions.Plugins.Values.ToList();

				foreach (WorkflowPluginInfo plugin in _plugins)
				{
					// A failed lookup for one plugin is swallowed so the remaining plugins are
					// still checked and the list still loads.
					try
					{
						Plugin plugin_new = LicenseService.PluginInfoGet(plugin.Name);
						// Plugins without a local version, or unknown to the service, keep their
						// HasUpdate value.
						if(plugin_new != null && plugin.Version != null)
						{
							int ret = plugin.Version.VersionCompare(plugin_new.ActualVersion);
							if (ret == 1)
							{
								// aktuelle version ist höher
								plugin.HasUpdate = true;
							}
						}
					}
					catch
					{
						// ignore local errors
					}
				}


				// Stored only once loading has reached this point; the reloads after an install
				// use this value, not the text box.
				_pluginFolder = PluginFolder;

				// Columns come from the designer and are matched to properties by
				// DataPropertyName.
				dataGridViewPlugins.AutoGenerateColumns = false;
				dataGridViewPlugins.DataSource = _plugins;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Laden der Plugins aus Verzeichnis: " + PluginFolder, Utility.EventIdEnum.OTHER_ERROR);
			}
		}

		#endregion


		#region event handling functions
		private void dataGridViewPlugins_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0)
			{
				return;
			}

			try
			{
				if (e.ColumnIndex == colPluginEditLicense.Index)
				{
					// Lizenzkey eingeben

					if (_plugins[e.RowIndex].LicenseRequired == false)
					{
						return;
					}

					this.Cursor = Cursors.WaitCursor;

					frmPluginLicense frm = new frmPluginLicense(_plugins[e.RowIndex]);
					frm.StartPosition = FormStartPosition.CenterParent;
					frm.ShowDialog(this);

					// Applies the key held on the plugin object, whether or not the dialog changed
					// it; Refresh then redraws the LicenseOk column.
					_plugins[e.RowIndex].SetLicense(_plugins[e.RowIndex].LicenseKey, _companyName, _customerNumber);
					dataGridViewPlugins.Refresh();
				}
				else if (e.ColumnIndex == colPluginUpdate.Index)
				{
					// Plugin aktualisieren
					WorkflowPluginInfo plugin = _plugins[e.RowIndex];
					// A null result means the service has no such plugin, so nothing is
					// downloaded.
					Plugin plugin_new = LicenseService.PluginInfoGet(plugin.Name);

					if (plugin_new == null)
					{
						return;
					}


					if (!Utility.AskUserSayYes(string.Format("Es wird die aktuellste Version von '{0}' heruntergeladen.\r\n\r\nVorgang fortsetzen?", plugin.Name), "Plugin aktualisieren"))
					{
						return;
					}

					LicenseService.DownloadPlugin(plugin_new.Number, plugin_new.PluginName);

					if (this._restartRequired)
					{
						// Neustart erforderlich
						if (Utility.AskUserSayYes("Die Dateien wurden erfolgreich heruntergeladen. Starten Sie das Programm neu um die Installation abzuschliessen. Stellen Sie sicher, dass alle Workflow+ Programme geschlossen werden.\r\n\r\nMöchten Sie Workflow+ jetzt neu starten?", "Plugin Installation"))
						{
							this.PerformRestart?.Invoke();
						}

					}
					else
					{
						// installiere Neue Plugins
						PluginHelper.InstallPlugins(true);
						// Rebuilds _plugins so the grid shows the newly installed state.
						this.SetPlugins(_pluginFolder, _restartRequired);
					}
				}
				else if (e.ColumnIndex == colPluginConfig.Index)
				{
					// Konfigurieren
					WorkflowPluginInfo plugin = _plugins[e.RowIndex];
					if (plugin.Configuration != null)
					{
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
				}
				else if (e.ColumnIndex == colPluginDelete.Index)
				{
					// plugin löschen

					WorkflowPluginInfo plugin = _plugins[e.RowIndex];

					if (!Utility.AskUserSayYes(string.Format("Möchten Sie '{0}' wirklich entfernen?", plugin.Name), "Plugin entfernen"))
					{
						return;
					}

					// Löschen kann nicht sofort durchgeführt werden, da das Plugin sonst während der Laufzeit nicht mehr verwendet werden kann.
					// Wir erstellen deshalb nur eine Datei im Verzeichnis downloadPlugin. Diese wird beim nächsten Programmstart verwendet um 
					// dieses Plugin im Plugin Folder zu löschen
					string folder = Path.GetTempPath();
					folder = Path.Combine(folder, Utility.PluginDownloadFolder);
					if (!Directory.Exists(folder))
					{
						Directory.CreateDirectory(folder);
					}

					
					// Marker name prefers FolderName over Name, e.g. FolderName "Abc" gives
					// "Abc.delete".
					string filename = string.Format("{0}.delete", plugin.FolderName != null ? plugin.FolderName : plugin.Name);
					if (!File.Exists(filename))
					{
						filename = Path.Combine(folder, filename);
						// Leaves an empty file; only its name carries information.
						File.CreateText(filename).Close();
					}

					if (this._restartRequired)
					{
						// Neustart erforderlich
						if (Utility.AskUserSayYes("Um das Plugin zu entfernen muss das Programm neu gestartet werden.\r\n\r\nMöchten Sie Workflow+ jetzt neu starten?", "Plugin entfernen"))
						{
							this.PerformRestart?.Invoke();
						}
					}
					else
					{
						// installiere Neue Plugins
						PluginHelper.InstallPlugins(true);
						this.SetPlugins(_pluginFolder, _restartRequired);
					}
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler");
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void btnPluginAdd_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				frmPluginSelection dlg = new frmPluginSelection(this._restartRequired);
				dlg.ShowDialog();

				// The dialog's restart choice counts only in restart mode; otherwise pending
				// plugins are installed and the list is reloaded whatever the dialog returned.
				if (_restartRequired && dlg.PerformRestart)
				{
					this.PerformRestart?.Invoke();
				}

				if (_restartRequired == false)
				{
					// installiere Neue Plugins
					PluginHelper.InstallPlugins(true);
					this.SetPlugins(_pluginFolder, _restartRequired);
				}
			}
			catch (Exception ex)
			{
				// Details go to the log; the user sees only a generic retry message.
				Utility.LogError(ex, "Fehler beim Laden der Plugins");
				Utility.ShowMessage("Fehler beim Laden der Plugins. Versuchen Sie es später nochmals", "Plugins hinzufügen", MessageBoxIcon.Warning);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

		}
		#endregion

		private void btnSelectFolder_Click(object sender, EventArgs e)
		{
			try
			{
				FolderBrowserDialog open = new FolderBrowserDialog();
				open.SelectedPath = txtPluginFolder.Text;
				if (open.ShowDialog() == DialogResult.OK)
				{
					txtPluginFolder.Text = open.SelectedPath;
					// Goes through the Refresh handler so the chosen folder is loaded immediately.
					this.btnRefresh.PerformClick();
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler");
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			this.SetPlugins(txtPluginFolder.Text, this._restartRequired);
		}

		private void dataGridViewPlugins_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Only the Version cell of a flagged row turns red; CellFormatting runs per cell on
			// each paint, so the colour follows HasUpdate after a reload.
			if (e.RowIndex >= 0 && e.ColumnIndex == colVersion.Index && _plugins[e.RowIndex].HasUpdate)
			{
				e.CellStyle.BackColor = Color.Red;
			}
		}

		private void btnPluginUpdate_Click(object sender, EventArgs e)
		{

		}
	}
}
