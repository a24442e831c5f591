using System;
using System.Drawing;
using System.Windows.Forms;
using BpApplication;
using BraroTro;
using WorkflowCommon.Controls;
using WorkflowEngineNS.LicenseRestService;
using WorkflowEngineNS.LicenseRestService.Model;

namespace WorkflowCommon
{
	/// <summary>
	/// Plugin beim Lizenzserver suchen, Details anzeigen und in den Download-Ordner herunterladen
	/// </summary>
	public class frmPluginSelection : Form
	{
		private TextBox txtPluginName;
		private Button btnSearch;
		private UCFlowDetail ucFlowDetail1;
		private Button btnDownload;
		private Button btnClose;
		private Plugin _plugin;
		private bool _restartRequired;

		public bool PerformRestart { get; set; }

		public frmPluginSelection(bool RestartRequired)
		{
			_restartRequired = RestartRequired;
			InitializeComponent();
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				ucFlowDetail1.Clear();
				btnDownload.Enabled = false;
				_plugin = LicenseService.PluginInfoGet(txtPluginName.Text);
				if (_plugin == null)
				{
					Utility.ShowMessage($"Das Plugin '{txtPluginName.Text}' ist nicht verfügbar.", "Plugins hinzufügen", MessageBoxIcon.Warning);
					return;
				}
				string customerNumber = string.Empty;
				string companyName = string.Empty;
				string zip = string.Empty;
				BPApplication.GetKundendaten(ref customerNumber, ref companyName, ref zip);
				ucFlowDetail1.LoadPluginDetails(_plugin, LicenseService.PluginLicenseKeyGet(_plugin.PluginName, customerNumber));
				btnDownload.Enabled = true;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Laden der Plugins");
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnDownload_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				LicenseService.DownloadPlugin(_plugin.Number, _plugin.PluginName);
				if (_restartRequired && Utility.AskUserSayYes("Die Dateien wurden erfolgreich heruntergeladen. Starten Sie das Programm neu um die Installation abzuschliessen. Stellen Sie sicher, dass alle Workflow+ Programme geschlossen werden.\r\n\r\nMöchten Sie Workflow+ jetzt neu starten?", "Plugin Installation"))
				{
					PerformRestart = true;
				}
				Close();
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Herunterladen des Plugins");
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			txtPluginName = new TextBox { Location = new Point(12, 14), Size = new Size(250, 20) };
			btnSearch = new Button { Location = new Point(268, 12), Size = new Size(90, 24), Text = "Suchen" };
			btnSearch.Click += btnSearch_Click;
			ucFlowDetail1 = new UCFlowDetail { Location = new Point(12, 44), Size = new Size(460, 300), BorderStyle = BorderStyle.FixedSingle };
			btnDownload = new Button { Location = new Point(226, 352), Size = new Size(120, 32), Text = "Herunterladen", Enabled = false };
			btnDownload.Click += btnDownload_Click;
			btnClose = new Button { Location = new Point(352, 352), Size = new Size(120, 32), Text = "Schliessen" };
			btnClose.Click += btnClose_Click;
			ClientSize = new Size(484, 396);
			Controls.AddRange(new Control[] { txtPluginName, btnSearch, ucFlowDetail1, btnDownload, btnClose });
			AcceptButton = btnSearch;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Plugins hinzufügen";
		}
	}
}
