using System.Drawing;
using System.Windows.Forms;
using WorkflowData;

namespace WorkflowCommon.SettingsForm
{
	/// <summary>
	/// Einstellungen für WebForm / WebApi (Anmeldung am Webserver IIS)
	/// </summary>
	public class WebFormSettingsPanel : SettingsPanel, ISettingsPanel
	{
		private frmSettings2.SettingsModeEnum _settingsMode;

		public WebFormSettingsPanel(frmSettings2.SettingsModeEnum settingsMode) : base()
		{
			_settingsMode = settingsMode;
			InitializeComponent();
			LoadSettings();
		}

		public event EnableDisableMainButtonsHandler EnableDisableMainButtons;

		public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;

		public event RestartHandler Restart;

		public event SaveSettingsHandler SaveAllSettings;

		public bool PerformRestart { get; set; }

		public void LoadSettings()
		{
			PerformRestart = false;
			txtIISUserName.Text = Settings.IISUserName;
			txtIISPassword.Text = Settings.IISPassword;
		}

		public void WriteSettings()
		{
			Settings.IISUserName = txtIISUserName.Text;
			Settings.IISPassword = txtIISPassword.Text;
		}

		private TextBox txtIISUserName;
		private TextBox txtIISPassword;

		private void InitializeComponent()
		{
			txtIISUserName = new TextBox { Name = "txtIISUserName", Location = new Point(160, 19), Size = new Size(200, 20), TabIndex = 1 };
			txtIISPassword = new TextBox { Name = "txtIISPassword", Location = new Point(160, 45), Size = new Size(200, 20), TabIndex = 3, UseSystemPasswordChar = true };
			SuspendLayout();
			Controls.Add(new Label { Text = "IIS Benutzername:", Location = new Point(14, 22), AutoSize = true, TabIndex = 0 });
			Controls.Add(txtIISUserName);
			Controls.Add(new Label { Text = "IIS Passwort:", Location = new Point(14, 48), AutoSize = true, TabIndex = 2 });
			Controls.Add(txtIISPassword);
			Name = "WebFormSettingsPanel";
			Size = new Size(560, 321);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
