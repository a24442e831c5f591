namespace WorkflowCommon
{
    partial class frmPlaceholderEdit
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panelField = new System.Windows.Forms.Panel();
            this.lblField = new System.Windows.Forms.Label();
            this.cmbField = new System.Windows.Forms.ComboBox();
            this.lblTable = new System.Windows.Forms.Label();
            this.cmbTable = new System.Windows.Forms.ComboBox();
            this.lblConnection = new System.Windows.Forms.Label();
            this.cmbConnection = new System.Windows.Forms.ComboBox();
            this.panelFixedValue = new System.Windows.Forms.Panel();
            this.dtpValue = new System.Windows.Forms.DateTimePicker();
            this.txtDataType = new System.Windows.Forms.TextBox();
            this.lblDataType = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.dgvSourceInfo = new System.Windows.Forms.DataGridView();
            this.colSourceInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.grpValue = new System.Windows.Forms.GroupBox();
            this.grpSourceInfo = new System.Windows.Forms.GroupBox();
            this.txtPlaceholder = new System.Windows.Forms.TextBox();
            this.lblPlaceholder = new System.Windows.Forms.Label();
            this.panelField.SuspendLayout();
            this.panelFixedValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSourceInfo)).BeginInit();
            this.grpValue.SuspendLayout();
            this.grpSourceInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOK.Location = new System.Drawing.Point(32, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(120, 36);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Location = new System.Drawing.Point(179, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 36);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // panelField
            // 
            this.panelField.Controls.Add(this.lblField);
            this.panelField.Controls.Add(this.cmbField);
            this.panelField.Controls.Add(this.lblTable);
            this.panelField.Controls.Add(this.cmbTable);
            this.panelField.Controls.Add(this.lblConnection);
            this.panelField.Controls.Add(this.cmbConnection);
            this.panelField.Location = new System.Drawing.Point(14, 20);
            this.panelField.Name = "panelField";
            this.panelField.Size = new System.Drawing.Size(280, 90);
            this.panelField.TabIndex = 0;
            // 
            // lblField
            // 
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(8, 64);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(30, 13);
            this.lblField.TabIndex = 5;
            this.lblField.Text = "Feld:";
            // 
            // cmbField
            // 
            this.cmbField.FormattingEnabled = true;
            this.cmbField.Location = new System.Drawing.Point(78, 61);
            this.cmbField.Name = "cmbField";
            this.cmbField.Size = new System.Drawing.Size(196, 21);
            this.cmbField.TabIndex = 4;
            // 
            // lblTable
            // 
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(8, 37);
            this.lblTable.Name = "lblTable";
            this.lblTable.Size = new System.Drawing.Size(45, 13);
            this.lblTable.TabIndex = 3;
            this.lblTable.Text = "Tabelle:";
            // 
            // cmbTable
            // 
            this.cmbTable.FormattingEnabled = true;
            this.cmbTable.Location = new System.Drawing.Point(78, 34);
            this.cmbTable.Name = "cmbTable";
            this.cmbTable.Size = new System.Drawing.Size(196, 21);
            this.cmbTable.TabIndex = 2;
            this.cmbTable.SelectionChangeCommitted += new System.EventHandler(this.cmbTable_SelectionChangeCommitted);
            // 
            // lblConnection
            // 
            this.lblConnection.AutoSize = true;
            this.lblConnection.Location = new System.Drawing.Point(8, 10);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new System.Drawing.Size(64, 13);
            this.lblConnection.TabIndex = 1;
            this.lblConnection.Text = "Verbindung:";
            // 
            // cmbConnection
            // 
            this.cmbConnection.FormattingEnabled = true;
            this.cmbConnection.Location = new System.Drawing.Point(78, 7);
            this.cmbConnection.Name = "cmbConnection";
            this.cmbConnection.Size = new System.Drawing.Size(196, 21);
            this.cmbConnection.TabIndex = 0;
            this.cmbConnection.SelectionChangeCommitted += new System.EventHandler(this.cmbConnection_SelectionChangeCommitted);
            // 
            // panelFixedValue
            // 
            this.panelFixedValue.Controls.Add(this.txtPlaceholder);
            this.panelFixedValue.Controls.Add(this.lblPlaceholder);
            this.panelFixedValue.Controls.Add(this.dtpValue);
            this.panelFixedValue.Controls.Add(this.txtDataType);
            this.panelFixedValue.Controls.Add(this.lblDataType);
            this.panelFixedValue.Controls.Add(this.txtValue);
            this.panelFixedValue.Controls.Add(this.lblValue);
            this.panelFixedValue.Location = new System.Drawing.Point(14, 20);
            this.panelFixedValue.Name = "panelFixedValue";
            this.panelFixedValue.Size = new System.Drawing.Size(280, 111);
            this.panelFixedValue.TabIndex = 2;
            // 
            // dtpValue
            // 
            this.dtpValue.CustomFormat = "dd.MM.yyyy HH:mm:ss";
            this.dtpValue.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpValue.Location = new System.Drawing.Point(67, 81);
            this.dtpValue.Name = "dtpValue";
            this.dtpValue.Size = new System.Drawing.Size(207, 20);
            this.dtpValue.TabIndex = 7;
            // 
            // txtDataType
            // 
            this.txtDataType.Location = new System.Drawing.Point(67, 33);
            this.txtDataType.Name = "txtDataType";
            this.txtDataType.ReadOnly = true;
            this.txtDataType.Size = new System.Drawing.Size(207, 20);
            this.txtDataType.TabIndex = 6;
            // 
            // lblDataType
            // 
            this.lblDataType.AutoSize = true;
            this.lblDataType.Location = new System.Drawing.Point(8, 36);
            this.lblDataType.Name = "lblDataType";
            this.lblDataType.Size = new System.Drawing.Size(53, 13);
            this.lblDataType.TabIndex = 5;
            this.lblDataType.Text = "Datentyp:";
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(67, 59);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(207, 20);
            this.txtValue.TabIndex = 3;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(8, 62);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(33, 13);
            this.lblValue.TabIndex = 2;
            this.lblValue.Text = "Wert:";
            // 
            // dgvSourceInfo
            // 
            this.dgvSourceInfo.AllowUserToAddRows = false;
            this.dgvSourceInfo.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.dgvSourceInfo.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSourceInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSourceInfo.ColumnHeadersVisible = false;
            this.dgvSourceInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSourceInfo});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSourceInfo.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSourceInfo.Location = new System.Drawing.Point(16, 27);
            this.dgvSourceInfo.Name = "dgvSourceInfo";
            this.dgvSourceInfo.ReadOnly = true;
            this.dgvSourceInfo.RowHeadersVisible = false;
            this.dgvSourceInfo.Size = new System.Drawing.Size(335, 266);
            this.dgvSourceInfo.TabIndex = 3;
            // 
            // colSourceInfo
            // 
            this.colSourceInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSourceInfo.DataPropertyName = "SourceInfo";
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colSourceInfo.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSourceInfo.HeaderText = "Info";
            this.colSourceInfo.Name = "colSourceInfo";
            this.colSourceInfo.ReadOnly = true;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(22, 141);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(64, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Bemerkung:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(21, 157);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(267, 78);
            this.txtDescription.TabIndex = 5;
            // 
            // grpValue
            // 
            this.grpValue.Controls.Add(this.panelFixedValue);
            this.grpValue.Controls.Add(this.txtDescription);
            this.grpValue.Controls.Add(this.lblDescription);
            this.grpValue.Controls.Add(this.panelField);
            this.grpValue.Location = new System.Drawing.Point(11, 10);
            this.grpValue.Name = "grpValue";
            this.grpValue.Size = new System.Drawing.Size(298, 241);
            this.grpValue.TabIndex = 6;
            this.grpValue.TabStop = false;
            this.grpValue.Text = "Wert";
            // 
            // grpSourceInfo
            // 
            this.grpSourceInfo.Controls.Add(this.dgvSourceInfo);
            this.grpSourceInfo.Location = new System.Drawing.Point(315, 10);
            this.grpSourceInfo.Name = "grpSourceInfo";
            this.grpSourceInfo.Size = new System.Drawing.Size(361, 306);
            this.grpSourceInfo.TabIndex = 7;
            this.grpSourceInfo.TabStop = false;
            this.grpSourceInfo.Text = "Quellen Info";
            // 
            // txtPlaceholder
            // 
            this.txtPlaceholder.Location = new System.Drawing.Point(67, 7);
            this.txtPlaceholder.Name = "txtPlaceholder";
            this.txtPlaceholder.ReadOnly = true;
            this.txtPlaceholder.Size = new System.Drawing.Size(207, 20);
            this.txtPlaceholder.TabIndex = 9;
            // 
            // lblPlaceholder
            // 
            this.lblPlaceholder.AutoSize = true;
            this.lblPlaceholder.Location = new System.Drawing.Point(8, 10);
            this.lblPlaceholder.Name = "lblPlaceholder";
            this.lblPlaceholder.Size = new System.Drawing.Size(59, 13);
            this.lblPlaceholder.TabIndex = 8;
            this.lblPlaceholder.Text = "Platzhalter:";
            // 
            // frmPlaceholderEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 314);
            this.ControlBox = false;
            this.Controls.Add(this.grpSourceInfo);
            this.Controls.Add(this.grpValue);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmPlaceholderEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Platzhalter bearbeiten";
            this.panelField.ResumeLayout(false);
            this.panelField.PerformLayout();
            this.panelFixedValue.ResumeLayout(false);
            this.panelFixedValue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSourceInfo)).EndInit();
            this.grpValue.ResumeLayout(false);
            this.grpValue.PerformLayout();
            this.grpSourceInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.Panel panelField;
        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.ComboBox cmbField;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.ComboBox cmbTable;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.ComboBox cmbConnection;
        private System.Windows.Forms.Panel panelFixedValue;
        private System.Windows.Forms.TextBox txtDataType;
        private System.Windows.Forms.Label lblDataType;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.DataGridView dgvSourceInfo;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.GroupBox grpValue;
        private System.Windows.Forms.GroupBox grpSourceInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSourceInfo;
        private System.Windows.Forms.DateTimePicker dtpValue;
        private System.Windows.Forms.TextBox txtPlaceholder;
        private System.Windows.Forms.Label lblPlaceholder;
    }
}
