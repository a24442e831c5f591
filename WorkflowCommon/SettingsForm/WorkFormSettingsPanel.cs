using System.Drawing;
using System.Windows.Forms;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon.SettingsForm
{
	/// <summary>
	/// Einstellungen für WorkForm+ (Darstellung von Menü, Sidebar und Buttons)
	/// </summary>
	public class WorkFormSettingsPanel : SettingsPanel, ISettingsPanel
	{
		public WorkFormSettingsPanel() : base()
		{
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
			txtHideToolbar.Text = Settings.WorkformHideToolbar.ToString();
			txtHideMenu.Text = Settings.WorkformHideMenu.ToString();
			txtMenuSmallButtons.Text = Settings.WorkformMenuSmallButtons.ToString();
		}

		public void WriteSettings()
		{
			Settings.WorkformHideToolbar = txtHideToolbar.Text.GetInteger(0);
			Settings.WorkformHideMenu = txtHideMenu.Text.GetInteger(0);
			Settings.WorkformMenuSmallButtons = txtMenuSmallButtons.Text.GetInteger(0);
		}

		private TextBox txtHideToolbar;
		private TextBox txtHideMenu;
		private TextBox txtMenuSmallButtons;

		private void InitializeComponent()
		{
			txtHideToolbar = new TextBox { Name = "txtHideToolbar", Location = new Point(160, 19), Size = new Size(60, 20), TabIndex = 1 };
			txtHideMenu = new TextBox { Name = "txtHideMenu", Location = new Point(160, 45), Size = new Size(60, 20), TabIndex = 3 };
			txtMenuSmallButtons = new TextBox { Name = "txtMenuSmallButtons", Location = new Point(160, 71), Size = new Size(60, 20), TabIndex = 5 };
			SuspendLayout();
			Controls.Add(new Label { Text = "Toolbar ausblenden:", Location = new Point(14, 22), AutoSize = true, TabIndex = 0 });
			Controls.Add(txtHideToolbar);
			Controls.Add(new Label { Text = "Wenn 1: Menü und Sidebar ausblenden", Location = new Point(230, 22), AutoSize = true });
			Controls.Add(new Label { Text = "Menü ausblenden:", Location = new Point(14, 48), AutoSize = true, TabIndex = 2 });
			Controls.Add(txtHideMenu);
			Controls.Add(new Label { Text = "Wenn 1: Menü ausblenden", Location = new Point(230, 48), AutoSize = true });
			Controls.Add(new Label { Text = "Kleine Buttons:", Location = new Point(14, 74), AutoSize = true, TabIndex = 4 });
			Controls.Add(txtMenuSmallButtons);
			Controls.Add(new Label { Text = "Wenn grösser 0: Buttons im Menü kleiner darstellen", Location = new Point(230, 74), AutoSize = true });
			Name = "WorkFormSettingsPanel";
			Size = new Size(560, 321);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
