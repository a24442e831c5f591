namespace WorkflowCommon.SettingsForm
{
    partial class PluginSettingsPanel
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
            this.btnSelectFolder = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.txtPluginFolder = new System.Windows.Forms.TextBox();
            this.lblPluginFolder = new System.Windows.Forms.Label();
            this.btnPluginUpdate = new System.Windows.Forms.Button();
            this.btnPluginAdd = new System.Windows.Forms.Button();
            this.dataGridViewPlugins = new System.Windows.Forms.DataGridView();
            this.colPluginName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVersion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPluginLicType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPluginValidTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLicenseRequired = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPluginEditLicense = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPluginUpdate = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPluginConfig = new System.Windows.Forms.DataGridViewImageColumn();
            this.colPluginDelete = new System.Windows.Forms.DataGridViewImageColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPlugins)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectFolder.Location = new System.Drawing.Point(578, 2);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(26, 21);
            this.btnSelectFolder.TabIndex = 16;
            this.btnSelectFolder.Text = "...";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(603, 2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(59, 21);
            this.btnRefresh.TabIndex = 15;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // txtPluginFolder
            // 
            this.txtPluginFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPluginFolder.Location = new System.Drawing.Point(108, 3);
            this.txtPluginFolder.Name = "txtPluginFolder";
            this.txtPluginFolder.Size = new System.Drawing.Size(470, 20);
            this.txtPluginFolder.TabIndex = 14;
            // 
            // lblPluginFolder
            // 
            this.lblPluginFolder.AutoSize = true;
            this.lblPluginFolder.Location = new System.Drawing.Point(6, 6);
            this.lblPluginFolder.Name = "lblPluginFolder";
            this.lblPluginFolder.Size = new System.Drawing.Size(96, 13);
            this.lblPluginFolder.TabIndex = 13;
            this.lblPluginFolder.Text = "Plugin Verzeichnis:";
            // 
            // btnPluginUpdate
            // 
            this.btnPluginUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPluginUpdate.Enabled = false;
            this.btnPluginUpdate.Location = new System.Drawing.Point(154, 274);
            this.btnPluginUpdate.Name = "btnPluginUpdate";
            this.btnPluginUpdate.Size = new System.Drawing.Size(144, 30);
            this.btnPluginUpdate.TabIndex = 12;
            this.btnPluginUpdate.Text = "Plugins aktualisieren";
            this.btnPluginUpdate.UseVisualStyleBackColor = true;
            this.btnPluginUpdate.Click += new System.EventHandler(this.btnPluginUpdate_Click);
            // 
            // btnPluginAdd
            // 
            this.btnPluginAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPluginAdd.Location = new System.Drawing.Point(4, 274);
            this.btnPluginAdd.Name = "btnPluginAdd";
            this.btnPluginAdd.Size = new System.Drawing.Size(144, 30);
            this.btnPluginAdd.TabIndex = 11;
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
            this.dataGridViewPlugins.Location = new System.Drawing.Point(1, 26);
            this.dataGridViewPlugins.Name = "dataGridViewPlugins";
            this.dataGridViewPlugins.RowHeadersVisible = false;
            this.dataGridViewPlugins.Size = new System.Drawing.Size(660, 242);
            this.dataGridViewPlugins.TabIndex = 10;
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
            // PluginSettingsPanel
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
            this.Name = "PluginSettingsPanel";
            this.Size = new System.Drawing.Size(661, 307);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPlugins)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.Button btnSelectFolder;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.TextBox txtPluginFolder;
        private System.Windows.Forms.Label lblPluginFolder;
        private System.Windows.Forms.Button btnPluginUpdate;
        private System.Windows.Forms.Button btnPluginAdd;
        private System.Windows.Forms.DataGridView dataGridViewPlugins;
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
