namespace WorkflowCommon.Controls
{
    partial class UCWorkflowInfo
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblWorkflowName = new System.Windows.Forms.Label();
            this.lblProgress = new System.Windows.Forms.Label();
            this.dgvTrigger = new System.Windows.Forms.DataGridView();
            this.colTriggerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colNextExecution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastExecution = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastStartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLastRunningInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblPercent = new System.Windows.Forms.Label();
            this.lblTriggerName = new System.Windows.Forms.Label();
            this.picActive = new System.Windows.Forms.PictureBox();
            this.picStatus = new System.Windows.Forms.PictureBox();
            this.btnShowHide = new System.Windows.Forms.Button();
            this.btnWorkflow = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrigger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWorkflowName
            // 
            this.lblWorkflowName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWorkflowName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWorkflowName.Location = new System.Drawing.Point(27, 0);
            this.lblWorkflowName.Name = "lblWorkflowName";
            this.lblWorkflowName.Size = new System.Drawing.Size(210, 42);
            this.lblWorkflowName.TabIndex = 0;
            this.lblWorkflowName.Text = "Workflow Name";
            this.lblWorkflowName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWorkflowName.Click += new System.EventHandler(this.UCWorkflowInfo_Click);
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.Location = new System.Drawing.Point(483, 0);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(94, 42);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.Text = "999999 / 999999\r\n00:00:00";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblProgress.Click += new System.EventHandler(this.UCWorkflowInfo_Click);
            // 
            // dgvTrigger
            // 
            this.dgvTrigger.AllowUserToAddRows = false;
            this.dgvTrigger.AllowUserToDeleteRows = false;
            this.dgvTrigger.AllowUserToResizeRows = false;
            this.dgvTrigger.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTrigger.AutoGenerateColumns = false;
            this.dgvTrigger.BackgroundColor = System.Drawing.SystemColors.ActiveCaption;
            this.dgvTrigger.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTrigger.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTriggerName,
            this.colActive,
            this.colNextExecution,
            this.colLastExecution,
            this.colLastStartTime,
            this.colLastRunningInfo});
            this.dgvTrigger.DataSource = this.bindingSource1;
            this.dgvTrigger.Location = new System.Drawing.Point(3, 45);
            this.dgvTrigger.Name = "dgvTrigger";
            this.dgvTrigger.ReadOnly = true;
            this.dgvTrigger.RowHeadersVisible = false;
            this.dgvTrigger.RowHeadersWidth = 32;
            this.dgvTrigger.Size = new System.Drawing.Size(686, 137);
            this.dgvTrigger.TabIndex = 4;
            // 
            // colTriggerName
            // 
            this.colTriggerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colTriggerName.DataPropertyName = "TriggerName";
            this.colTriggerName.HeaderText = "Trigger";
            this.colTriggerName.MinimumWidth = 100;
            this.colTriggerName.Name = "colTriggerName";
            this.colTriggerName.ReadOnly = true;
            // 
            // colActive
            // 
            this.colActive.DataPropertyName = "Active";
            this.colActive.HeaderText = "Aktiv";
            this.colActive.Name = "colActive";
            this.colActive.ReadOnly = true;
            this.colActive.Width = 50;
            // 
            // colNextExecution
            // 
            this.colNextExecution.DataPropertyName = "NextExecution";
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.colNextExecution.DefaultCellStyle = dataGridViewCellStyle1;
            this.colNextExecution.HeaderText = "Nächste Ausführung";
            this.colNextExecution.Name = "colNextExecution";
            this.colNextExecution.ReadOnly = true;
            this.colNextExecution.Width = 130;
            // 
            // colLastExecution
            // 
            this.colLastExecution.DataPropertyName = "LastExecution";
            dataGridViewCellStyle2.Format = "G";
            dataGridViewCellStyle2.NullValue = null;
            this.colLastExecution.DefaultCellStyle = dataGridViewCellStyle2;
            this.colLastExecution.HeaderText = "Letzte Ausführung";
            this.colLastExecution.Name = "colLastExecution";
            this.colLastExecution.ReadOnly = true;
            this.colLastExecution.Width = 120;
            // 
            // colLastStartTime
            // 
            this.colLastStartTime.DataPropertyName = "LastStartTime";
            dataGridViewCellStyle3.Format = "G";
            dataGridViewCellStyle3.NullValue = null;
            this.colLastStartTime.DefaultCellStyle = dataGridViewCellStyle3;
            this.colLastStartTime.HeaderText = "Letzter Start";
            this.colLastStartTime.Name = "colLastStartTime";
            this.colLastStartTime.ReadOnly = true;
            this.colLastStartTime.Width = 120;
            // 
            // colLastRunningInfo
            // 
            this.colLastRunningInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colLastRunningInfo.DataPropertyName = "LastRunningInfo";
            this.colLastRunningInfo.HeaderText = "Info";
            this.colLastRunningInfo.MinimumWidth = 50;
            this.colLastRunningInfo.Name = "colLastRunningInfo";
            this.colLastRunningInfo.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Controls.Add(this.lblWorkflowName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPercent, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblProgress, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblTriggerName, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.picActive, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.picStatus, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnShowHide, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnWorkflow, 6, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(692, 42);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // lblPercent
            // 
            this.lblPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(583, 0);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(34, 42);
            this.lblPercent.TabIndex = 5;
            this.lblPercent.Text = "100%";
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPercent.Click += new System.EventHandler(this.UCWorkflowInfo_Click);
            // 
            // lblTriggerName
            // 
            this.lblTriggerName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTriggerName.Location = new System.Drawing.Point(267, 0);
            this.lblTriggerName.Name = "lblTriggerName";
            this.lblTriggerName.Size = new System.Drawing.Size(210, 42);
            this.lblTriggerName.TabIndex = 4;
            this.lblTriggerName.Text = "Name Trigger\r\nWorker";
            this.lblTriggerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTriggerName.Click += new System.EventHandler(this.UCWorkflowInfo_Click);
            // 
            // picActive
            // 
            this.picActive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picActive.Location = new System.Drawing.Point(3, 3);
            this.picActive.Name = "picActive";
            this.picActive.Size = new System.Drawing.Size(18, 36);
            this.picActive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picActive.TabIndex = 6;
            this.picActive.TabStop = false;
            this.picActive.Click += new System.EventHandler(this.UCWorkflowInfo_Click);
            // 
            // picStatus
            // 
            this.picStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picStatus.Location = new System.Drawing.Point(243, 3);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(18, 36);
            this.picStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picStatus.TabIndex = 7;
            this.picStatus.TabStop = false;
            this.picStatus.Click += new System.EventHandler(this.picStatus_Click);
            // 
            // btnShowHide
            // 
            this.btnShowHide.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnShowHide.Image = global::WorkflowCommon.Properties.Resources.detail_show;
            this.btnShowHide.Location = new System.Drawing.Point(659, 3);
            this.btnShowHide.Name = "btnShowHide";
            this.btnShowHide.Size = new System.Drawing.Size(30, 36);
            this.btnShowHide.TabIndex = 2;
            this.btnShowHide.UseVisualStyleBackColor = true;
            this.btnShowHide.Click += new System.EventHandler(this.btnShowHide_Click);
            // 
            // btnWorkflow
            // 
            this.btnWorkflow.BackColor = System.Drawing.Color.Transparent;
            this.btnWorkflow.FlatAppearance.BorderSize = 0;
            this.btnWorkflow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWorkflow.Image = global::WorkflowCommon.Properties.Resources.Settings_24;
            this.btnWorkflow.Location = new System.Drawing.Point(623, 3);
            this.btnWorkflow.Name = "btnWorkflow";
            this.btnWorkflow.Size = new System.Drawing.Size(30, 36);
            this.btnWorkflow.TabIndex = 8;
            this.btnWorkflow.UseVisualStyleBackColor = false;
            this.btnWorkflow.Click += new System.EventHandler(this.btnWorkflow_Click);
            // 
            // UCWorkflowInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.dgvTrigger);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.Name = "UCWorkflowInfo";
            this.Size = new System.Drawing.Size(692, 187);
            this.Load += new System.EventHandler(this.UCWorkflowInfo_Load);
            this.Click += new System.EventHandler(this.UCWorkflowInfo_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UCWorkflowInfo_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTrigger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblWorkflowName;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.DataGridView dgvTrigger;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnShowHide;
        private System.Windows.Forms.Label lblTriggerName;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.PictureBox picActive;
        private System.Windows.Forms.PictureBox picStatus;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTriggerName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colActive;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNextExecution;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLastExecution;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLastStartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLastRunningInfo;
        private System.Windows.Forms.Button btnWorkflow;
    }
}
