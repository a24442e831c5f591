namespace WorkflowCommon.SettingsForm
{
    partial class LicenseSettingsPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelResellerCode = new System.Windows.Forms.Panel();
            this.lblResellerCodeCheck = new System.Windows.Forms.Label();
            this.lblResellerCode = new System.Windows.Forms.Label();
            this.btnResellerCode = new System.Windows.Forms.Button();
            this.txtResellerCode = new System.Windows.Forms.TextBox();
            this.btnDeleteKey = new System.Windows.Forms.Button();
            this.panelUserLicense = new System.Windows.Forms.Panel();
            this.btnUserLicense = new System.Windows.Forms.Button();
            this.btnGetUserLicense = new System.Windows.Forms.Button();
            this.cmbUserCount = new System.Windows.Forms.ComboBox();
            this.lblUserCount = new System.Windows.Forms.Label();
            this.btnLicenseKey = new System.Windows.Forms.Button();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.txtLicenseType = new System.Windows.Forms.TextBox();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.btnEnterKey = new System.Windows.Forms.Button();
            this.lblLicenseType = new System.Windows.Forms.Label();
            this.txtValidTo = new System.Windows.Forms.TextBox();
            this.lblValidTo = new System.Windows.Forms.Label();
            this.lblLicenseInfo = new System.Windows.Forms.LinkLabel();
            this.btnLicenseOK = new System.Windows.Forms.Button();
            this.btnLicenseCancel = new System.Windows.Forms.Button();
            this.txtPrintKey = new System.Windows.Forms.TextBox();
            this.lblPrintKey = new System.Windows.Forms.Label();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnGetPrintKey = new System.Windows.Forms.Button();
            this.panelResellerCode.SuspendLayout();
            this.panelUserLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelResellerCode
            // 
            this.panelResellerCode.Controls.Add(this.lblResellerCodeCheck);
            this.panelResellerCode.Controls.Add(this.lblResellerCode);
            this.panelResellerCode.Controls.Add(this.btnResellerCode);
            this.panelResellerCode.Controls.Add(this.txtResellerCode);
            this.panelResellerCode.Location = new System.Drawing.Point(140, 214);
            this.panelResellerCode.Name = "panelResellerCode";
            this.panelResellerCode.Size = new System.Drawing.Size(394, 49);
            this.panelResellerCode.TabIndex = 34;
            // 
            // lblResellerCodeCheck
            // 
            this.lblResellerCodeCheck.AutoSize = true;
            this.lblResellerCodeCheck.Location = new System.Drawing.Point(231, 24);
            this.lblResellerCodeCheck.Name = "lblResellerCodeCheck";
            this.lblResellerCodeCheck.Size = new System.Drawing.Size(65, 13);
            this.lblResellerCodeCheck.TabIndex = 21;
            this.lblResellerCodeCheck.Text = "Code prüfen";
            // 
            // lblResellerCode
            // 
            this.lblResellerCode.AutoSize = true;
            this.lblResellerCode.Location = new System.Drawing.Point(1, 5);
            this.lblResellerCode.Name = "lblResellerCode";
            this.lblResellerCode.Size = new System.Drawing.Size(138, 13);
            this.lblResellerCode.TabIndex = 20;
            this.lblResellerCode.Text = "Fachhändler Zugangscode:";
            // 
            // btnResellerCode
            // 
            this.btnResellerCode.Location = new System.Drawing.Point(166, 15);
            this.btnResellerCode.Name = "btnResellerCode";
            this.btnResellerCode.Size = new System.Drawing.Size(59, 30);
            this.btnResellerCode.TabIndex = 18;
            this.btnResellerCode.Text = "Prüfen";
            this.btnResellerCode.UseVisualStyleBackColor = true;
            this.btnResellerCode.Click += new System.EventHandler(this.btnResellerCode_Click);
            // 
            // txtResellerCode
            // 
            this.txtResellerCode.Location = new System.Drawing.Point(0, 21);
            this.txtResellerCode.Name = "txtResellerCode";
            this.txtResellerCode.Size = new System.Drawing.Size(160, 20);
            this.txtResellerCode.TabIndex = 19;
            // 
            // btnDeleteKey
            // 
            this.btnDeleteKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteKey.Location = new System.Drawing.Point(536, 67);
            this.btnDeleteKey.Name = "btnDeleteKey";
            this.btnDeleteKey.Size = new System.Drawing.Size(26, 23);
            this.btnDeleteKey.TabIndex = 33;
            this.btnDeleteKey.Text = "X";
            this.btnDeleteKey.UseVisualStyleBackColor = true;
            this.btnDeleteKey.Visible = false;
            this.btnDeleteKey.Click += new System.EventHandler(this.btnDeleteKey_Click);
            // 
            // panelUserLicense
            // 
            this.panelUserLicense.Controls.Add(this.btnUserLicense);
            this.panelUserLicense.Controls.Add(this.btnGetUserLicense);
            this.panelUserLicense.Controls.Add(this.cmbUserCount);
            this.panelUserLicense.Controls.Add(this.lblUserCount);
            this.panelUserLicense.Location = new System.Drawing.Point(140, 132);
            this.panelUserLicense.Name = "panelUserLicense";
            this.panelUserLicense.Size = new System.Drawing.Size(395, 30);
            this.panelUserLicense.TabIndex = 31;
            // 
            // btnUserLicense
            // 
            this.btnUserLicense.Location = new System.Drawing.Point(0, 0);
            this.btnUserLicense.Name = "btnUserLicense";
            this.btnUserLicense.Size = new System.Drawing.Size(160, 30);
            this.btnUserLicense.TabIndex = 10;
            this.btnUserLicense.Text = "Weitere Userlizenzen";
            this.btnUserLicense.UseVisualStyleBackColor = true;
            this.btnUserLicense.Click += new System.EventHandler(this.btnUserLicense_Click);
            // 
            // btnGetUserLicense
            // 
            this.btnGetUserLicense.Location = new System.Drawing.Point(266, 0);
            this.btnGetUserLicense.Name = "btnGetUserLicense";
            this.btnGetUserLicense.Size = new System.Drawing.Size(115, 30);
            this.btnGetUserLicense.TabIndex = 13;
            this.btnGetUserLicense.Text = "Neuer Key beziehen";
            this.btnGetUserLicense.UseVisualStyleBackColor = true;
            this.btnGetUserLicense.Visible = false;
            this.btnGetUserLicense.Click += new System.EventHandler(this.btnGetUserLicense_Click);
            // 
            // cmbUserCount
            // 
            this.cmbUserCount.Enabled = false;
            this.cmbUserCount.FormattingEnabled = true;
            this.cmbUserCount.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "45",
            "50"});
            this.cmbUserCount.Location = new System.Drawing.Point(166, 6);
            this.cmbUserCount.Name = "cmbUserCount";
            this.cmbUserCount.Size = new System.Drawing.Size(59, 21);
            this.cmbUserCount.TabIndex = 11;
            // 
            // lblUserCount
            // 
            this.lblUserCount.AutoSize = true;
            this.lblUserCount.Location = new System.Drawing.Point(231, 9);
            this.lblUserCount.Name = "lblUserCount";
            this.lblUserCount.Size = new System.Drawing.Size(29, 13);
            this.lblUserCount.TabIndex = 12;
            this.lblUserCount.Text = "User";
            // 
            // btnLicenseKey
            // 
            this.btnLicenseKey.Location = new System.Drawing.Point(140, 96);
            this.btnLicenseKey.Name = "btnLicenseKey";
            this.btnLicenseKey.Size = new System.Drawing.Size(160, 30);
            this.btnLicenseKey.TabIndex = 30;
            this.btnLicenseKey.Text = "Lizenz beziehen";
            this.btnLicenseKey.UseVisualStyleBackColor = true;
            this.btnLicenseKey.Click += new System.EventHandler(this.btnLicenseKey_Click);
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicenseKey.Location = new System.Drawing.Point(140, 44);
            this.txtLicenseKey.Multiline = true;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.ReadOnly = true;
            this.txtLicenseKey.Size = new System.Drawing.Size(395, 47);
            this.txtLicenseKey.TabIndex = 26;
            // 
            // txtLicenseType
            // 
            this.txtLicenseType.Location = new System.Drawing.Point(140, 18);
            this.txtLicenseType.Name = "txtLicenseType";
            this.txtLicenseType.ReadOnly = true;
            this.txtLicenseType.Size = new System.Drawing.Size(160, 20);
            this.txtLicenseType.TabIndex = 22;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.Location = new System.Drawing.Point(11, 46);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(123, 18);
            this.lblLicenseKey.TabIndex = 25;
            this.lblLicenseKey.Text = "Lizenzkey:";
            this.lblLicenseKey.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnEnterKey
            // 
            this.btnEnterKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterKey.Location = new System.Drawing.Point(536, 43);
            this.btnEnterKey.Name = "btnEnterKey";
            this.btnEnterKey.Size = new System.Drawing.Size(26, 23);
            this.btnEnterKey.TabIndex = 27;
            this.btnEnterKey.Text = "...";
            this.btnEnterKey.UseVisualStyleBackColor = true;
            this.btnEnterKey.Click += new System.EventHandler(this.btnEnterKey_Click);
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.Location = new System.Drawing.Point(11, 21);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new System.Drawing.Size(123, 18);
            this.lblLicenseType.TabIndex = 21;
            this.lblLicenseType.Text = "Lizenz Typ:";
            this.lblLicenseType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtValidTo
            // 
            this.txtValidTo.Location = new System.Drawing.Point(381, 18);
            this.txtValidTo.Name = "txtValidTo";
            this.txtValidTo.ReadOnly = true;
            this.txtValidTo.Size = new System.Drawing.Size(140, 20);
            this.txtValidTo.TabIndex = 24;
            // 
            // lblValidTo
            // 
            this.lblValidTo.Location = new System.Drawing.Point(306, 21);
            this.lblValidTo.Name = "lblValidTo";
            this.lblValidTo.Size = new System.Drawing.Size(69, 20);
            this.lblValidTo.TabIndex = 23;
            this.lblValidTo.Text = "Gültig bis:";
            this.lblValidTo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblLicenseInfo
            // 
            this.lblLicenseInfo.AutoSize = true;
            this.lblLicenseInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 30);
            this.lblLicenseInfo.Location = new System.Drawing.Point(306, 104);
            this.lblLicenseInfo.Name = "lblLicenseInfo";
            this.lblLicenseInfo.Size = new System.Drawing.Size(150, 13);
            this.lblLicenseInfo.TabIndex = 32;
            this.lblLicenseInfo.TabStop = true;
            this.lblLicenseInfo.Text = "Informationen zur Lizenzierung";
            this.lblLicenseInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLicenseInfo_LinkClicked);
            // 
            // btnLicenseOK
            // 
            this.btnLicenseOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLicenseOK.Image = global::WorkflowCommon.Properties.Resources.tbOk;
            this.btnLicenseOK.Location = new System.Drawing.Point(466, 92);
            this.btnLicenseOK.Name = "btnLicenseOK";
            this.btnLicenseOK.Size = new System.Drawing.Size(34, 27);
            this.btnLicenseOK.TabIndex = 28;
            this.btnLicenseOK.UseVisualStyleBackColor = true;
            this.btnLicenseOK.Visible = false;
            this.btnLicenseOK.Click += new System.EventHandler(this.btnLicenseOK_Click);
            // 
            // btnLicenseCancel
            // 
            this.btnLicenseCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLicenseCancel.Image = global::WorkflowCommon.Properties.Resources.tbAbbruch;
            this.btnLicenseCancel.Location = new System.Drawing.Point(502, 92);
            this.btnLicenseCancel.Name = "btnLicenseCancel";
            this.btnLicenseCancel.Size = new System.Drawing.Size(34, 27);
            this.btnLicenseCancel.TabIndex = 29;
            this.btnLicenseCancel.UseVisualStyleBackColor = true;
            this.btnLicenseCancel.Visible = false;
            this.btnLicenseCancel.Click += new System.EventHandler(this.btnLicenseCancel_Click);
            // 
            // txtPrintKey
            // 
            this.txtPrintKey.Location = new System.Drawing.Point(140, 177);
            this.txtPrintKey.Name = "txtPrintKey";
            this.txtPrintKey.ReadOnly = true;
            this.txtPrintKey.Size = new System.Drawing.Size(227, 20);
            this.txtPrintKey.TabIndex = 36;
            // 
            // lblPrintKey
            // 
            this.lblPrintKey.Location = new System.Drawing.Point(11, 179);
            this.lblPrintKey.Name = "lblPrintKey";
            this.lblPrintKey.Size = new System.Drawing.Size(123, 18);
            this.lblPrintKey.TabIndex = 35;
            this.lblPrintKey.Text = "Print Key:";
            this.lblPrintKey.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(373, 171);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(72, 30);
            this.btnCopy.TabIndex = 37;
            this.btnCopy.Text = "Kopieren";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnGetPrintKey
            // 
            this.btnGetPrintKey.Location = new System.Drawing.Point(450, 171);
            this.btnGetPrintKey.Name = "btnGetPrintKey";
            this.btnGetPrintKey.Size = new System.Drawing.Size(71, 30);
            this.btnGetPrintKey.TabIndex = 38;
            this.btnGetPrintKey.Text = "Anfordern";
            this.btnGetPrintKey.UseVisualStyleBackColor = true;
            this.btnGetPrintKey.Click += new System.EventHandler(this.btnGetPrintKey_Click);
            // 
            // LicenseSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnGetPrintKey);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.txtPrintKey);
            this.Controls.Add(this.lblPrintKey);
            this.Controls.Add(this.panelResellerCode);
            this.Controls.Add(this.btnDeleteKey);
            this.Controls.Add(this.panelUserLicense);
            this.Controls.Add(this.btnLicenseKey);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.txtLicenseType);
            this.Controls.Add(this.lblLicenseKey);
            this.Controls.Add(this.btnEnterKey);
            this.Controls.Add(this.lblLicenseType);
            this.Controls.Add(this.txtValidTo);
            this.Controls.Add(this.lblValidTo);
            this.Controls.Add(this.lblLicenseInfo);
            this.Controls.Add(this.btnLicenseOK);
            this.Controls.Add(this.btnLicenseCancel);
            this.Name = "LicenseSettingsPanel";
            this.Size = new System.Drawing.Size(575, 339);
            this.panelResellerCode.ResumeLayout(false);
            this.panelResellerCode.PerformLayout();
            this.panelUserLicense.ResumeLayout(false);
            this.panelUserLicense.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panelResellerCode;
        private System.Windows.Forms.Label lblResellerCodeCheck;
        private System.Windows.Forms.Label lblResellerCode;
        private System.Windows.Forms.Button btnResellerCode;
        private System.Windows.Forms.TextBox txtResellerCode;
        private System.Windows.Forms.Button btnDeleteKey;
        private System.Windows.Forms.Panel panelUserLicense;
        private System.Windows.Forms.Button btnUserLicense;
        private System.Windows.Forms.Button btnGetUserLicense;
        private System.Windows.Forms.ComboBox cmbUserCount;
        private System.Windows.Forms.Label lblUserCount;
        private System.Windows.Forms.Button btnLicenseKey;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.TextBox txtLicenseType;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.Button btnEnterKey;
        private System.Windows.Forms.Label lblLicenseType;
        private System.Windows.Forms.TextBox txtValidTo;
        private System.Windows.Forms.Label lblValidTo;
        private System.Windows.Forms.LinkLabel lblLicenseInfo;
        private System.Windows.Forms.Button btnLicenseOK;
        private System.Windows.Forms.Button btnLicenseCancel;
        private System.Windows.Forms.TextBox txtPrintKey;
        private System.Windows.Forms.Label lblPrintKey;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnGetPrintKey;
    }
}
