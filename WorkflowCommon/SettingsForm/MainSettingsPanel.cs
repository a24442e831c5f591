/*
 * A settings panel that mirrors the shared WorkflowData.Settings in text boxes and check boxes.
 * LoadSettings, run by the constructor, copies each stored value into its control, and
 * WriteSettings copies the control values back, parsing the two numeric fields. The overridden
 * Büro+ properties return the text currently typed, so callers see edits that are not yet saved.
 * The connection test briefly puts the typed credentials into the shared settings. It then
 * releases the Büro+ application and calls GetKundendaten, and afterwards it restores the earlier
 * credentials, whether or not the call succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using BraroTro;
using BpConst = BpApplication.BPApplication;
//
namespace WorkflowCommon.SettingsForm
{
	//
	public class MainSettingsPanel : SettingsPanel, ISettingsPanel
	{
		//
		private frmSettings2.SettingsModeEnum _settingsMode = frmSettings2.SettingsModeEnum.None;
		//
		#region properties
		//
		/// <summary>
		/// Daten lade und speichern und Test Verbindung
		/// </summary>
		public override bool HasMainSettings { get { return true; } }
		//
		public bool PerformRestart { get; set; }
		//
		//buropluseinstellungen überschrieben
		//
		public override string BPClientName
		{
			// Reads the text box at call time, not WorkflowData.Settings, so an unsaved edit is
			// returned as typed.
			get
			{
				return txtBPMandant.Text;
			}
		}
		//
		public override string BPCompanyName
		{
			get
			{
				return txtBPFirmenname.Text;
			}
		}
		//
		public override string BPLoginName
		{
			get
			{
				return txtBPAnmeldename.Text;
			}
		}
		//
		public override string BPPassword
		{
			get
			{
				return txtBPPasswort.Text;
			}
		}
		//
		public override string WorkingDirectory
		{
			get
			{
				return txtWorkingDir.Text;
			}
		}
		//

		#endregion properties

		//
		#region constructor
		public MainSettingsPanel()
		{
			// InitializeComponent must run first, because LoadSettings writes into the controls it
			// creates. Designer text, such as the password box's initial value, is then replaced
			// by the stored settings.
			InitializeComponent();
			//
			LoadSettings();
		}

		/// <summary>
		/// Chaining to this() means LoadSettings has already filled the controls by the time
		/// _settingsMode is assigned.
		/// </summary>
		public MainSettingsPanel(frmSettings2.SettingsModeEnum settingsMode) : this()
		{
			_settingsMode = settingsMode;
		}
		#endregion constructor

		#region private methoden
		//
		public void LoadSettings()
		{
			//
			PerformRestart = false;

			//gesamte Konfig absolut laden				
			txtWorkingDir.Text = WorkflowData.Settings.WorkingDirectory;
			txtBPFirmenname.Text = WorkflowData.Settings.BPCompanyName;
			txtBPMandant.Text = WorkflowData.Settings.BPClientName;
			txtBPAnmeldename.Text = WorkflowData.Settings.BPLoginName;
			txtBPPasswort.Text = WorkflowData.Settings.BPPassword;
			// The numbers are shown as text here and parsed back with GetInteger in WriteSettings,
			// so a value round-trips only while it stays numeric text.
			txtRequestRetryCount.Text = WorkflowData.Settings.RequestRetryCount.ToString();
			txtComAktivTimeout.Text = WorkflowData.Settings.ComAktivTimeout.ToString();
			txtServerName.Text = WorkflowData.Settings.ServerName;
			chkArbeitsdatum.Checked = WorkflowData.Settings.SetArbeitsdatum;
			chkArbeitsdatumMonat.Checked = WorkflowData.Settings.SetArbeitsdatumMonatswechsel;

		}
		//--------------------------------------------------------------------

		//
		public void WriteSettings()
		{
            WorkflowData.Settings.WorkingDirectory = txtWorkingDir.Text;
            WorkflowData.Settings.BPCompanyName = txtBPFirmenname.Text;
            WorkflowData.Settings.BPClientName = txtBPMandant.Text;			
            WorkflowData.Settings.BPLoginName = txtBPAnmeldename.Text;
            WorkflowData.Settings.BPPassword = txtBPPasswort.Text;
            // Only these two fields are parsed. Every other field is stored as raw text or as a
            // check state.
            WorkflowData.Settings.RequestRetryCount = (txtRequestRetryCount.Text).GetInteger(0);
			WorkflowData.Settings.ComAktivTimeout = (txtComAktivTimeout.Text).GetInteger(10);
			WorkflowData.Settings.ServerName = txtServerName.Text;
			WorkflowData.Settings.SetArbeitsdatum = chkArbeitsdatum.Checked;
			WorkflowData.Settings.SetArbeitsdatumMonatswechsel = chkArbeitsdatumMonat.Checked;
		}
		//

		//
		private bool CheckConnection()
		{
			//
			Dictionary<string, string> oldSettings = new Dictionary<string, string>(4);
			// Takes a snapshot of the four stored credentials, so the finally block can put them
			// back however the test ends.
			oldSettings["BPAnmeldename"] = WorkflowData.Settings.BPLoginName;
			oldSettings["BPFirmenname"] = WorkflowData.Settings.BPCompanyName;
			oldSettings["BPMandant"] = WorkflowData.Settings.BPClientName;
			oldSettings["BPPasswort"] = WorkflowData.Settings.BPPassword;

			try
			{
				// The typed values are placed in the shared settings before the connection calls,
				// so the test runs against what is entered, not what is saved.
				WorkflowData.Settings.BPLoginName = txtBPAnmeldename.Text;
				WorkflowData.Settings.BPCompanyName = txtBPFirmenname.Text;
				WorkflowData.Settings.BPClientName = txtBPMandant.Text;
				WorkflowData.Settings.BPPassword = txtBPPasswort.Text;
				//
				Cursor.Current = Cursors.WaitCursor;
				//
				BpConst.ReleaseBpApp();
				//
				string strFirmenname = string.Empty;
				// GetKundendaten's ref results are never read. Success depends only on whether the
				// release and fetch return without throwing.
				string strMandant = string.Empty;
				string strAnmeldename = string.Empty;
				//
				BpConst.GetKundendaten(ref strFirmenname, ref strMandant, ref strAnmeldename);
				//
				return true;
			}
			catch (Exception exc)
			{
				// Any exception is shown to the user and turned into false, not rethrown.
				BraroTro.Utility.ShowError(exc, "Fehler beim Verbinden zu Büro+");
				//
				return false;
			}
			finally
			{
				// Restoring in finally leaves the stored credentials equal to the snapshot after
				// success or failure. Only WriteSettings makes typed credentials persistent.
				WorkflowData.Settings.BPLoginName = oldSettings["BPAnmeldename"];
				WorkflowData.Settings.BPCompanyName = oldSettings["BPFirmenname"];
				WorkflowData.Settings.BPClientName = oldSettings["BPMandant"];
				WorkflowData.Settings.BPPassword = oldSettings["BPPasswort"];
				//
				Cursor.Current = Cursors.Default;
			}
		}
		//
		#endregion private methoden

		//
		#region Events
		//
		private void chkShowPassword_CheckedChanged(object sender, EventArgs e)
		{
			// Checked shows the password in plain text, and unchecked masks it again.
			txtBPPasswort.UseSystemPasswordChar = !chkShowPassword.Checked;
		}
		//
		private void btnTestConnect_Click(object sender, EventArgs e)
		{
			// Only success needs a message here, because CheckConnection already shows an error
			// box on failure.
			if (CheckConnection())
			{
				BraroTro.Utility.ShowInfo("Verbindung zu Büro+ OK", string.Empty);
			}
		}
		//
		private void btnLoadTables_Click(object sender, EventArgs e)
		{
			//
			Cursor.Current = Cursors.WaitCursor;
			//
			try
			{
				//dlg öffnen
				frmLoadTables frm = new frmLoadTables();
				// Modal and owned by this panel, so the wait cursor is reset only after the dialog
				// closes or throws.
				frm.ShowDialog(this);
			}
			catch (Exception exc)
			{
				BraroTro.Utility.ShowError(exc, "Fehler beim Laden der Büro+ Tabellen");
			}
			finally
			{
				//
				Cursor.Current = Cursors.Default;
			}
		}
		private void btnTempDir_Click(object sender, EventArgs e)
		{
			//
			try
			{
				// Seeds the dialog with the current path so browsing starts there. On cancel the
				// text box is left unchanged.
				this.folderBrowserDialog1.SelectedPath = txtWorkingDir.Text;
				//
				if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
				{
					txtWorkingDir.Text = this.folderBrowserDialog1.SelectedPath;
				}
			}
			catch (Exception exc)
			{
				BraroTro.Utility.ShowError(exc, "Fehler");
			}
		}
		#endregion Events

		//
		#region Designer

		#region Dispose
		/// <summary> 
		/// Bereinigung aller verwendeten Ressourcen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();

			}
			base.Dispose(disposing);
		}
		#endregion Dispose
		#endregion Designer

		//
		#region designer
		//
		private System.ComponentModel.IContainer components;
		private FolderBrowserDialog folderBrowserDialog1;
		private Label lblRequestRetryCountInfo;
		private TextBox txtRequestRetryCount;
		private Label lblRequestRetryCount;
		private Button btnLoadTables;
		private CheckBox chkShowPassword;
		private TextBox txtBPFirmenname;
		private Label lblBPMandant;
		private TextBox txtBPPasswort;
		private Button btnTestConnect;
		private TextBox txtBPAnmeldename;
		private Label lblBPPasswort;
		private TextBox txtBPMandant;
		private Label lblBPAnmeldename;
		private Label lblBPFirmenname;
		private TextBox txtWorkingDir;
		private Button btnTempDir;
		private Label lblWorkingDir;
		private Label lblBpInfo;
		private Label lblServiceMachine;
		private TextBox txtServerName;
		private TextBox txtComAktivTimeout;
		private Label lblComAktivTimeout;
		private Label lblComAktivTimeoutInfo;
		private CheckBox chkArbeitsdatum;
		private CheckBox chkArbeitsdatumMonat;
		private Label lblArbeitsdatum;
		//

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainSettingsPanel));
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.txtBPFirmenname = new System.Windows.Forms.TextBox();
			this.lblBPFirmenname = new System.Windows.Forms.Label();
			this.lblBPAnmeldename = new System.Windows.Forms.Label();
			this.txtBPMandant = new System.Windows.Forms.TextBox();
			this.lblBPPasswort = new System.Windows.Forms.Label();
			this.lblRequestRetryCountInfo = new System.Windows.Forms.Label();
			this.txtBPAnmeldename = new System.Windows.Forms.TextBox();
			this.txtRequestRetryCount = new System.Windows.Forms.TextBox();
			this.btnTestConnect = new System.Windows.Forms.Button();
			this.lblRequestRetryCount = new System.Windows.Forms.Label();
			this.txtBPPasswort = new System.Windows.Forms.TextBox();
			this.btnLoadTables = new System.Windows.Forms.Button();
			this.lblBPMandant = new System.Windows.Forms.Label();
			this.chkShowPassword = new System.Windows.Forms.CheckBox();
			this.txtWorkingDir = new System.Windows.Forms.TextBox();
			this.btnTempDir = new System.Windows.Forms.Button();
			this.lblWorkingDir = new System.Windows.Forms.Label();
			this.lblBpInfo = new System.Windows.Forms.Label();
			this.lblServiceMachine = new System.Windows.Forms.Label();
			this.txtServerName = new System.Windows.Forms.TextBox();
			this.txtComAktivTimeout = new System.Windows.Forms.TextBox();
			this.lblComAktivTimeout = new System.Windows.Forms.Label();
			this.lblComAktivTimeoutInfo = new System.Windows.Forms.Label();
			this.chkArbeitsdatum = new System.Windows.Forms.CheckBox();
			this.chkArbeitsdatumMonat = new System.Windows.Forms.CheckBox();
			this.lblArbeitsdatum = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
			// 
			// txtBPFirmenname
			// 
			this.txtBPFirmenname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtBPFirmenname.Location = new System.Drawing.Point(143, 83);
			this.txtBPFirmenname.Name = "txtBPFirmenname";
			this.txtBPFirmenname.Size = new System.Drawing.Size(483, 20);
			this.txtBPFirmenname.TabIndex = 15;
			// 
			// lblBPFirmenname
			// 
			this.lblBPFirmenname.Location = new System.Drawing.Point(14, 86);
			this.lblBPFirmenname.Name = "lblBPFirmenname";
			this.lblBPFirmenname.Size = new System.Drawing.Size(123, 18);
			this.lblBPFirmenname.TabIndex = 14;
			this.lblBPFirmenname.Text = "Firmenname:";
			this.lblBPFirmenname.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblBPAnmeldename
			// 
			this.lblBPAnmeldename.Location = new System.Drawing.Point(14, 111);
			this.lblBPAnmeldename.Name = "lblBPAnmeldename";
			this.lblBPAnmeldename.Size = new System.Drawing.Size(123, 18);
			this.lblBPAnmeldename.TabIndex = 16;
			this.lblBPAnmeldename.Text = "Anmeldename:";
			this.lblBPAnmeldename.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtBPMandant
			// 
			this.txtBPMandant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtBPMandant.Location = new System.Drawing.Point(143, 135);
			this.txtBPMandant.Name = "txtBPMandant";
			this.txtBPMandant.Size = new System.Drawing.Size(483, 20);
			this.txtBPMandant.TabIndex = 22;
			// 
			// lblBPPasswort
			// 
			this.lblBPPasswort.Location = new System.Drawing.Point(271, 111);
			this.lblBPPasswort.Name = "lblBPPasswort";
			this.lblBPPasswort.Size = new System.Drawing.Size(58, 19);
			this.lblBPPasswort.TabIndex = 18;
			this.lblBPPasswort.Text = "Passwort:";
			this.lblBPPasswort.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblRequestRetryCountInfo
			// 
			this.lblRequestRetryCountInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblRequestRetryCountInfo.Location = new System.Drawing.Point(210, 212);
			this.lblRequestRetryCountInfo.Name = "lblRequestRetryCountInfo";
			this.lblRequestRetryCountInfo.Size = new System.Drawing.Size(433, 26);
			this.lblRequestRetryCountInfo.TabIndex = 27;
			this.lblRequestRetryCountInfo.Text = "Anzahl Wiederholungen (2 Sek.) wenn ein Datensatz gesprerrt ist.";
			// 
			// txtBPAnmeldename
			// 
			this.txtBPAnmeldename.Location = new System.Drawing.Point(143, 109);
			this.txtBPAnmeldename.Name = "txtBPAnmeldename";
			this.txtBPAnmeldename.Size = new System.Drawing.Size(128, 20);
			this.txtBPAnmeldename.TabIndex = 17;
			// 
			// txtRequestRetryCount
			// 
			this.txtRequestRetryCount.Location = new System.Drawing.Point(143, 209);
			this.txtRequestRetryCount.Name = "txtRequestRetryCount";
			this.txtRequestRetryCount.Size = new System.Drawing.Size(61, 20);
			this.txtRequestRetryCount.TabIndex = 26;
			// 
			// btnTestConnect
			// 
			this.btnTestConnect.Location = new System.Drawing.Point(143, 161);
			this.btnTestConnect.Name = "btnTestConnect";
			this.btnTestConnect.Size = new System.Drawing.Size(170, 30);
			this.btnTestConnect.TabIndex = 23;
			this.btnTestConnect.Text = "Verbindung testen";
			this.btnTestConnect.UseVisualStyleBackColor = true;
			this.btnTestConnect.Click += new System.EventHandler(this.btnTestConnect_Click);
			// 
			// lblRequestRetryCount
			// 
			this.lblRequestRetryCount.Location = new System.Drawing.Point(14, 212);
			this.lblRequestRetryCount.Name = "lblRequestRetryCount";
			this.lblRequestRetryCount.Size = new System.Drawing.Size(123, 18);
			this.lblRequestRetryCount.TabIndex = 25;
			this.lblRequestRetryCount.Text = "RequestRetryCount:";
			this.lblRequestRetryCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtBPPasswort
			// 
			this.txtBPPasswort.Location = new System.Drawing.Point(329, 108);
			this.txtBPPasswort.Name = "txtBPPasswort";
			this.txtBPPasswort.Size = new System.Drawing.Size(129, 20);
			this.txtBPPasswort.TabIndex = 19;
			this.txtBPPasswort.Text = "123";
			this.txtBPPasswort.UseSystemPasswordChar = true;
			// 
			// btnLoadTables
			// 
			this.btnLoadTables.Location = new System.Drawing.Point(319, 161);
			this.btnLoadTables.Name = "btnLoadTables";
			this.btnLoadTables.Size = new System.Drawing.Size(170, 30);
			this.btnLoadTables.TabIndex = 24;
			this.btnLoadTables.Text = "Tabellenstruktur laden";
			this.btnLoadTables.UseVisualStyleBackColor = true;
			this.btnLoadTables.Click += new System.EventHandler(this.btnLoadTables_Click);
			// 
			// lblBPMandant
			// 
			this.lblBPMandant.Location = new System.Drawing.Point(14, 138);
			this.lblBPMandant.Name = "lblBPMandant";
			this.lblBPMandant.Size = new System.Drawing.Size(123, 18);
			this.lblBPMandant.TabIndex = 21;
			this.lblBPMandant.Text = "Mandant:";
			this.lblBPMandant.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// chkShowPassword
			// 
			this.chkShowPassword.AutoSize = true;
			this.chkShowPassword.Location = new System.Drawing.Point(464, 109);
			this.chkShowPassword.Name = "chkShowPassword";
			this.chkShowPassword.Size = new System.Drawing.Size(69, 17);
			this.chkShowPassword.TabIndex = 20;
			this.chkShowPassword.Text = "anzeigen";
			this.chkShowPassword.UseVisualStyleBackColor = true;
			this.chkShowPassword.CheckedChanged += new System.EventHandler(this.chkShowPassword_CheckedChanged);
			// 
			// txtWorkingDir
			// 
			this.txtWorkingDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtWorkingDir.Location = new System.Drawing.Point(143, 19);
			this.txtWorkingDir.Name = "txtWorkingDir";
			this.txtWorkingDir.Size = new System.Drawing.Size(456, 20);
			this.txtWorkingDir.TabIndex = 32;
			// 
			// btnTempDir
			// 
			this.btnTempDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTempDir.Location = new System.Drawing.Point(600, 18);
			this.btnTempDir.Name = "btnTempDir";
			this.btnTempDir.Size = new System.Drawing.Size(26, 23);
			this.btnTempDir.TabIndex = 33;
			this.btnTempDir.Text = "...";
			this.btnTempDir.UseVisualStyleBackColor = true;
			this.btnTempDir.Click += new System.EventHandler(this.btnTempDir_Click);
			// 
			// lblWorkingDir
			// 
			this.lblWorkingDir.Location = new System.Drawing.Point(17, 22);
			this.lblWorkingDir.Name = "lblWorkingDir";
			this.lblWorkingDir.Size = new System.Drawing.Size(120, 18);
			this.lblWorkingDir.TabIndex = 31;
			this.lblWorkingDir.Text = "Arbeitsverzeichnis:";
			this.lblWorkingDir.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblBpInfo
			// 
			this.lblBpInfo.Location = new System.Drawing.Point(140, 59);
			this.lblBpInfo.Name = "lblBpInfo";
			this.lblBpInfo.Size = new System.Drawing.Size(123, 18);
			this.lblBpInfo.TabIndex = 34;
			this.lblBpInfo.Text = "Büro+ Anmeldedaten";
			this.lblBpInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblServiceMachine
			// 
			this.lblServiceMachine.Location = new System.Drawing.Point(17, 264);
			this.lblServiceMachine.Name = "lblServiceMachine";
			this.lblServiceMachine.Size = new System.Drawing.Size(120, 18);
			this.lblServiceMachine.TabIndex = 40;
			this.lblServiceMachine.Text = "Servername:";
			this.lblServiceMachine.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtServerName
			// 
			this.txtServerName.Location = new System.Drawing.Point(143, 261);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new System.Drawing.Size(346, 20);
			this.txtServerName.TabIndex = 41;
			// 
			// txtComAktivTimeout
			// 
			this.txtComAktivTimeout.Location = new System.Drawing.Point(143, 235);
			this.txtComAktivTimeout.Name = "txtComAktivTimeout";
			this.txtComAktivTimeout.Size = new System.Drawing.Size(61, 20);
			this.txtComAktivTimeout.TabIndex = 43;
			// 
			// lblComAktivTimeout
			// 
			this.lblComAktivTimeout.Location = new System.Drawing.Point(14, 238);
			this.lblComAktivTimeout.Name = "lblComAktivTimeout";
			this.lblComAktivTimeout.Size = new System.Drawing.Size(123, 18);
			this.lblComAktivTimeout.TabIndex = 42;
			this.lblComAktivTimeout.Text = "ComAktiv Timeout:";
			this.lblComAktivTimeout.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblComAktivTimeoutInfo
			// 
			this.lblComAktivTimeoutInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblComAktivTimeoutInfo.Location = new System.Drawing.Point(210, 238);
			this.lblComAktivTimeoutInfo.Name = "lblComAktivTimeoutInfo";
			this.lblComAktivTimeoutInfo.Size = new System.Drawing.Size(430, 20);
			this.lblComAktivTimeoutInfo.TabIndex = 44;
			this.lblComAktivTimeoutInfo.Text = "Timeout in Sekunden für die Prüfung der Com Aktiv Verbindung.";
			// 
			// chkArbeitsdatum
			// 
			this.chkArbeitsdatum.AutoSize = true;
			this.chkArbeitsdatum.Location = new System.Drawing.Point(143, 307);
			this.chkArbeitsdatum.Name = "chkArbeitsdatum";
			this.chkArbeitsdatum.Size = new System.Drawing.Size(144, 17);
			this.chkArbeitsdatum.TabIndex = 45;
			this.chkArbeitsdatum.Text = "Arbeitsdatum nachführen";
			this.chkArbeitsdatum.UseVisualStyleBackColor = true;
			// 
			// chkArbeitsdatumMonat
			// 
			this.chkArbeitsdatumMonat.AutoSize = true;
			this.chkArbeitsdatumMonat.Location = new System.Drawing.Point(293, 307);
			this.chkArbeitsdatumMonat.Name = "chkArbeitsdatumMonat";
			this.chkArbeitsdatumMonat.Size = new System.Drawing.Size(272, 17);
			this.chkArbeitsdatumMonat.TabIndex = 46;
			this.chkArbeitsdatumMonat.Text = "Arbeitsdatum auch über Monatswechsel nachführen";
			this.chkArbeitsdatumMonat.UseVisualStyleBackColor = true;
			// 
			// lblArbeitsdatum
			// 
			this.lblArbeitsdatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblArbeitsdatum.Location = new System.Drawing.Point(140, 327);
			this.lblArbeitsdatum.Name = "lblArbeitsdatum";
			this.lblArbeitsdatum.Size = new System.Drawing.Size(486, 62);
			this.lblArbeitsdatum.TabIndex = 47;
			this.lblArbeitsdatum.Text = "Liegt das Arbeitsdatum eines Büro+ Mandanten in der Vergangenheit, setzt Workflow+ es bei der Anmeldung auf das aktuelle Datum. Ohne die zweite Option geschieht dies nur innerhalb des gleichen Monats.";
			// 
			// MainSettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblArbeitsdatum);
			this.Controls.Add(this.chkArbeitsdatumMonat);
			this.Controls.Add(this.chkArbeitsdatum);
			this.Controls.Add(this.lblComAktivTimeoutInfo);
			this.Controls.Add(this.txtComAktivTimeout);
			this.Controls.Add(this.lblComAktivTimeout);
			this.Controls.Add(this.lblServiceMachine);
			this.Controls.Add(this.txtServerName);
			this.Controls.Add(this.lblBpInfo);
			this.Controls.Add(this.txtBPFirmenname);
			this.Controls.Add(this.lblBPFirmenname);
			this.Controls.Add(this.txtWorkingDir);
			this.Controls.Add(this.lblBPAnmeldename);
			this.Controls.Add(this.btnTempDir);
			this.Controls.Add(this.txtBPMandant);
			this.Controls.Add(this.lblWorkingDir);
			this.Controls.Add(this.lblBPPasswort);
			this.Controls.Add(this.lblRequestRetryCountInfo);
			this.Controls.Add(this.chkShowPassword);
			this.Controls.Add(this.txtBPAnmeldename);
			this.Controls.Add(this.lblBPMandant);
			this.Controls.Add(this.txtRequestRetryCount);
			this.Controls.Add(this.btnLoadTables);
			this.Controls.Add(this.btnTestConnect);
			this.Controls.Add(this.txtBPPasswort);
			this.Controls.Add(this.lblRequestRetryCount);
			this.Name = "MainSettingsPanel";
			this.Size = new System.Drawing.Size(643, 399);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion designer
		//
		#region Events
		public event SaveSettingsHandler SaveAllSettings;
		public event EnableDisableMainButtonsHandler EnableDisableMainButtons;
		public event RestartHandler Restart;
		public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
		#endregion Events
	}
	//
}
