/*
 * Edits the SMTP mail settings held in the shared Settings object through a panel of text boxes
 * and check boxes, and lets the user send a test message. The constructor builds the controls and
 * then fills them from Settings. WriteSettings copies every field back, so nothing is stored until
 * it is called. The test mail reads the text boxes directly, so it checks the typed, possibly
 * unsaved values.
 */
using BraroTro;
using System;
using System.Windows.Forms;
using WorkflowData;

namespace WorkflowCommon.SettingsForm
{
	public class EMailSettingsPanel : SettingsPanel, ISettingsPanel
	{
		public EMailSettingsPanel() : base()
		{
			InitializeComponent();
			// LoadSettings writes into the controls that InitializeComponent creates, so this
			// order is required; reversed, the control fields would still be null.
			LoadSettings();
		}

		public event EnableDisableMainButtonsHandler EnableDisableMainButtons;

		public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;

		public event RestartHandler Restart;

		public event SaveSettingsHandler SaveAllSettings;

		public bool PerformRestart { get; set; }

		public void LoadSettings()
		{
			// Each reload from Settings clears the restart flag.
			PerformRestart = false;
			txtMailSmtpServer.Text = Settings.SmtpServer;
			// The port stays text here and in Settings; it is converted to an integer only for the
			// test mail.
			txtMailPort.Text = Settings.SmtpPort;
			txtMailUser.Text = Settings.SmtpUserName;
			txtMailPassword.Text = Settings.SmtpPassword;
			chkMailSSL.Checked = Settings.SmtpSSL;
			txtMailAddress.Text = Settings.MailAddress;
			txtMailSender.Text = Settings.MailSender;
		}

		public void WriteSettings()
		{
			Settings.SmtpServer = txtMailSmtpServer.Text;
			Settings.SmtpPort = txtMailPort.Text;
			Settings.SmtpUserName = txtMailUser.Text;
			Settings.SmtpPassword = txtMailPassword.Text;
			Settings.SmtpSSL = chkMailSSL.Checked;
			Settings.MailAddress = txtMailAddress.Text;
			Settings.MailSender = txtMailSender.Text;
		}

		private void chkShowMailPassword_CheckedChanged(object sender, EventArgs e)
		{
			// Checked shows the password in clear text; unchecked masks it again.
			txtMailPassword.UseSystemPasswordChar = !chkShowMailPassword.Checked;
		}

