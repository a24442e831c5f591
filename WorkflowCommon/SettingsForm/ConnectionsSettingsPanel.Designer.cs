namespace WorkflowCommon.SettingsForm
{
	partial class ConnectionsSettingsPanel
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
			this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
			this.connectionSettingBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.dataGridViewConnections = new System.Windows.Forms.DataGridView();
			this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colConnectionType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colConnectionString = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colTableDefInto = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBtnEdit = new System.Windows.Forms.DataGridViewImageColumn();
			this.colDelete = new System.Windows.Forms.DataGridViewImageColumn();
			this.colImportDef = new System.Windows.Forms.DataGridViewImageColumn();
			this.btnAddBpConnection = new System.Windows.Forms.Button();
			this.btnAddConnection = new System.Windows.Forms.Button();
			this.timerEditConnection = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.connectionSettingBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewConnections)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewImageColumn1
			// 
			this.dataGridViewImageColumn1.Description = "Bearbeiten";
			this.dataGridViewImageColumn1.HeaderText = "";
			this.dataGridViewImageColumn1.Image = global::WorkflowCommon.Properties.Resources.tbBearbeiten;
			this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn1.ToolTipText = "Bearbeiten";
			this.dataGridViewImageColumn1.Width = 32;
			// 
			// dataGridViewImageColumn2
			// 
			this.dataGridViewImageColumn2.Description = "Löschen";
			this.dataGridViewImageColumn2.HeaderText = "";
			this.dataGridViewImageColumn2.Image = global::WorkflowCommon.Properties.Resources.tbLoeschen;
			this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
			this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewImageColumn2.ToolTipText = "Löschen";
			this.dataGridViewImageColumn2.Width = 32;
			// 
			// dataGridViewImageColumn3
			// 
			this.dataGridViewImageColumn3.Description = "Tabellenstruktur laden";
			this.dataGridViewImageColumn3.HeaderText = "";
			this.dataGridViewImageColumn3.Image = global::WorkflowCommon.Properties.Resources.tbTabelleLaden;
			this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
			this.dataGridViewImageColumn3.ToolTipText = "Tabellenstruktur laden";
			this.dataGridViewImageColumn3.Width = 32;
			// 
			// connectionSettingBindingSource
			// 
			this.connectionSettingBindingSource.DataSource = typeof(WorkflowData.ConnectionSetting);
			// 
			// dataGridViewConnections
			// 
			this.dataGridViewConnections.AllowUserToAddRows = false;
			this.dataGridViewConnections.AllowUserToDeleteRows = false;
			this.dataGridViewConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridViewConnections.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewConnections.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colName,
			this.colConnectionType,
			this.colConnectionString,
			this.colTableDefInto,
			this.colBtnEdit,
			this.colDelete,
			this.colImportDef});
			this.dataGridViewConnections.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGridViewConnections.Location = new System.Drawing.Point(3, 3);
			this.dataGridViewConnections.MultiSelect = false;
			this.dataGridViewConnections.Name = "dataGridViewConnections";
			this.dataGridViewConnections.ReadOnly = true;
			this.dataGridViewConnections.RowHeadersWidth = 24;
			this.dataGridViewConnections.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewConnections.ShowCellErrors = false;
			this.dataGridViewConnections.ShowRowErrors = false;
			this.dataGridViewConnections.Size = new System.Drawing.Size(631, 253);
			this.dataGridViewConnections.TabIndex = 4;
			this.dataGridViewConnections.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewConnections_CellContentClick);
			this.dataGridViewConnections.DoubleClick += new System.EventHandler(this.dataGridViewConnections_DoubleClick);
			// 
			// colName
			// 
			this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.colName.DataPropertyName = "Name";
			this.colName.HeaderText = "Name";
			this.colName.MinimumWidth = 120;
			this.colName.Name = "colName";
			this.colName.ReadOnly = true;
			this.colName.Width = 120;
			// 
			// colConnectionType
			// 
			this.colConnectionType.DataPropertyName = "ConnectionTypeDisp";
			this.colConnectionType.HeaderText = "Typ";
			this.colConnectionType.Name = "colConnectionType";
			this.colConnectionType.ReadOnly = true;
			this.colConnectionType.Width = 50;
			// 
			// colConnectionString
			// 
			this.colConnectionString.DataPropertyName = "ConnectionStringDisp";
			this.colConnectionString.HeaderText = "Verbindung";
			this.colConnectionString.Name = "colConnectionString";
			this.colConnectionString.ReadOnly = true;
			this.colConnectionString.Visible = false;
			// 
			// colTableDefInto
			// 
			this.colTableDefInto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colTableDefInto.DataPropertyName = "TableDefInfo";
			this.colTableDefInto.HeaderText = "Tabellendefinition";
			this.colTableDefInto.Name = "colTableDefInto";
			this.colTableDefInto.ReadOnly = true;
			// 
			// colBtnEdit
			// 
			this.colBtnEdit.Description = "Bearbeiten";
			this.colBtnEdit.HeaderText = "";
			this.colBtnEdit.Image = global::WorkflowCommon.Properties.Resources.tbBearbeiten;
			this.colBtnEdit.Name = "colBtnEdit";
			this.colBtnEdit.ReadOnly = true;
			this.colBtnEdit.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colBtnEdit.ToolTipText = "Bearbeiten";
			this.colBtnEdit.Width = 32;
			// 
			// colDelete
			// 
			this.colDelete.Description = "Löschen";
			this.colDelete.HeaderText = "";
			this.colDelete.Image = global::WorkflowCommon.Properties.Resources.tbLoeschen;
			this.colDelete.Name = "colDelete";
			this.colDelete.ReadOnly = true;
			this.colDelete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colDelete.ToolTipText = "Löschen";
			this.colDelete.Width = 32;
			// 
			// colImportDef
			// 
			this.colImportDef.Description = "Tabellenstruktur laden";
			this.colImportDef.HeaderText = "";
			this.colImportDef.Image = global::WorkflowCommon.Properties.Resources.tbTabelleLaden;
			this.colImportDef.Name = "colImportDef";
			this.colImportDef.ReadOnly = true;
			this.colImportDef.ToolTipText = "Tabellenstruktur laden";
			this.colImportDef.Width = 32;
			// 
			// btnAddBpConnection
			// 
			this.btnAddBpConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddBpConnection.Location = new System.Drawing.Point(154, 262);
			this.btnAddBpConnection.Name = "btnAddBpConnection";
			this.btnAddBpConnection.Size = new System.Drawing.Size(144, 30);
			this.btnAddBpConnection.TabIndex = 5;
			this.btnAddBpConnection.Text = "Büro+ Mandant hinzufügen";
			this.btnAddBpConnection.UseVisualStyleBackColor = true;
			this.btnAddBpConnection.Click += new System.EventHandler(this.btnAddBpConnection_Click);
			// 
			// btnAddConnection
			// 
			this.btnAddConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddConnection.Location = new System.Drawing.Point(4, 262);
			this.btnAddConnection.Name = "btnAddConnection";
			this.btnAddConnection.Size = new System.Drawing.Size(144, 30);
			this.btnAddConnection.TabIndex = 3;
			this.btnAddConnection.Text = "Datebank hinzufügen";
			this.btnAddConnection.UseVisualStyleBackColor = true;
			this.btnAddConnection.Click += new System.EventHandler(this.btnAddConnection_Click);
			// 
			// timerEditConnection
			// 
			this.timerEditConnection.Tick += new System.EventHandler(this.timerEditConnection_Tick);
			// 
			// ConnectionsSettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridViewConnections);
			this.Controls.Add(this.btnAddBpConnection);
			this.Controls.Add(this.btnAddConnection);
			this.Name = "ConnectionsSettingsPanel";
			this.Size = new System.Drawing.Size(637, 295);
			((System.ComponentModel.ISupportInitialize)(this.connectionSettingBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewConnections)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.DataGridView dataGridViewConnections;
		private System.Windows.Forms.DataGridViewTextBoxColumn colName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colConnectionType;
		private System.Windows.Forms.DataGridViewTextBoxColumn colConnectionString;
		private System.Windows.Forms.DataGridViewTextBoxColumn colTableDefInto;
		private System.Windows.Forms.DataGridViewImageColumn colBtnEdit;
		private System.Windows.Forms.DataGridViewImageColumn colDelete;
		private System.Windows.Forms.DataGridViewImageColumn colImportDef;
		private System.Windows.Forms.Button btnAddBpConnection;
		private System.Windows.Forms.Button btnAddConnection;
		private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
		private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
		private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn3;
		private System.Windows.Forms.BindingSource connectionSettingBindingSource;
		private System.Windows.Forms.Timer timerEditConnection;
	}
}
