/*
 * Shows a Windows service's name and message port, plus extra tuning fields when the panel is
 * built for service configuration, and lets the user start, stop and watch that service on the
 * local machine. LoadSettings copies values from the static Settings class into the controls, and
 * WriteSettings copies them back, so the two must stay in step field by field. A one-second timer
 * polls the service named in the name box and colours the status label; if a poll fails, polling
 * and both service buttons are switched off. The monitor button keeps at most one monitor window
 * open at a time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ServiceProcess;
using System.Windows.Forms;
using BraroTro;
using WorkflowCommon;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowCommon.SettingsForm
{
	public class ServiceSettingsPanel : SettingsPanel, ISettingsPanel
	{
		#region Felder
		/// <summary>
		/// The open monitor window, or null when none is open; the window's FormClosed handler
		/// clears it, so the next click creates a new one.
		/// </summary>
		private frmServiceMonitor _serviceMonitorForm = null;
		#endregion

		#region Eigenschaften
		public bool PerformRestart {get ; set;}
		#endregion

		#region Eventhandler
		public event SaveSettingsHandler SaveAllSettings;
		public event GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
		public event EnableDisableMainButtonsHandler EnableDisableMainButtons;
		public event RestartHandler Restart;
		#endregion

		#region Private Felder
		private System.Windows.Forms.Button btnServiceMonitor;
		private System.Windows.Forms.Button btnServiceStop;
		private System.Windows.Forms.Button btnServiceStart;
		private System.Windows.Forms.Label lblServiceStatus;
		private System.ServiceProcess.ServiceController serviceController1;
		private System.Windows.Forms.Timer timerServiceStatus;
		private System.Windows.Forms.TextBox txtHardErrorDelay;
		private System.Windows.Forms.Label lblHardErrorDelay;
		private System.Windows.Forms.TextBox txtSoftErrorDelay;
		private System.Windows.Forms.Label lblSoftErrorDelay;
		private System.Windows.Forms.Label lblErrorHandling;
		private System.Windows.Forms.Label lblServerPort;
		private System.Windows.Forms.TextBox txtServerPort;
		private System.Windows.Forms.Label lblServiceName;
		private System.Windows.Forms.TextBox txtServiceName;
		private System.Windows.Forms.Label lblServiceInfo;
		private System.Windows.Forms.Label lblService;
		private System.Windows.Forms.CheckBox chkLogAllMessages;
		private System.Windows.Forms.Label lblResetComInfoMax;
		private System.Windows.Forms.Label lblResetComMax;
		private System.Windows.Forms.Label lblResetComInfoMin;
		private System.Windows.Forms.TextBox txtResetComMax;
		private System.Windows.Forms.TextBox txtResetComMin;
		private System.Windows.Forms.Label lblResetComMin;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox txtPrintQueueTimeout;
		private System.Windows.Forms.Label lblPrintQueueTimeout;
		private System.Windows.Forms.Label lblPrintQueueTimeoutInfo;
		private System.Windows.Forms.Label lblLifeSignInfo;
		private System.Windows.Forms.Label lblLifeSign;
		private System.Windows.Forms.TextBox txtLifeSignInterval;
		private Label lblMaxPrintComObjects;
		private TextBox txtMaxPrintComObjects;
		private Label lblMaxPrintComObjectsInfo;
		/// <summary>
		/// True only when the bool constructor was called with true; it decides whether panel1 is
		/// shown.
		/// </summary>
		private bool _isServiceConfig;

		private System.ComponentModel.IContainer components;
		#endregion

		#region Konstruktor
		public ServiceSettingsPanel()
		{
			// The controls must exist before LoadSettings writes into them, so InitializeComponent
			// runs first.
			InitializeComponent();
			_isServiceConfig = false;
			LoadSettings();
			this.lblServiceStatus.Text = String.Empty;
			// The status is polled every 1000 ms, and the first tick replaces the emptied label
			// text.
			this.timerServiceStatus.Interval = 1000;
			this.timerServiceStatus.Enabled = true;
		}

        /// <summary>
        /// Runs the parameterless constructor first, so settings are already loaded and the timer
        /// is running before panel1 is shown or hidden. With false, the error delays, logging, COM
        /// reset, print queue, life-sign and print object fields are hidden, but WriteSettings
        /// still writes back whatever they hold.
        /// </summary>
        public ServiceSettingsPanel(bool IsServiceConfig): this()
        {
			_isServiceConfig = IsServiceConfig;
			panel1.Visible = _isServiceConfig;
		}
		#endregion


		#region Öffentliche Methoden
		/// <summary>
		/// Resets PerformRestart and copies each value from Settings into its control, with numbers
		/// as their ToString text.
		/// </summary>
		public void LoadSettings()
		{
			this.PerformRestart = false;
			this.txtServiceName.Text = Settings.ServiceName;
			this.txtServerPort.Text = Settings.MessageServerPort.ToString();
			this.txtSoftErrorDelay.Text = Settings.SoftErrorDelay.ToString();
			this.txtHardErrorDelay.Text = Settings.HardErrorDelay.ToString();
			this.chkLogAllMessages.Checked = Settings.LogAllMessages;
			this.txtResetComMin.Text = Settings.ResetComMin.ToString();
			this.txtResetComMax.Text = Settings.ResetComMax.ToString();
			this.txtLifeSignInterval.Text = Settings.ServiceLifeSignIntervalSec.ToString();
			this.txtPrintQueueTimeout.Text = Settings.PrintQueueTimeoutSec.ToString();
			this.txtMaxPrintComObjects.Text = Settings.MaxPrintComObjects.ToString();
		}

		/// <summary>
		/// Copies the controls back into Settings in the same order as LoadSettings. Numeric text
		/// goes through GetInteger with a second argument set per field, for example 7250 for the
		/// port and 1 for the print object count.
		/// </summary>
		public void WriteSettings()
		{
			Settings.ServiceName = this.txtServiceName.Text;
			Settings.MessageServerPort = this.txtServerPort.Text.GetInteger(7250);
			Settings.SoftErrorDelay = this.txtSoftErrorDelay.Text.GetInteger(10);
			Settings.HardErrorDelay = this.txtHardErrorDelay.Text.GetInteger(30);
			Settings.LogAllMessages = this.chkLogAllMessages.Checked;
			Settings.ResetComMin = this.txtResetComMin.Text.GetInteger(0);
			Settings.ResetComMax = this.txtResetComMax.Text.GetInteger(0);
			Settings.ServiceLifeSignIntervalSec = this.txtLifeSignInterval.Text.GetInteger(300);
			Settings.PrintQueueTimeoutSec = this.txtPrintQueueTimeout.Text.GetInteger(60);
			Settings.MaxPrintComObjects = this.txtMaxPrintComObjects.Text.GetInteger(1);
		}
		#endregion

		#region Private Methoden
		private void btnServiceStart_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Settings are written before the service is started, so the service starts with what
			// the panel shows.
			this.WriteSettings();
			try
			{
				// Only Stopped leads to Start and only Paused to Continue; Running or a pending
				// state does nothing, and the label catches up on the next tick.
				if (serviceController1.Status == ServiceControllerStatus.Stopped)
				{
					serviceController1.Start();
				}
				else if (serviceController1.Status == ServiceControllerStatus.Paused)
				{
					serviceController1.Continue();
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Starten des Service");
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

		}

		private void btnServiceStop_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Stop is sent only from Running or Paused; Stopped and pending states are left
				// alone.
				if ((serviceController1.Status == ServiceControllerStatus.Running) || (serviceController1.Status == ServiceControllerStatus.Paused))
				{
					serviceController1.Stop();
				}
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Stoppen des Service");
			}
		}

		private void btnServiceMonitor_Click(object sender, System.EventArgs e)
		{
			if (this._serviceMonitorForm != null)
			{
				this._serviceMonitorForm.BringToFront();
			}
			else
			{
				this._serviceMonitorForm = new frmServiceMonitor();
				this._serviceMonitorForm.FormClosed += new FormClosedEventHandler(this.serviceMonitorForm_FormClosed);
				this._serviceMonitorForm.Show();
			}
		}

		private void serviceMonitorForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			this._serviceMonitorForm = null;
		}

		private void timerServiceStatus_Tick(Object sender, EventArgs e)
		{
			try
			{
				// The machine and service name are set on every tick, so whatever name is in the
				// box is the service being watched. Refresh is needed because Status otherwise
				// keeps the value from the last read.
				serviceController1.MachineName = ".";
				serviceController1.ServiceName = txtServiceName.Text;
				serviceController1.Refresh();
				switch (serviceController1.Status)
				{
					case ServiceControllerStatus.Stopped:
						lblServiceStatus.Text = "Beendet"; break;
					case ServiceControllerStatus.Running:
						lblServiceStatus.Text = "Gestartet"; break;
					case ServiceControllerStatus.Paused:
						lblServiceStatus.Text = "Pause"; break;
					// Start-pending and stop-pending states land here and show dots.
					default:
						lblServiceStatus.Text = "....."; break;
				}
				// Only Running is shown in green; Stopped, Paused and pending states are red.
				if (serviceController1.Status == ServiceControllerStatus.Running)
				{
					lblServiceStatus.ForeColor = Color.DarkGreen;
				}
				else
				{
					lblServiceStatus.ForeColor = Color.Red;
				}
			}
			catch
			{
				// Any failure, such as a service name that is not installed, stops the timer and
				// disables Start and Stop; nothing in this class turns them back on.
				SetServiceController(false);
				lblServiceStatus.Text = "nicht verfügbar";
				lblServiceStatus.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Switches polling and both service buttons together; the monitor button stays enabled.
		/// </summary>
		private void SetServiceController(bool Aktiv)
		{
			timerServiceStatus.Enabled = Aktiv;
			btnServiceStart.Enabled = Aktiv;
			btnServiceStop.Enabled = Aktiv;
		}
		#endregion

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The status timer was created with this container, so disposing the container also
			// releases the timer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnServiceMonitor = new System.Windows.Forms.Button();
			this.btnServiceStop = new System.Windows.Forms.Button();
			this.btnServiceStart = new System.Windows.Forms.Button();
			this.lblServiceStatus = new System.Windows.Forms.Label();
			this.serviceController1 = new System.ServiceProcess.ServiceController();
			this.timerServiceStatus = new System.Windows.Forms.Timer(this.components);
			this.txtHardErrorDelay = new System.Windows.Forms.TextBox();
			this.lblHardErrorDelay = new System.Windows.Forms.Label();
			this.txtSoftErrorDelay = new System.Windows.Forms.TextBox();
			this.lblSoftErrorDelay = new System.Windows.Forms.Label();
			this.lblErrorHandling = new System.Windows.Forms.Label();
			this.lblServerPort = new System.Windows.Forms.Label();
			this.txtServerPort = new System.Windows.Forms.TextBox();
			this.lblServiceName = new System.Windows.Forms.Label();
			this.txtServiceName = new System.Windows.Forms.TextBox();
			this.lblServiceInfo = new System.Windows.Forms.Label();
			this.lblService = new System.Windows.Forms.Label();
			this.chkLogAllMessages = new System.Windows.Forms.CheckBox();
			this.lblResetComInfoMax = new System.Windows.Forms.Label();
			this.lblResetComMax = new System.Windows.Forms.Label();
			this.lblResetComInfoMin = new System.Windows.Forms.Label();
			this.txtResetComMax = new System.Windows.Forms.TextBox();
			this.txtResetComMin = new System.Windows.Forms.TextBox();
			this.lblResetComMin = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblMaxPrintComObjectsInfo = new System.Windows.Forms.Label();
			this.lblMaxPrintComObjects = new System.Windows.Forms.Label();
			this.txtMaxPrintComObjects = new System.Windows.Forms.TextBox();
			this.lblLifeSignInfo = new System.Windows.Forms.Label();
			this.lblLifeSign = new System.Windows.Forms.Label();
			this.txtLifeSignInterval = new System.Windows.Forms.TextBox();
			this.lblPrintQueueTimeoutInfo = new System.Windows.Forms.Label();
			this.txtPrintQueueTimeout = new System.Windows.Forms.TextBox();
			this.lblPrintQueueTimeout = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnServiceMonitor
			// 
			this.btnServiceMonitor.Location = new System.Drawing.Point(158, 93);
			this.btnServiceMonitor.Name = "btnServiceMonitor";
			this.btnServiceMonitor.Size = new System.Drawing.Size(160, 30);
			this.btnServiceMonitor.TabIndex = 9;
			this.btnServiceMonitor.Text = "Dienst Monitor";
			this.btnServiceMonitor.UseVisualStyleBackColor = true;
			this.btnServiceMonitor.Click += new System.EventHandler(this.btnServiceMonitor_Click);
			// 
			// btnServiceStop
			// 
			this.btnServiceStop.Location = new System.Drawing.Point(240, 57);
			this.btnServiceStop.Name = "btnServiceStop";
			this.btnServiceStop.Size = new System.Drawing.Size(78, 30);
			this.btnServiceStop.TabIndex = 6;
			this.btnServiceStop.Text = "Stopp";
			this.btnServiceStop.UseVisualStyleBackColor = true;
			this.btnServiceStop.Click += new System.EventHandler(this.btnServiceStop_Click);
			// 
			// btnServiceStart
			// 
			this.btnServiceStart.Location = new System.Drawing.Point(158, 57);
			this.btnServiceStart.Name = "btnServiceStart";
			this.btnServiceStart.Size = new System.Drawing.Size(78, 30);
			this.btnServiceStart.TabIndex = 5;
			this.btnServiceStart.Text = "Start";
			this.btnServiceStart.UseVisualStyleBackColor = true;
			this.btnServiceStart.Click += new System.EventHandler(this.btnServiceStart_Click);
			// 
			// lblServiceStatus
			// 
			this.lblServiceStatus.ForeColor = System.Drawing.Color.Red;
			this.lblServiceStatus.Location = new System.Drawing.Point(381, 57);
			this.lblServiceStatus.Name = "lblServiceStatus";
			this.lblServiceStatus.Size = new System.Drawing.Size(156, 30);
			this.lblServiceStatus.TabIndex = 8;
			this.lblServiceStatus.Text = "Status";
			this.lblServiceStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timerServiceStatus
			// 
			this.timerServiceStatus.Tick += new System.EventHandler(this.timerServiceStatus_Tick);
			// 
			// txtHardErrorDelay
			// 
			this.txtHardErrorDelay.Location = new System.Drawing.Point(384, 57);
			this.txtHardErrorDelay.Name = "txtHardErrorDelay";
			this.txtHardErrorDelay.Size = new System.Drawing.Size(40, 20);
			this.txtHardErrorDelay.TabIndex = 5;
			// 
			// lblHardErrorDelay
			// 
			this.lblHardErrorDelay.Location = new System.Drawing.Point(247, 60);
			this.lblHardErrorDelay.Name = "lblHardErrorDelay";
			this.lblHardErrorDelay.Size = new System.Drawing.Size(131, 18);
			this.lblHardErrorDelay.TabIndex = 4;
			this.lblHardErrorDelay.Text = "Schwerwiegender Fehler:";
			this.lblHardErrorDelay.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtSoftErrorDelay
			// 
			this.txtSoftErrorDelay.Location = new System.Drawing.Point(158, 57);
			this.txtSoftErrorDelay.Name = "txtSoftErrorDelay";
			this.txtSoftErrorDelay.Size = new System.Drawing.Size(40, 20);
			this.txtSoftErrorDelay.TabIndex = 3;
			// 
			// lblSoftErrorDelay
			// 
			this.lblSoftErrorDelay.Location = new System.Drawing.Point(104, 60);
			this.lblSoftErrorDelay.Name = "lblSoftErrorDelay";
			this.lblSoftErrorDelay.Size = new System.Drawing.Size(52, 18);
			this.lblSoftErrorDelay.TabIndex = 2;
			this.lblSoftErrorDelay.Text = "Normal:";
			this.lblSoftErrorDelay.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblErrorHandling
			// 
			this.lblErrorHandling.Location = new System.Drawing.Point(155, 36);
			this.lblErrorHandling.Name = "lblErrorHandling";
			this.lblErrorHandling.Size = new System.Drawing.Size(274, 18);
			this.lblErrorHandling.TabIndex = 1;
			this.lblErrorHandling.Text = "Wartezeit für Trigger nach Fehler [Min]:";
			// 
			// lblServerPort
			// 
			this.lblServerPort.Location = new System.Drawing.Point(339, 21);
			this.lblServerPort.Name = "lblServerPort";
			this.lblServerPort.Size = new System.Drawing.Size(40, 18);
			this.lblServerPort.TabIndex = 2;
			this.lblServerPort.Text = "Port:";
			this.lblServerPort.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtServerPort
			// 
			this.txtServerPort.Location = new System.Drawing.Point(384, 18);
			this.txtServerPort.Name = "txtServerPort";
			this.txtServerPort.Size = new System.Drawing.Size(40, 20);
			this.txtServerPort.TabIndex = 3;
			// 
			// lblServiceName
			// 
			this.lblServiceName.Location = new System.Drawing.Point(35, 21);
			this.lblServiceName.Name = "lblServiceName";
			this.lblServiceName.Size = new System.Drawing.Size(117, 18);
			this.lblServiceName.TabIndex = 0;
			this.lblServiceName.Text = "Dienst Name:";
			this.lblServiceName.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtServiceName
			// 
			this.txtServiceName.Location = new System.Drawing.Point(158, 18);
			this.txtServiceName.Name = "txtServiceName";
			this.txtServiceName.ReadOnly = true;
			this.txtServiceName.Size = new System.Drawing.Size(160, 20);
			this.txtServiceName.TabIndex = 1;
			this.txtServiceName.Text = "WorkflowPlus Service";
			// 
			// lblServiceInfo
			// 
			this.lblServiceInfo.Location = new System.Drawing.Point(324, 57);
			this.lblServiceInfo.Name = "lblServiceInfo";
			this.lblServiceInfo.Size = new System.Drawing.Size(58, 30);
			this.lblServiceInfo.TabIndex = 7;
			this.lblServiceInfo.Text = "Status:";
			this.lblServiceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblService
			// 
			this.lblService.Location = new System.Drawing.Point(33, 66);
			this.lblService.Name = "lblService";
			this.lblService.Size = new System.Drawing.Size(123, 18);
			this.lblService.TabIndex = 4;
			this.lblService.Text = "Dienst:";
			this.lblService.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// chkLogAllMessages
			// 
			this.chkLogAllMessages.AutoSize = true;
			this.chkLogAllMessages.Location = new System.Drawing.Point(158, 0);
			this.chkLogAllMessages.Name = "chkLogAllMessages";
			this.chkLogAllMessages.Size = new System.Drawing.Size(148, 17);
			this.chkLogAllMessages.TabIndex = 0;
			this.chkLogAllMessages.Text = "Detaillierte Protokollierung";
			this.chkLogAllMessages.UseVisualStyleBackColor = true;
			// 
			// lblResetComInfoMax
			// 
			this.lblResetComInfoMax.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblResetComInfoMax.Location = new System.Drawing.Point(204, 144);
			this.lblResetComInfoMax.Name = "lblResetComInfoMax";
			this.lblResetComInfoMax.Size = new System.Drawing.Size(375, 28);
			this.lblResetComInfoMax.TabIndex = 14;
			this.lblResetComInfoMax.Text = "h. Es werden keine Workflows mehr gestartet bis Neustart durchgeführt werden kann. 0 = deaktiviert.";
			this.lblResetComInfoMax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblResetComMax
			// 
			this.lblResetComMax.Location = new System.Drawing.Point(23, 152);
			this.lblResetComMax.Name = "lblResetComMax";
			this.lblResetComMax.Size = new System.Drawing.Size(132, 18);
			this.lblResetComMax.TabIndex = 12;
			this.lblResetComMax.Text = "Neustart COM Aktiv Max:";
			this.lblResetComMax.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblResetComInfoMin
			// 
			this.lblResetComInfoMin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblResetComInfoMin.Location = new System.Drawing.Point(204, 116);
			this.lblResetComInfoMin.Name = "lblResetComInfoMin";
			this.lblResetComInfoMin.Size = new System.Drawing.Size(375, 28);
			this.lblResetComInfoMin.TabIndex = 11;
			this.lblResetComInfoMin.Text = "h. Neustart erfolgt sobald kein Workflow mehr ausgeführt wird. 0 = deaktiviert";
			this.lblResetComInfoMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtResetComMax
			// 
			this.txtResetComMax.AccessibleName = "txtResetComMin";
			this.txtResetComMax.Location = new System.Drawing.Point(158, 149);
			this.txtResetComMax.Name = "txtResetComMax";
			this.txtResetComMax.Size = new System.Drawing.Size(40, 20);
			this.txtResetComMax.TabIndex = 13;
			// 
			// txtResetComMin
			// 
			this.txtResetComMin.AccessibleName = "txtResetComMin";
			this.txtResetComMin.Location = new System.Drawing.Point(158, 121);
			this.txtResetComMin.Name = "txtResetComMin";
			this.txtResetComMin.Size = new System.Drawing.Size(40, 20);
			this.txtResetComMin.TabIndex = 10;
			// 
			// lblResetComMin
			// 
			this.lblResetComMin.Location = new System.Drawing.Point(24, 124);
			this.lblResetComMin.Name = "lblResetComMin";
			this.lblResetComMin.Size = new System.Drawing.Size(132, 18);
			this.lblResetComMin.TabIndex = 9;
			this.lblResetComMin.Text = "Neustart COM Aktiv Min:";
			this.lblResetComMin.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.lblMaxPrintComObjectsInfo);
			this.panel1.Controls.Add(this.lblMaxPrintComObjects);
			this.panel1.Controls.Add(this.txtMaxPrintComObjects);
			this.panel1.Controls.Add(this.lblLifeSignInfo);
			this.panel1.Controls.Add(this.lblLifeSign);
			this.panel1.Controls.Add(this.txtLifeSignInterval);
			this.panel1.Controls.Add(this.lblPrintQueueTimeoutInfo);
			this.panel1.Controls.Add(this.txtPrintQueueTimeout);
			this.panel1.Controls.Add(this.lblPrintQueueTimeout);
			this.panel1.Controls.Add(this.chkLogAllMessages);
			this.panel1.Controls.Add(this.lblResetComInfoMax);
			this.panel1.Controls.Add(this.txtSoftErrorDelay);
			this.panel1.Controls.Add(this.lblResetComMax);
			this.panel1.Controls.Add(this.lblErrorHandling);
			this.panel1.Controls.Add(this.lblResetComInfoMin);
			this.panel1.Controls.Add(this.lblSoftErrorDelay);
			this.panel1.Controls.Add(this.txtResetComMax);
			this.panel1.Controls.Add(this.lblHardErrorDelay);
			this.panel1.Controls.Add(this.txtResetComMin);
			this.panel1.Controls.Add(this.txtHardErrorDelay);
			this.panel1.Controls.Add(this.lblResetComMin);
			this.panel1.Location = new System.Drawing.Point(0, 150);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(582, 224);
			this.panel1.TabIndex = 10;
			// 
			// lblMaxPrintComObjects
			// 
			this.lblMaxPrintComObjects.Location = new System.Drawing.Point(247, 90);
			this.lblMaxPrintComObjects.Name = "lblMaxPrintComObjects";
			this.lblMaxPrintComObjects.Size = new System.Drawing.Size(131, 18);
			this.lblMaxPrintComObjects.TabIndex = 18;
			this.lblMaxPrintComObjects.Text = "Max. Anz. Druckprozesse:";
			this.lblMaxPrintComObjects.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtMaxPrintComObjects
			// 
			this.txtMaxPrintComObjects.Location = new System.Drawing.Point(384, 88);
			this.txtMaxPrintComObjects.Name = "txtMaxPrintComObjects";
			this.txtMaxPrintComObjects.Size = new System.Drawing.Size(40, 20);
			this.txtMaxPrintComObjects.TabIndex = 19;
			// 
			// lblLifeSignInfo
			// 
			this.lblLifeSignInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblLifeSignInfo.Location = new System.Drawing.Point(204, 181);
			this.lblLifeSignInfo.Name = "lblLifeSignInfo";
			this.lblLifeSignInfo.Size = new System.Drawing.Size(375, 28);
			this.lblLifeSignInfo.TabIndex = 17;
			this.lblLifeSignInfo.Text = "Sek. In diesem Interval wird im EventLog ein Eintrag mit der EventId 10030 erstellt (0 = deaktiviert).";
			this.lblLifeSignInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLifeSign
			// 
			this.lblLifeSign.Location = new System.Drawing.Point(23, 189);
			this.lblLifeSign.Name = "lblLifeSign";
			this.lblLifeSign.Size = new System.Drawing.Size(132, 18);
			this.lblLifeSign.TabIndex = 15;
			this.lblLifeSign.Text = "LifeSign Interval:";
			this.lblLifeSign.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtLifeSignInterval
			// 
			this.txtLifeSignInterval.AccessibleName = "txtResetComMin";
			this.txtLifeSignInterval.Location = new System.Drawing.Point(158, 186);
			this.txtLifeSignInterval.Name = "txtLifeSignInterval";
			this.txtLifeSignInterval.Size = new System.Drawing.Size(40, 20);
			this.txtLifeSignInterval.TabIndex = 16;
			// 
			// lblPrintQueueTimeoutInfo
			// 
			this.lblPrintQueueTimeoutInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblPrintQueueTimeoutInfo.Location = new System.Drawing.Point(204, 91);
			this.lblPrintQueueTimeoutInfo.Name = "lblPrintQueueTimeoutInfo";
			this.lblPrintQueueTimeoutInfo.Size = new System.Drawing.Size(32, 18);
			this.lblPrintQueueTimeoutInfo.TabIndex = 8;
			this.lblPrintQueueTimeoutInfo.Text = "Sek.";
			// 
			// txtPrintQueueTimeout
			// 
			this.txtPrintQueueTimeout.Location = new System.Drawing.Point(158, 88);
			this.txtPrintQueueTimeout.Name = "txtPrintQueueTimeout";
			this.txtPrintQueueTimeout.Size = new System.Drawing.Size(40, 20);
			this.txtPrintQueueTimeout.TabIndex = 7;
			// 
			// lblPrintQueueTimeout
			// 
			this.lblPrintQueueTimeout.Location = new System.Drawing.Point(0, 90);
			this.lblPrintQueueTimeout.Name = "lblPrintQueueTimeout";
			this.lblPrintQueueTimeout.Size = new System.Drawing.Size(156, 18);
			this.lblPrintQueueTimeout.TabIndex = 6;
			this.lblPrintQueueTimeout.Text = "Timeout Druckwarteschlange:";
			this.lblPrintQueueTimeout.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblMaxPrintComObjectsInfo
			// 
			this.lblMaxPrintComObjectsInfo.Location = new System.Drawing.Point(430, 80);
			this.lblMaxPrintComObjectsInfo.Name = "lblMaxPrintComObjectsInfo";
			this.lblMaxPrintComObjectsInfo.Size = new System.Drawing.Size(149, 36);
			this.lblMaxPrintComObjectsInfo.TabIndex = 20;
			this.lblMaxPrintComObjectsInfo.Text = "Wird auch für Import/Export und Buchen verwendet";
			this.lblMaxPrintComObjectsInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ServiceSettingsPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblServerPort);
			this.Controls.Add(this.txtServerPort);
			this.Controls.Add(this.lblServiceName);
			this.Controls.Add(this.txtServiceName);
			this.Controls.Add(this.btnServiceMonitor);
			this.Controls.Add(this.lblService);
			this.Controls.Add(this.btnServiceStop);
			this.Controls.Add(this.btnServiceStart);
			this.Controls.Add(this.lblServiceStatus);
			this.Controls.Add(this.lblServiceInfo);
			this.Name = "ServiceSettingsPanel";
			this.Size = new System.Drawing.Size(582, 381);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
