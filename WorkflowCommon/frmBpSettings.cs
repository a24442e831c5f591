/*
 * Modal settings dialog that edits four connection fields (company name, login name, password,
 * Mandant) plus a connection name. A caller sets them through the separate properties or the
 * pipe-delimited ConnectionSring, shows the dialog, and reads the same properties back once it
 * returns OK. The test button releases the current BpApplication instance, then tries a connection
 * with the typed values. OK only sets DialogResult after every required field passes validation,
 * so the dialog otherwise stays open with error icons. Leaving the Mandant box copies its text
 * into an empty connection name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BraroTro;

namespace WorkflowCommon
{
	public class frmBpSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox chkShowPassword;
		private System.Windows.Forms.TextBox txtBPFirmenname;
		private System.Windows.Forms.Label lblBPMandant;
		private System.Windows.Forms.TextBox txtBPPasswort;
		private System.Windows.Forms.Button btnTestConnect;
		private System.Windows.Forms.TextBox txtBPAnmeldename;
		private System.Windows.Forms.Label lblBPPasswort;
		private System.Windows.Forms.TextBox txtBPMandant;
		private System.Windows.Forms.Label lblBPAnmeldename;
		private System.Windows.Forms.Label lblBPFirmenname;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmBpSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// These properties read and write the text boxes directly, so values set before the dialog
		/// is shown appear as the initial field contents.
		/// </summary>
		public string CompanyName
		{
			get
			{
				return this.txtBPFirmenname.Text;
			}
			set
			{
				this.txtBPFirmenname.Text = value;
			}
		}
		public string UserName
		{
			get
			{
				return this.txtBPAnmeldename.Text;
			}
			set
			{
				this.txtBPAnmeldename.Text = value;
			}
		}
		public string Password
		{
			get
			{
				return this.txtBPPasswort.Text;
			}
			set
			{
				this.txtBPPasswort.Text = value;
			}
		}
		public string Mandant
		{
			get
			{
				return this.txtBPMandant.Text;
			}
			set
			{
				this.txtBPMandant.Text = value;
			}
		}
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label lblConnectionName;
		private System.Windows.Forms.TextBox txtConnectionName;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		public string ConnectionName
		{
			get { return txtConnectionName.Text; }
			set { txtConnectionName.Text = value; }
		}
		/// <summary>
		/// The getter always emits four parts in the order firma|user|pwd|mandant, so company "A",
		/// user "u", password "p" and Mandant "01" become "A|u|p|01".
		/// </summary>
		public string ConnectionSring
		{
			get
			{
				// firma|user|pwd|mandant
				return string.Format ("{0}|{1}|{2}|{3}" , this.txtBPFirmenname.Text , this.txtBPAnmeldename.Text , 
									  txtBPPasswort.Text , this.txtBPMandant.Text);
			}
			set
			{
				// firma|user|pwd|mandant
				string[] sParts = value.Split('|');
				// With fewer than four parts, such as "A|u", every field keeps its previous text;
				// parts after the fourth are ignored. A null value makes Split throw.
				if (sParts.Length >= 4)
				{
					this.txtBPFirmenname.Text = sParts[0];
					this.txtBPAnmeldename.Text = sParts[1];
					this.txtBPPasswort.Text = sParts[2];
					this.txtBPMandant.Text = sParts[3];
				}
			}
		}

		/// <summary>
		/// The button also carries DialogResult.Cancel and is the form's CancelButton, so both a
		/// click and Escape end the dialog with Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnTestConnect_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Release runs before the test; an exception from either call goes to the catch,
				// and the finally restores the cursor on both paths.
				BpApplication.BPApplication.ReleaseBpApp();
				BpApplication.BPApplication.TestConnection(this.txtBPFirmenname.Text , this.txtBPAnmeldename.Text , this.txtBPPasswort.Text , this.txtBPMandant.Text) ;
				Utility.ShowMessage("Verbindung erfolgreich getestet" , "Test Verbindung" ,  MessageBoxIcon.Asterisk );
			}
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Verbinden auf Büro+.");
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void chkShowPassword_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggles on the current mask rather than on the checkbox state. The designer starts
			// with '*' and an unchecked box, so checking reveals the password and unchecking masks
			// it again.
			if (this.txtBPPasswort.PasswordChar == 0)
			{
				this.txtBPPasswort.PasswordChar = '*';
			}
			else
			{
				this.txtBPPasswort.PasswordChar = (char)0;
			}		
		}

		/// <summary>
		/// Every field is checked on its own, so all errors show at once, and a field that now
		/// passes clears its earlier icon by setting an empty error. The password is not checked
		/// and may be empty.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			bool hasErrors = false;
			if (this.txtBPFirmenname.Text == string.Empty)
			{
				this.errorProvider1.SetIconAlignment(this.txtBPFirmenname, ErrorIconAlignment.MiddleRight);
				// A negative padding draws the icon 10 pixels into the control's right edge
				// instead of beside it.
				this.errorProvider1.SetIconPadding(this.txtBPFirmenname, -10);
				// BlinkStyle belongs to the whole provider, not to this control, so each branch
				// sets the same value again.
				this.errorProvider1.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
				this.errorProvider1.SetError(this.txtBPFirmenname, "Firmenname darf nicht leer sein");
				hasErrors = true;
			}
			else
				this.errorProvider1.SetError(this.txtBPFirmenname, string.Empty);

			if (this.txtBPAnmeldename.Text == string.Empty)
			{
				this.errorProvider1.SetIconAlignment(this.txtBPAnmeldename, ErrorIconAlignment.MiddleRight);
				this.errorProvider1.SetIconPadding(this.txtBPAnmeldename, -10);
				this.errorProvider1.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
				this.errorProvider1.SetError(this.txtBPAnmeldename, "Anmeldename darf nicht leer sein");
				hasErrors = true;
			}
			else
				this.errorProvider1.SetError(this.txtBPAnmeldename, string.Empty);

			if (this.txtBPMandant.Text == string.Empty)
			{
				this.errorProvider1.SetIconAlignment(this.txtBPMandant, ErrorIconAlignment.MiddleRight);
				this.errorProvider1.SetIconPadding(this.txtBPMandant, -10);
				this.errorProvider1.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
				this.errorProvider1.SetError(this.txtBPMandant, "Mandant darf nicht leer sein");
				hasErrors = true;
			}
			else
				this.errorProvider1.SetError(this.txtBPMandant, string.Empty);

			if (this.txtConnectionName.Text == string.Empty)
			{
				this.errorProvider1.SetIconAlignment(this.txtConnectionName, ErrorIconAlignment.MiddleRight);
				this.errorProvider1.SetIconPadding(this.txtConnectionName, -10);
				this.errorProvider1.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
				this.errorProvider1.SetError(this.txtConnectionName, "Verbindungsname darf nicht leer sein");
				hasErrors = true;
			}
			else if (!this.txtConnectionName.Text.IsValidIdentifier())
			{
				this.errorProvider1.SetIconAlignment(this.txtConnectionName, ErrorIconAlignment.MiddleRight);
				this.errorProvider1.SetIconPadding(this.txtConnectionName, -10);
				this.errorProvider1.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
				this.errorProvider1.SetError(this.txtConnectionName, "Verbindungsname darf keine Leerschläge oder Sonderzeichen enthalten");
				hasErrors = true;
			}
			else
				this.errorProvider1.SetError(this.txtConnectionName, string.Empty);

			// Leaving DialogResult unset keeps the modal dialog open; setting OK closes it.
			if (!hasErrors)
				this.DialogResult = DialogResult.OK;		
		}

		private void frmBpSettings_Load(object sender, EventArgs e)
		{
		}

		private void txtBPMandant_Leave(object sender, EventArgs e)
		{
			// Only an empty name is filled, so a name the user typed is never overwritten. For
			// example, Mandant "01" with an empty name gives the name "01", which is then
			// validated on OK like a typed name.
			if (this.txtConnectionName.Text == string.Empty)
				this.txtConnectionName.Text = this.txtBPMandant.Text;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.chkShowPassword = new System.Windows.Forms.CheckBox();
			this.txtBPFirmenname = new System.Windows.Forms.TextBox();
			this.lblBPMandant = new System.Windows.Forms.Label();
			this.txtBPPasswort = new System.Windows.Forms.TextBox();
			this.btnTestConnect = new System.Windows.Forms.Button();
			this.txtBPAnmeldename = new System.Windows.Forms.TextBox();
			this.lblBPPasswort = new System.Windows.Forms.Label();
			this.txtBPMandant = new System.Windows.Forms.TextBox();
			this.lblBPAnmeldename = new System.Windows.Forms.Label();
			this.lblBPFirmenname = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.lblConnectionName = new System.Windows.Forms.Label();
			this.txtConnectionName = new System.Windows.Forms.TextBox();
			this.errorProvider1 = new ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// chkShowPassword
			// 
			this.chkShowPassword.AutoSize = true;
			this.chkShowPassword.Location = new System.Drawing.Point(441, 38);
			this.chkShowPassword.Name = "chkShowPassword";
			this.chkShowPassword.Size = new System.Drawing.Size(69, 17);
			this.chkShowPassword.TabIndex = 17;
			this.chkShowPassword.Text = "anzeigen";
			this.chkShowPassword.UseVisualStyleBackColor = true;
			this.chkShowPassword.CheckedChanged += new System.EventHandler(this.chkShowPassword_CheckedChanged);
			// 
			// txtBPFirmenname
			// 
			this.txtBPFirmenname.Location = new System.Drawing.Point(120, 12);
			this.txtBPFirmenname.Name = "txtBPFirmenname";
			this.txtBPFirmenname.Size = new System.Drawing.Size(401, 20);
			this.txtBPFirmenname.TabIndex = 12;
			// 
			// lblBPMandant
			// 
			this.lblBPMandant.Location = new System.Drawing.Point(20, 67);
			this.lblBPMandant.Name = "lblBPMandant";
			this.lblBPMandant.Size = new System.Drawing.Size(94, 18);
			this.lblBPMandant.TabIndex = 18;
			this.lblBPMandant.Text = "Mandant:";
			this.lblBPMandant.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtBPPasswort
			// 
			this.txtBPPasswort.Location = new System.Drawing.Point(306, 37);
			this.txtBPPasswort.Multiline = false;
			this.txtBPPasswort.Name = "txtBPPasswort";
			this.txtBPPasswort.PasswordChar = '*';
			this.txtBPPasswort.Size = new System.Drawing.Size(129, 20);
			this.txtBPPasswort.TabIndex = 16;
			// 
			// btnTestConnect
			// 
			this.btnTestConnect.Location = new System.Drawing.Point(120, 130);
			this.btnTestConnect.Name = "btnTestConnect";
			this.btnTestConnect.Size = new System.Drawing.Size(128, 30);
			this.btnTestConnect.TabIndex = 20;
			this.btnTestConnect.Text = "Verbindung testen";
			this.btnTestConnect.UseVisualStyleBackColor = true;
			this.btnTestConnect.Click += new System.EventHandler(this.btnTestConnect_Click);
			// 
			// txtBPAnmeldename
			// 
			this.txtBPAnmeldename.Location = new System.Drawing.Point(120, 38);
			this.txtBPAnmeldename.Name = "txtBPAnmeldename";
			this.txtBPAnmeldename.Size = new System.Drawing.Size(128, 20);
			this.txtBPAnmeldename.TabIndex = 14;
			// 
			// lblBPPasswort
			// 
			this.lblBPPasswort.Location = new System.Drawing.Point(248, 40);
			this.lblBPPasswort.Name = "lblBPPasswort";
			this.lblBPPasswort.Size = new System.Drawing.Size(58, 19);
			this.lblBPPasswort.TabIndex = 15;
			this.lblBPPasswort.Text = "Passwort:";
			this.lblBPPasswort.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtBPMandant
			// 
			this.txtBPMandant.Location = new System.Drawing.Point(120, 64);
			this.txtBPMandant.Name = "txtBPMandant";
			this.txtBPMandant.Size = new System.Drawing.Size(401, 20);
			this.txtBPMandant.TabIndex = 19;
			this.txtBPMandant.Leave += new System.EventHandler(this.txtBPMandant_Leave);
			// 
			// lblBPAnmeldename
			// 
			this.lblBPAnmeldename.Location = new System.Drawing.Point(20, 41);
			this.lblBPAnmeldename.Name = "lblBPAnmeldename";
			this.lblBPAnmeldename.Size = new System.Drawing.Size(94, 18);
			this.lblBPAnmeldename.TabIndex = 13;
			this.lblBPAnmeldename.Text = "Anmeldename:";
			this.lblBPAnmeldename.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblBPFirmenname
			// 
			this.lblBPFirmenname.Location = new System.Drawing.Point(23, 14);
			this.lblBPFirmenname.Name = "lblBPFirmenname";
			this.lblBPFirmenname.Size = new System.Drawing.Size(91, 18);
			this.lblBPFirmenname.TabIndex = 11;
			this.lblBPFirmenname.Text = "Firmenname:";
			this.lblBPFirmenname.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(432, 130);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(89, 30);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(337, 130);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(89, 30);
			this.btnOk.TabIndex = 21;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// lblConnectionName
			// 
			this.lblConnectionName.Location = new System.Drawing.Point(10, 93);
			this.lblConnectionName.Name = "lblConnectionName";
			this.lblConnectionName.Size = new System.Drawing.Size(104, 18);
			this.lblConnectionName.TabIndex = 23;
			this.lblConnectionName.Text = "Verbindungsname:";
			this.lblConnectionName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtConnectionName
			// 
			this.txtConnectionName.Location = new System.Drawing.Point(120, 90);
			this.txtConnectionName.Name = "txtConnectionName";
			this.txtConnectionName.Size = new System.Drawing.Size(401, 20);
			this.txtConnectionName.TabIndex = 24;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// frmBpSettings
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(534, 171);
			this.ControlBox = false;
			this.Controls.Add(this.lblConnectionName);
			this.Controls.Add(this.txtConnectionName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.chkShowPassword);
			this.Controls.Add(this.txtBPFirmenname);
			this.Controls.Add(this.lblBPMandant);
			this.Controls.Add(this.txtBPPasswort);
			this.Controls.Add(this.btnTestConnect);
			this.Controls.Add(this.txtBPAnmeldename);
			this.Controls.Add(this.lblBPPasswort);
			this.Controls.Add(this.txtBPMandant);
			this.Controls.Add(this.lblBPAnmeldename);
			this.Controls.Add(this.lblBPFirmenname);
			this.Name = "frmBpSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Büro+ Verbindung";
			this.Load += new System.EventHandler(this.frmBpSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
