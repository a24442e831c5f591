using System;
using System.Drawing;
using System.Windows.Forms;
using WorkflowData;

namespace WorkflowCommon
{
	/// <summary>
	/// Einstellungen eines mobilen Geräts bearbeiten (Beschreibung, Anmeldung, Gruppe, Sperre)
	/// </summary>
	public class frmMobileDevice : Form
	{
		private TextBox txtDescription;
		private TextBox txtUsername;
		private TextBox txtPassword;
		private TextBox txtGroup;
		private CheckBox chkLockedOut;
		private Button btnOK;
		private Button btnCancel;
		private MobileDeviceInfo _device;

		public frmMobileDevice(MobileDeviceInfo Device)
		{
			_device = Device;
			InitializeComponent();
			Text = $"Gerät {_device.DeviceId}";
			txtDescription.Text = _device.Description;
			txtUsername.Text = _device.Username;
			txtPassword.Text = _device.PasswordEnc;
			txtGroup.Text = _device.Group;
			chkLockedOut.Checked = _device.LockedOut;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			_device.Description = txtDescription.Text;
			_device.Username = txtUsername.Text;
			_device.PasswordEnc = txtPassword.Text;
			_device.Group = txtGroup.Text;
			_device.LockedOut = chkLockedOut.Checked;
			_device.DateUpdated = DateTime.Now;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private TextBox AddField(string label, int top)
		{
			Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
			TextBox textBox = new TextBox { Location = new Point(118, top), Size = new Size(250, 20) };
			Controls.Add(textBox);
			return textBox;
		}

		private void InitializeComponent()
		{
			txtDescription = AddField("Beschreibung:", 12);
			txtUsername = AddField("Benutzer:", 38);
			txtPassword = AddField("Passwort:", 64);
			txtPassword.UseSystemPasswordChar = true;
			txtGroup = AddField("Gruppe:", 90);
			chkLockedOut = new CheckBox { Location = new Point(118, 116), AutoSize = true, Text = "Gesperrt" };
			btnOK = new Button { Location = new Point(122, 146), Size = new Size(120, 32), Text = "OK" };
			btnOK.Click += btnOK_Click;
			btnCancel = new Button { Location = new Point(248, 146), Size = new Size(120, 32), Text = "Abbrechen" };
			btnCancel.Click += btnCancel_Click;
			ClientSize = new Size(380, 190);
			Controls.AddRange(new Control[] { chkLockedOut, btnOK, btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}
	}
}
