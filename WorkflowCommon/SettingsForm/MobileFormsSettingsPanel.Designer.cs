namespace WorkflowCommon.SettingsForm
{
    partial class MobileFormsSettingsPanel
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
            this.devicesDataGridView = new System.Windows.Forms.DataGridView();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUsername = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateUpdated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLockedOut = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.lblDevices = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnLicenseOK = new System.Windows.Forms.Button();
            this.btnLicenseCancel = new System.Windows.Forms.Button();
            this.panelDevices = new System.Windows.Forms.Panel();
            this.panelUserLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.devicesDataGridView)).BeginInit();
            this.panelDevices.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDeleteKey
            // 
            this.btnDeleteKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteKey.Location = new System.Drawing.Point(536, 67);
            this.btnDeleteKey.Name = "btnDeleteKey";
            this.btnDeleteKey.Size = new System.Drawing.Size(26, 23);
            this.btnDeleteKey.TabIndex = 46;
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
            this.panelUserLicense.Size = new System.Drawing.Size(396, 30);
            this.panelUserLicense.TabIndex = 44;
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
            this.btnGetUserLicense.Location = new System.Drawing.Point(281, 0);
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
            "2",
            "5"});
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
            this.btnLicenseKey.TabIndex = 43;
            this.btnLicenseKey.Text = "Lizenz beziehen";
            this.btnLicenseKey.UseVisualStyleBackColor = true;
            this.btnLicenseKey.Click += new System.EventHandler(this.btnLicenseKey_Click);
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLicenseKey.Location = new System.Drawing.Point(140, 44);
            this.txtLicenseKey.Multiline = true;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.ReadOnly = true;
            this.txtLicenseKey.Size = new System.Drawing.Size(395, 47);
            this.txtLicenseKey.TabIndex = 39;
            // 
            // txtLicenseType
            // 
            this.txtLicenseType.Location = new System.Drawing.Point(140, 18);
            this.txtLicenseType.Name = "txtLicenseType";
            this.txtLicenseType.ReadOnly = true;
            this.txtLicenseType.Size = new System.Drawing.Size(160, 20);
            this.txtLicenseType.TabIndex = 35;
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.Location = new System.Drawing.Point(11, 46);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(123, 18);
            this.lblLicenseKey.TabIndex = 38;
            this.lblLicenseKey.Text = "Lizenzkey:";
            this.lblLicenseKey.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnEnterKey
            // 
            this.btnEnterKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEnterKey.Location = new System.Drawing.Point(536, 43);
            this.btnEnterKey.Name = "btnEnterKey";
            this.btnEnterKey.Size = new System.Drawing.Size(26, 23);
            this.btnEnterKey.TabIndex = 40;
            this.btnEnterKey.Text = "...";
            this.btnEnterKey.UseVisualStyleBackColor = true;
            this.btnEnterKey.Click += new System.EventHandler(this.btnEnterKey_Click);
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.Location = new System.Drawing.Point(11, 21);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new System.Drawing.Size(123, 18);
            this.lblLicenseType.TabIndex = 34;
            this.lblLicenseType.Text = "Lizenz Typ:";
            this.lblLicenseType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtValidTo
            // 
            this.txtValidTo.Location = new System.Drawing.Point(381, 18);
            this.txtValidTo.Name = "txtValidTo";
            this.txtValidTo.ReadOnly = true;
            this.txtValidTo.Size = new System.Drawing.Size(140, 20);
            this.txtValidTo.TabIndex = 37;
            // 
            // lblValidTo
            // 
            this.lblValidTo.Location = new System.Drawing.Point(306, 21);
            this.lblValidTo.Name = "lblValidTo";
            this.lblValidTo.Size = new System.Drawing.Size(69, 20);
            this.lblValidTo.TabIndex = 36;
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
            this.lblLicenseInfo.TabIndex = 45;
            this.lblLicenseInfo.TabStop = true;
            this.lblLicenseInfo.Text = "Informationen zur Lizenzierung";
            // 
            // devicesDataGridView
            // 
            this.devicesDataGridView.AllowUserToAddRows = false;
            this.devicesDataGridView.AllowUserToDeleteRows = false;
            this.devicesDataGridView.AllowUserToResizeRows = false;
            this.devicesDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.devicesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.devicesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDescription,
            this.colGroup,
            this.colUsername,
            this.colVersion,
            this.colDateCreated,
            this.colDateUpdated,
            this.colLockedOut,
            this.colEdit});
            this.devicesDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.devicesDataGridView.Location = new System.Drawing.Point(3, 36);
            this.devicesDataGridView.Name = "devicesDataGridView";
            this.devicesDataGridView.ReadOnly = true;
            this.devicesDataGridView.RowHeadersVisible = false;
            this.devicesDataGridView.RowHeadersWidth = 20;
            this.devicesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.devicesDataGridView.Size = new System.Drawing.Size(569, 143);
            this.devicesDataGridView.TabIndex = 47;
            this.devicesDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.devicesDataGridView_CellContentClick);
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.DataPropertyName = "Description";
            this.colDescription.HeaderText = "Beschreibung";
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // colGroup
            // 
            this.colGroup.DataPropertyName = "Group";
            this.colGroup.HeaderText = "Gruppe";
            this.colGroup.Name = "colGroup";
            this.colGroup.ReadOnly = true;
            this.colGroup.Width = 80;
            // 
            // colUsername
            // 
            this.colUsername.DataPropertyName = "Username";
            this.colUsername.HeaderText = "Username";
            this.colUsername.Name = "colUsername";
            this.colUsername.ReadOnly = true;
            this.colUsername.Width = 80;
            // 
            // colVersion
            // 
            this.colVersion.DataPropertyName = "Version";
            this.colVersion.HeaderText = "Version";
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            this.colVersion.Width = 80;
            // 
            // colDateCreated
            // 
            this.colDateCreated.DataPropertyName = "DateCreated";
            this.colDateCreated.HeaderText = "Erstellt";
            this.colDateCreated.Name = "colDateCreated";
            this.colDateCreated.ReadOnly = true;
            // 
            // colDateUpdated
            // 
            this.colDateUpdated.DataPropertyName = "DateLastCall";
            this.colDateUpdated.HeaderText = "Letzte Verwendung";
            this.colDateUpdated.Name = "colDateUpdated";
            this.colDateUpdated.ReadOnly = true;
            // 
            // colLockedOut
            // 
            this.colLockedOut.DataPropertyName = "LockedOut";
            this.colLockedOut.FillWeight = 50F;
            this.colLockedOut.HeaderText = "Gesp.";
            this.colLockedOut.Name = "colLockedOut";
            this.colLockedOut.ReadOnly = true;
            this.colLockedOut.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colLockedOut.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colLockedOut.ToolTipText = "Gesperrt";
            this.colLockedOut.Width = 30;
            // 
            // colEdit
            // 
            this.colEdit.HeaderText = "";
            this.colEdit.Name = "colEdit";
            this.colEdit.ReadOnly = true;
            this.colEdit.Text = "...";
            this.colEdit.ToolTipText = "Edit";
            this.colEdit.UseColumnTextForButtonValue = true;
            this.colEdit.Width = 30;
            // 
            // lblDevices
            // 
            this.lblDevices.AutoSize = true;
            this.lblDevices.Location = new System.Drawing.Point(43, 10);
            this.lblDevices.Name = "lblDevices";
            this.lblDevices.Size = new System.Drawing.Size(95, 13);
            this.lblDevices.TabIndex = 48;
            this.lblDevices.Text = "Registrierte Geräte";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = global::WorkflowCommon.Properties.Resources.tbRefresh;
            this.btnRefresh.Location = new System.Drawing.Point(3, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(34, 27);
            this.btnRefresh.TabIndex = 49;
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnLicenseOK
            // 
            this.btnLicenseOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLicenseOK.Image = global::WorkflowCommon.Properties.Resources.tbOk;
            this.btnLicenseOK.Location = new System.Drawing.Point(466, 92);
            this.btnLicenseOK.Name = "btnLicenseOK";
            this.btnLicenseOK.Size = new System.Drawing.Size(34, 27);
            this.btnLicenseOK.TabIndex = 41;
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
            this.btnLicenseCancel.TabIndex = 42;
            this.btnLicenseCancel.UseVisualStyleBackColor = true;
            this.btnLicenseCancel.Visible = false;
            this.btnLicenseCancel.Click += new System.EventHandler(this.btnLicenseCancel_Click);
            // 
            // panelDevices
            // 
            this.panelDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDevices.Controls.Add(this.btnRefresh);
            this.panelDevices.Controls.Add(this.devicesDataGridView);
            this.panelDevices.Controls.Add(this.lblDevices);
            this.panelDevices.Location = new System.Drawing.Point(0, 168);
            this.panelDevices.Name = "panelDevices";
            this.panelDevices.Size = new System.Drawing.Size(575, 182);
            this.panelDevices.TabIndex = 50;
            // 
            // MobileFormsSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDevices);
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
            this.Name = "MobileFormsSettingsPanel";
            this.Size = new System.Drawing.Size(575, 353);
            this.Load += new System.EventHandler(this.MobileFormsSettingsPanel_Load);
            this.panelUserLicense.ResumeLayout(false);
            this.panelUserLicense.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.devicesDataGridView)).EndInit();
            this.panelDevices.ResumeLayout(false);
            this.panelDevices.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnDeleteKey;
        private System.Windows.Forms.Panel panelUserLicense;
        private System.Windows.Forms.Button btnUserLicense;
        private System.Windows.Forms.Button btnGetUserLicense;
        private System.Windows.Forms.ComboBox cmbUserCount;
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
        private System.Windows.Forms.Label lblUserCount;
        private System.Windows.Forms.DataGridView devicesDataGridView;
        private System.Windows.Forms.Label lblDevices;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Panel panelDevices;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUsername;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateCreated;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateUpdated;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colLockedOut;
        private System.Windows.Forms.DataGridViewButtonColumn colEdit;
    }
}