		private void btnSendTestmail_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Uses the current field values rather than the stored Settings, and passes the
				// last two arguments as empty strings.
				Utility.SendMail(txtMailAddress.Text, "Workflow Testmail", "Wenn sie dieses Mail erhalten, wurden alle Mail-Parameter korrekt erfasst.", txtMailSender.Text, txtMailUser.Text, txtMailPassword.Text, txtMailPort.Text.GetInteger(), txtMailSmtpServer.Text, chkMailSSL.Checked, string.Empty, string.Empty);
				Utility.ShowInfo("Mail erfolgreich gesendet", "Mail senden");
			}
			catch (Exception ex)
			{
				// An exception from the send is shown to the user rather than propagated, and the
				// fields keep their values.
				Utility.ShowError(ex, string.Empty);
			}
			finally
			{
				// Restores the normal cursor whether the send succeeded or failed.
				Cursor.Current = Cursors.Default;
			}
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.Windows.Forms.CheckBox chkShowMailPassword;
		private System.Windows.Forms.Label lblEMailAddress;
		private System.Windows.Forms.TextBox txtMailSmtpServer;
		private System.Windows.Forms.TextBox txtMailAddress;
		private System.Windows.Forms.TextBox txtMailPassword;
		private System.Windows.Forms.Button btnSendTestmail;
		private Label lblMailSender;
		private Label lblMailPassword;
		private TextBox txtMailPort;
		private TextBox txtMailSender;
		private Label lblMailSmtp;
		private TextBox txtMailUser;
		private Label lblMailPort;
		private CheckBox chkMailSSL;
		private Label lblMailUserName;

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			chkShowMailPassword = new CheckBox();
			lblEMailAddress = new Label();
			txtMailSmtpServer = new TextBox();
			txtMailAddress = new TextBox();
			txtMailPassword = new TextBox();
			btnSendTestmail = new Button();
			lblMailSender = new Label();
			lblMailPassword = new Label();
			txtMailPort = new TextBox();
			txtMailSender = new TextBox();
			lblMailSmtp = new Label();
			txtMailUser = new TextBox();
			lblMailPort = new Label();
			chkMailSSL = new CheckBox();
			lblMailUserName = new Label();
			SuspendLayout();
			// 
			// chkShowMailPassword
			// 
			chkShowMailPassword.AutoSize = true;
			chkShowMailPassword.Location = new System.Drawing.Point(452, 47);
			chkShowMailPassword.Name = "chkShowMailPassword";
			chkShowMailPassword.Size = new System.Drawing.Size(69, 17);
			chkShowMailPassword.TabIndex = 24;
			chkShowMailPassword.Text = "anzeigen";
			chkShowMailPassword.UseVisualStyleBackColor = true;
			chkShowMailPassword.CheckedChanged += chkShowMailPassword_CheckedChanged;
			// 
			// lblEMailAddress
			// 
			lblEMailAddress.Location = new System.Drawing.Point(18, 99);
			lblEMailAddress.Name = "lblEMailAddress";
			lblEMailAddress.Size = new System.Drawing.Size(116, 16);
			lblEMailAddress.TabIndex = 27;
			lblEMailAddress.Text = "Empfänger:";
			lblEMailAddress.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtMailSmtpServer
			// 
			txtMailSmtpServer.Location = new System.Drawing.Point(140, 18);
			txtMailSmtpServer.Name = "txtMailSmtpServer";
			txtMailSmtpServer.Size = new System.Drawing.Size(122, 20);
			txtMailSmtpServer.TabIndex = 16;
			// 
			// txtMailAddress
			// 
			txtMailAddress.Location = new System.Drawing.Point(140, 96);
			txtMailAddress.Name = "txtMailAddress";
			txtMailAddress.Size = new System.Drawing.Size(306, 20);
			txtMailAddress.TabIndex = 28;
			// 
			// txtMailPassword
			// 
			txtMailPassword.Location = new System.Drawing.Point(342, 44);
			txtMailPassword.Name = "txtMailPassword";
			txtMailPassword.Size = new System.Drawing.Size(104, 20);
			txtMailPassword.TabIndex = 23;
			txtMailPassword.Text = "123";
			txtMailPassword.UseSystemPasswordChar = true;
			// 
			// btnSendTestmail
			// 
			btnSendTestmail.Location = new System.Drawing.Point(451, 70);
			btnSendTestmail.Name = "btnSendTestmail";
			btnSendTestmail.Size = new System.Drawing.Size(89, 46);
			btnSendTestmail.TabIndex = 29;
			btnSendTestmail.Text = "Testmail senden";
			btnSendTestmail.UseVisualStyleBackColor = true;
			btnSendTestmail.Click += btnSendTestmail_Click;
			// 
			// lblMailSender
			// 
			lblMailSender.Location = new System.Drawing.Point(12, 73);
			lblMailSender.Name = "lblMailSender";
			lblMailSender.Size = new System.Drawing.Size(122, 17);
			lblMailSender.TabIndex = 25;
			lblMailSender.Text = "Absender:";
			lblMailSender.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblMailPassword
			// 
			lblMailPassword.Location = new System.Drawing.Point(283, 47);
			lblMailPassword.Name = "lblMailPassword";
			lblMailPassword.Size = new System.Drawing.Size(53, 13);
			lblMailPassword.TabIndex = 22;
			lblMailPassword.Text = "Passwort:";
			lblMailPassword.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtMailPort
			// 
			txtMailPort.Location = new System.Drawing.Point(342, 18);
			txtMailPort.Name = "txtMailPort";
			txtMailPort.Size = new System.Drawing.Size(60, 20);
			txtMailPort.TabIndex = 18;
			// 
			// txtMailSender
			// 
			txtMailSender.Location = new System.Drawing.Point(140, 70);
			txtMailSender.Name = "txtMailSender";
			txtMailSender.Size = new System.Drawing.Size(306, 20);
			txtMailSender.TabIndex = 26;
			// 
			// lblMailSmtp
			// 
			lblMailSmtp.Location = new System.Drawing.Point(9, 21);
			lblMailSmtp.Name = "lblMailSmtp";
			lblMailSmtp.Size = new System.Drawing.Size(125, 16);
			lblMailSmtp.TabIndex = 15;
			lblMailSmtp.Text = "Smtp Server:";
			lblMailSmtp.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtMailUser
			// 
			txtMailUser.Location = new System.Drawing.Point(140, 44);
			txtMailUser.Name = "txtMailUser";
			txtMailUser.Size = new System.Drawing.Size(122, 20);
			txtMailUser.TabIndex = 21;
			// 
			// lblMailPort
			// 
			lblMailPort.Location = new System.Drawing.Point(283, 21);
			lblMailPort.Name = "lblMailPort";
			lblMailPort.Size = new System.Drawing.Size(53, 16);
			lblMailPort.TabIndex = 17;
			lblMailPort.Text = "Port:";
			lblMailPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// chkMailSSL
			// 
			chkMailSSL.AutoSize = true;
			chkMailSSL.Location = new System.Drawing.Point(452, 20);
			chkMailSSL.Name = "chkMailSSL";
			chkMailSSL.Size = new System.Drawing.Size(46, 17);
			chkMailSSL.TabIndex = 19;
			chkMailSSL.Text = "SSL";
			chkMailSSL.UseVisualStyleBackColor = true;
			// 
			// lblMailUserName
			// 
			lblMailUserName.Location = new System.Drawing.Point(12, 47);
			lblMailUserName.Name = "lblMailUserName";
			lblMailUserName.Size = new System.Drawing.Size(122, 13);
			lblMailUserName.TabIndex = 20;
			lblMailUserName.Text = "Username:";
			lblMailUserName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// EMailSettingsPanel
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(chkShowMailPassword);
			Controls.Add(lblEMailAddress);
			Controls.Add(txtMailSmtpServer);
			Controls.Add(txtMailAddress);
			Controls.Add(txtMailPassword);
			Controls.Add(btnSendTestmail);
			Controls.Add(lblMailSender);
			Controls.Add(lblMailPassword);
			Controls.Add(txtMailPort);
			Controls.Add(txtMailSender);
			Controls.Add(lblMailSmtp);
			Controls.Add(txtMailUser);
			Controls.Add(lblMailPort);
			Controls.Add(chkMailSSL);
			Controls.Add(lblMailUserName);
			Name = "EMailSettingsPanel";
			Size = new System.Drawing.Size(560, 321);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
