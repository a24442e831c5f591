using System;
using System.Drawing;
using System.Windows.Forms;
using WorkflowData;

namespace WorkflowCommon
{
	/// <summary>
	/// Zeigt eine neue Workflow+ Version an; StartUpdate ist true, wenn das Update jetzt gestartet werden soll
	/// </summary>
	public class frmUpdateInfo : Form
	{
		private Label lblVersion;
		private TextBox txtDescription;
		private CheckBox chkDisable;
		private Button btnUpdate;
		private Button btnLater;

		public bool StartUpdate { get; private set; }

		public frmUpdateInfo(SoftwareRelease Release)
		{
			InitializeComponent();
			lblVersion.Text = $"Workflow+ Version {Release.VersionNumber} vom {Release.VersionDate:dd.MM.yyyy} ist verfügbar.";
			txtDescription.Text = Release.Description;
			if (!string.IsNullOrEmpty(Release.ReleaseNoteLink))
			{
				txtDescription.Text += "\r\n\r\nReleasenotes: " + Release.ReleaseNoteLink;
			}
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			StartUpdate = true;
			Close();
		}

		private void btnLater_Click(object sender, EventArgs e)
		{
			if (chkDisable.Checked)
			{
				Settings.UpdateStatus = "disabled";
				CMain.SaveUpdateInfo();
			}
			Close();
		}

		private void InitializeComponent()
		{
			lblVersion = new Label { Location = new Point(12, 12), Size = new Size(460, 20) };
			txtDescription = new TextBox { Location = new Point(12, 38), Size = new Size(460, 160), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
			chkDisable = new CheckBox { Location = new Point(12, 206), AutoSize = true, Text = "Nicht mehr an diese Version erinnern" };
			btnUpdate = new Button { Location = new Point(226, 234), Size = new Size(120, 32), Text = "Jetzt aktualisieren" };
			btnUpdate.Click += btnUpdate_Click;
			btnLater = new Button { Location = new Point(352, 234), Size = new Size(120, 32), Text = "Später" };
			btnLater.Click += btnLater_Click;
			ClientSize = new Size(484, 278);
			Controls.AddRange(new Control[] { lblVersion, txtDescription, chkDisable, btnUpdate, btnLater });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Workflow+ Update";
		}
	}
}
