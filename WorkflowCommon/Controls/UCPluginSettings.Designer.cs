namespace WorkflowCommon.Controls
{
    partial class UCPluginSettings
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.colPluginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPluginLicType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colPluginValidTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colLicenseRequired = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.colPluginEditLicense = new System.Windows.Forms.DataGridViewImageColumn();
			this.colPluginUpdate = new System.Windows.Forms.DataGridViewImageColumn();
			this.colPluginConfig = new System.Windows.Forms.DataGridViewImageColumn();
			this.colPluginDelete = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
			this.btnPluginUpdate = new System.Windows.Forms.Button();
			this.btnPluginAdd = new System.Windows.Forms.Button();
			this.dataGridViewPlugins = new System.Windows.Forms.DataGridView();
			this.lblPluginFolder = new System.Windows.Forms.Label();
			this.txtPluginFolder = new System.Windows.Forms.TextBox();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnSelectFolder = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPlugins)).BeginInit();
			this.SuspendLayout();
			// 
			// btnPluginUpdate
			// 
			this.btnPluginUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPluginUpdate.Enabled = false;
			this.btnPluginUpdate.Location = new System.Drawing.Point(150, 194);
			this.btnPluginUpdate.Name = "btnPluginUpdate";
			this.btnPluginUpdate.Size = new System.Drawing.Size(144, 30);
			this.btnPluginUpdate.TabIndex = 5;
			this.btnPluginUpdate.Text = "Plugins aktualisieren";
			this.btnPluginUpdate.UseVisualStyleBackColor = true;
			this.btnPluginUpdate.Click += new System.EventHandler(this.btnPluginUpdate_Click);
			// 
			// btnPluginAdd
			// 
			this.btnPluginAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnPluginAdd.Location = new System.Drawing.Point(0, 194);
			this.btnPluginAdd.Name = "btnPluginAdd";
			this.btnPluginAdd.Size = new System.Drawing.Size(144, 30);
			this.btnPluginAdd.TabIndex = 4;
			this.btnPluginAdd.Text = "Plugin hinzufügen";
			this.btnPluginAdd.UseVisualStyleBackColor = true;
			this.btnPluginAdd.Click += new System.EventHandler(this.btnPluginAdd_Click);
			// 
			// dataGridViewPlugins
			// 
			this.dataGridViewPlugins.AllowUserToAddRows = false;
			this.dataGridViewPlugins.AllowUserToDeleteRows = false;
			this.dataGridViewPlugins.AllowUserToResizeRows = false;
			this.dataGridViewPlugins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewPlugins.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewPlugins.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPluginName,
            this.colVersion,
            this.colPluginLicType,
            this.colPluginValidTo,
            this.colLicenseRequired,
            this.colPluginEditLicense,
            this.colPluginUpdate,
            this.colPluginConfig,
            this.colPluginDelete});
			this.dataGridViewPlugins.Location = new System.Drawing.Point(0, 23);
			this.dataGridViewPlugins.Name = "dataGridViewPlugins";
			this.dataGridViewPlugins.RowHeadersVisible = false;
			this.dataGridViewPlugins.Size = new System.Drawing.Size(606, 162);
			this.dataGridViewPlugins.TabIndex = 3;
			this.dataGridViewPlugins.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPlugins_CellContentClick);
			this.dataGridViewPlugins.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewPlugins_CellFormatting);
			// 
			// colPluginName
			// 
			this.colPluginName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colPluginName.DataPropertyName = "Name";
			this.colPluginName.HeaderText = "Name";
			this.colPluginName.MinimumWidth = 100;
			this.colPluginName.Name = "colPluginName";
			// 
			// colVersion
			// 
			this.colVersion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colVersion.DataPropertyName = "Version";
			this.colVersion.HeaderText = "Version";
			this.colVersion.MinimumWidth = 30;
			this.colVersion.Name = "colVersion";
			this.colVersion.Width = 67;
			// 
			// colPluginLicType
			// 
			this.colPluginLicType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colPluginLicType.DataPropertyName = "LicenseType";
			this.colPluginLicType.HeaderText = "Lizenz";
			this.colPluginLicType.MinimumWidth = 50;
			this.colPluginLicType.Name = "colPluginLicType";
			this.colPluginLicType.Width = 62;
			// 
			// colPluginValidTo
			// 
			this.colPluginValidTo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colPluginValidTo.DataPropertyName = "LicenseValidTo";
			dataGridViewCellStyle1.Format = "d";
			dataGridViewCellStyle1.NullValue = null;
			this.colPluginValidTo.DefaultCellStyle = dataGridViewCellStyle1;
			this.colPluginValidTo.HeaderText = "Gültig bis";
			this.colPluginValidTo.MinimumWidth = 60;
			this.colPluginValidTo.Name = "colPluginValidTo";
			this.colPluginValidTo.Width = 75;
			// 
			// colLicenseRequired
			// 
			this.colLicenseRequired.DataPropertyName = "LicenseOk";
			this.colLicenseRequired.FalseValue = "";
			this.colLicenseRequired.HeaderText = "Lizenz";
			this.colLicenseRequired.Name = "colLicenseRequired";
			this.colLicenseRequired.ToolTipText = "Lizenz gültig oder nicht erforderlich";
			this.colLicenseRequired.TrueValue = "";
			this.colLicenseRequired.Width = 32;
			// 
			// colPluginEditLicense
			// 
			this.colPluginEditLicense.HeaderText = "";
			this.colPluginEditLicense.Image = global::WorkflowCommon.Properties.Resources.tbBearbeiten;
			this.colPluginEditLicense.Name = "colPluginEditLicense";
			this.colPluginEditLicense.ToolTipText = "Lizenzkey eingeben";
			this.colPluginEditLicense.Width = 32;
			// 
			// colPluginUpdate
			// 
			this.colPluginUpdate.Description = "Update Plugin";
			this.colPluginUpdate.HeaderText = "";
			this.colPluginUpdate.Image = global::WorkflowCommon.Properties.Resources.tbTabelleLaden;
			this.colPluginUpdate.Name = "colPluginUpdate";
			this.colPluginUpdate.ToolTipText = "Update Plugin";
			this.colPluginUpdate.Width = 32;
			// 
			// colPluginConfig
			// 
			this.colPluginConfig.Description = "Konfiguration";
			this.colPluginConfig.HeaderText = "";
			this.colPluginConfig.Image = global::WorkflowCommon.Properties.Resources.tbEinstellungen;
			this.colPluginConfig.Name = "colPluginConfig";
			this.colPluginConfig.ToolTipText = "Konfiguration";
			this.colPluginConfig.Width = 32;
			// 
			// colPluginDelete
			// 
			this.colPluginDelete.Description = "Plugin entfernen";
			this.colPluginDelete.HeaderText = "";
			this.colPluginDelete.Image = global::WorkflowCommon.Properties.Resources.tbLoeschen;
			this.colPluginDelete.Name = "colPluginDelete";
			this.colPluginDelete.ToolTipText = "Plugin entfernen";
			this.colPluginDelete.Width = 32;
			// 
			// dataGridViewImageColumn1
			// 
			this.dataGridViewImageColumn1.HeaderText = "";
			this.dataGridViewImageColumn1.Image = global::WorkflowCommon.Properties.Resources.tbBearbeiten;
			this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			this.dataGridViewImageColumn1.ToolTipText = "Lizenzkey eingeben";
			this.dataGridViewImageColumn1.Width = 32;
			// 
			// dataGridViewImageColumn2
			// 
			this.dataGridViewImageColumn2.HeaderText = "";
			this.dataGridViewImageColumn2.Image = global::WorkflowCommon.Properties.Resources.tbTabelleLaden;
			this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
			this.dataGridViewImageColumn2.ToolTipText = "Update Plugin";
			this.dataGridViewImageColumn2.Width = 32;
			// 
			// dataGridViewImageColumn3
			// 
			this.dataGridViewImageColumn3.HeaderText = "";
			this.dataGridViewImageColumn3.Image = global::WorkflowCommon.Properties.Resources.tbLoeschen;
			this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
			this.dataGridViewImageColumn3.ToolTipText = "Löschen";
			this.dataGridViewImageColumn3.Width = 32;
			// 
			// lblPluginFolder
			// 
			this.lblPluginFolder.AutoSize = true;
			this.lblPluginFolder.Location = new System.Drawing.Point(3, 3);
			this.lblPluginFolder.Name = "lblPluginFolder";
			this.lblPluginFolder.Size = new System.Drawing.Size(96, 13);
			this.lblPluginFolder.TabIndex = 6;
			this.lblPluginFolder.Text = "Plugin Verzeichnis:";
			// 
			// txtPluginFolder
			// 
			this.txtPluginFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPluginFolder.Location = new System.Drawing.Point(105, 0);
			this.txtPluginFolder.Name = "txtPluginFolder";
			this.txtPluginFolder.Size = new System.Drawing.Size(417, 20);
			this.txtPluginFolder.TabIndex = 7;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.Location = new System.Drawing.Point(547, -1);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(59, 21);
			this.btnRefresh.TabIndex = 8;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnSelectFolder
			// 
			this.btnSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectFolder.Location = new System.Drawing.Point(522, -1);
			this.btnSelectFolder.Name = "btnSelectFolder";
			this.btnSelectFolder.Size = new System.Drawing.Size(26, 21);
			this.btnSelectFolder.TabIndex = 9;
			this.btnSelectFolder.Text = "...";
			this.btnSelectFolder.UseVisualStyleBackColor = true;
			this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
			// 
			// UCPluginSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnSelectFolder);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.txtPluginFolder);
			this.Controls.Add(this.lblPluginFolder);
			this.Controls.Add(this.btnPluginUpdate);
			this.Controls.Add(this.btnPluginAdd);
			this.Controls.Add(this.dataGridViewPlugins);
			this.Name = "UCPluginSettings";
			this.Size = new System.Drawing.Size(606, 227);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewPlugins)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPluginUpdate;
        private System.Windows.Forms.Button btnPluginAdd;
        private System.Windows.Forms.DataGridView dataGridViewPlugins;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn3;
        private System.Windows.Forms.Label lblPluginFolder;
        private System.Windows.Forms.TextBox txtPluginFolder;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnSelectFolder;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPluginName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colVersion;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPluginLicType;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPluginValidTo;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colLicenseRequired;
		private System.Windows.Forms.DataGridViewImageColumn colPluginEditLicense;
		private System.Windows.Forms.DataGridViewImageColumn colPluginUpdate;
		private System.Windows.Forms.DataGridViewImageColumn colPluginConfig;
		private System.Windows.Forms.DataGridViewImageColumn colPluginDelete;
	}
}
