using System;
using System.Drawing;
using System.Windows.Forms;
using BpApplication;
using BraroTro;
using WorkflowEngineNS.Functions;
using WorkflowEngineNS.LicenseRestService;

namespace WorkflowCommon
{
	/// <summary>
	/// Lizenzkey eines Plugins anzeigen, eingeben oder vom Lizenzserver abrufen
	/// </summary>
	public class frmPluginLicense : Form
	{
		private Label lblInfo;
		private TextBox txtLicenseKey;
		private Button btnGetKey;
		private Button btnOK;
		private Button btnCancel;
		private WorkflowPluginInfo _plugin;
		private string _customerNumber = string.Empty;
		private string _companyName = string.Empty;

		public frmPluginLicense(WorkflowPluginInfo Plugin)
		{
			_plugin = Plugin;
			InitializeComponent();
			Text = $"Lizenz {_plugin.Name}";
			lblInfo.Text = $"Lizenz: {_plugin.LicenseType} / gültig bis: {_plugin.LicenseValidTo:dd.MM.yyyy} / Kunde: {_plugin.LicenseCustomerName}";
			txtLicenseKey.Text = _plugin.LicenseKey;
			string zip = string.Empty;
			BPApplication.GetKundendaten(ref _customerNumber, ref _companyName, ref zip);
		}

		private void btnGetKey_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				var license = LicenseService.PluginLicenseKeyGet(_plugin.Name, _customerNumber);
				if (license == null || !license.LicenseKeyString.HasText())
				{
					Utility.ShowMessage("Für dieses Plugin ist beim Lizenzserver keine Lizenz vorhanden oder der Dienst ist momentan nicht verfügbar.", "Lizenzkey", MessageBoxIcon.Warning);
					return;
				}
				txtLicenseKey.Text = license.LicenseKeyString;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Abrufen der Lizenz");
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!_plugin.SetLicense(txtLicenseKey.Text, _companyName, _customerNumber))
			{
				Utility.ShowMessage("Ungültiger Lizenzkey!", "Lizenzkey", MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void InitializeComponent()
		{
			lblInfo = new Label { Location = new Point(12, 12), Size = new Size(460, 20) };
			txtLicenseKey = new TextBox { Location = new Point(12, 38), Size = new Size(460, 60), Multiline = true };
			btnGetKey = new Button { Location = new Point(12, 108), Size = new Size(120, 32), Text = "Lizenz abrufen" };
			btnGetKey.Click += btnGetKey_Click;
			btnOK = new Button { Location = new Point(226, 108), Size = new Size(120, 32), Text = "OK" };
			btnOK.Click += btnOK_Click;
			btnCancel = new Button { Location = new Point(352, 108), Size = new Size(120, 32), Text = "Abbrechen" };
			btnCancel.Click += btnCancel_Click;
			ClientSize = new Size(484, 152);
			Controls.AddRange(new Control[] { lblInfo, txtLicenseKey, btnGetKey, btnOK, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
