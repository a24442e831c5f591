/*
 * Connects to a message server through MessageClient, shows workflow, worker and progress state in
 * a list control, and writes text messages into a log box. Client events can arrive off the UI
 * thread, so each handler re-invokes itself on the UI thread, updates the view and stamps
 * _lastMessage. Text messages are appended to a shared StringBuilder and flushed into the log
 * every 200 ms by timerMessage, so the RichTextBox is not redrawn for each message. After
 * connecting, a one-second watchdog disconnects, waits and reconnects once more than 20 seconds
 * pass without any event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using BraroTro;
using WorkflowData;
using WorkflowCommon.SignalRClient;
using WorkflowCommon.Controls;

namespace WorkflowCommon
{
	public class frmServiceMonitor : Form
	{
		/// <summary>
		/// Null while disconnected. StartClient refuses to run while it is set and disconnect
		/// resets it, so the form holds at most one live client.
		/// </summary>
		MessageClient _messageClient = null;

		/// <summary>
		/// Time of the last event of any kind, read by timer1_Tick for the 20-second inactivity
		/// check.
		/// </summary>
		DateTime _lastMessage;
		/// <summary>
		/// Holds formatted log lines between flushes; both the writer and timerMessage_Tick lock on
		/// it.
		/// </summary>
		StringBuilder _messageBuffer = null;

		string _serverName;
		int _serverPort;
		string _actWorkflow;

		/// <summary>
		/// Open settings windows keyed by workflow name, so a repeated "settings" command brings
		/// the existing window forward instead of opening a second one.
		/// </summary>
		Dictionary<string, Form> _settingsForms = null;

		#region UI

		private IContainer components;

		private Label lblServerName;
		private TextBox txtServerName;
		private TextBox txtPort;
		private Label lblPort;
		private System.Diagnostics.EventLog eventLog1;
		private StatusStrip statusStrip1;
		private Button btnDisconnect;
		private Button btnConnect;
		private ToolStripStatusLabel lblInfo;
		private Timer timer1;
		private SplitContainer splitContainer1;
		private Button btnClear;
		private UCWorkflowInfoList ucWorkflowInfoList;
		private Button btnRefresh;
		private RichTextBox txtInfo;
		private Panel panelMobileDebugging;
		private ComboBox cmbMobileFormsDebugging;
		private Label lblMobileDebugging;
		private Label lblDeviceCount;
		private Label lblDeviceCountText;
		private Timer timerMessage;

		#endregion

		public frmServiceMonitor()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			_settingsForms = new Dictionary<string, Form>();

			_messageBuffer = new StringBuilder();

			btnDisconnect.Enabled = false;

			// Falls back to the local machine name when the setting is null or empty.
			if(Settings.ServerName != null && Settings.ServerName != string.Empty)
			{
				_serverName = Settings.ServerName;
			}
			else
			{
				_serverName = Environment.MachineName;
			}
			_actWorkflow = string.Empty;

			txtServerName.Text = _serverName;
			// Only fills the field; _serverPort itself is parsed from this text in
			// btnConnect_Click.
			txtPort.Text = Settings.MessageServerPort.ToString();
			_lastMessage = DateTime.Now;

			lblInfo.Text = Settings.WorkingDirectory;

			LoadWorkforms();

			timerMessage.Interval = 200;
			timerMessage.Start();
		}

		/// <summary>
		/// Fills the filter combo with the *.wfo files of the working directory, with a placeholder
		/// at index 0 meaning no filter; Client_MessageEvent treats any index above 0 as an active
		/// filter.
		/// </summary>
		private void LoadWorkforms()
		{
			List<string> workflows = Utility.LoadFiles(Settings.WorkingDirectory, "*.wfo");

			workflows.Insert(0, "-- aus --");

			cmbMobileFormsDebugging.DataSource = workflows;
			cmbMobileFormsDebugging.SelectedIndex = 0;

			cmbMobileFormsDebugging.Select(0, 0);

			txtInfo.Focus();
		}

		/// <summary>
		/// Returns true only when Start succeeds. On failure or exception _messageClient is set
		/// back to null, so a later connect can retry.
		/// </summary>
		private bool StartClient()
		{
			if(_messageClient != null)
			{
				return false;
			}

			try
			{
				_messageClient = new MessageClient(false);

				if(_messageClient.Start(_serverName, _serverPort))
				{
					btnConnect.Enabled = false;
					btnDisconnect.Enabled = true;
					txtServerName.ReadOnly = true;
					txtPort.ReadOnly = true;

					// Handlers are attached only after Start succeeds, then workflow info and
					// device state are requested so the view fills immediately.
					_messageClient.MessageEvent += new MessageClient.MessageEventHandler(Client_MessageEvent);
					_messageClient.ProgressMessageEvent += new MessageClient.ProgressMessageDataEventHandler(Client_ProgressMessageEvent);
					_messageClient.WorkerDataEvent += new MessageClient.WorkerDataEventHandler(Client_WorkerDataEvent);
					_messageClient.WorkflowInfoEvent += new MessageClient.WorkflowInfoEventHandler(Client_WorkflowInfoEvent);

					_messageClient.GetWorkflowInfo();

					_messageClient.GetMobileDeviceStateInfo();

					return true;
				}
				else
				{
					Utility.ShowMessage("Verbindung konnte nicht hergestellt werden", "Fehler", MessageBoxIcon.Asterisk);
					_messageClient = null;
					return false;
				}
			}
			catch(Exception ex)
			{
				_messageClient = null;

				Utility.ShowError(ex, "Die Verbindung zum Server ist fehlgeschlagen");
				return false;
			}
		}

		private void Client_WorkflowInfoEvent(WorkflowInfoList data)
		{
			try
			{
				// Invoke blocks the calling thread until the handler reruns on the UI thread with
				// the same data, and the return keeps the first call from touching controls. An
				// ObjectDisposedException raised while the form is closing is ignored.
				if(this.InvokeRequired)
				{
					this.Invoke(new MessageClient.WorkflowInfoEventHandler(Client_WorkflowInfoEvent), new object[] { data });
					return;
				}

				ucWorkflowInfoList.SetWorkflowInfo(data);

				_lastMessage = DateTime.Now;
			}
			catch(ObjectDisposedException)
			{ }
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler in Client_WorkflowInfoEvent");
			}
		}

		private void Client_WorkerDataEvent(WorkerMessageData data)
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new MessageClient.WorkerDataEventHandler(Client_WorkerDataEvent), new object[] { data });
					return;
				}

				ucWorkflowInfoList.SetWorkerInfo(data);

				_lastMessage = DateTime.Now;
			}
			catch(ObjectDisposedException)
			{ }
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler in Client_WorkerDataEvent");
			}
		}

		private void Client_ProgressMessageEvent(ProgressMessageData data)
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new MessageClient.ProgressMessageDataEventHandler(Client_ProgressMessageEvent), new object[] { data });
					return;
				}

				ucWorkflowInfoList.SetProgressInfo(data);

				_lastMessage = DateTime.Now;
			}
			catch(ObjectDisposedException)
			{ }
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler in Client_ProgressMessageEvent");
			}
		}

		private void Client_MessageEvent(string message)
		{
			try
			{
				if(this.InvokeRequired)
				{
					this.Invoke(new MessageClient.MessageEventHandler(Client_MessageEvent), new object[] { message });
					return;
				}

				_lastMessage = DateTime.Now;

				// Device state messages only update the counter and never reach the log: the
				// prefix is stripped, the rest split on ';' and the first field shown, so
				// "#MobileDeviceState:3;x" displays 3.
				if(message.StartsWith("#MobileDeviceState:"))
				{
					string[] split = message.Replace("#MobileDeviceState:", string.Empty).Split(";");

					lblDeviceCount.Text = split[0];

					return;
				}


				// With a file selected, only messages containing the selected file's text are
				// logged.
				if(cmbMobileFormsDebugging.SelectedIndex > 0 && !message.Contains(cmbMobileFormsDebugging.Text))
				{
					return;
				}

				lock(_messageBuffer)
				{
					string displayMessage = string.Format("{0:dd.MM.yyyy HH:mm:ss} >{1}\r\n", DateTime.Now, message);

					_messageBuffer.Append(displayMessage);
				}
			}
			catch(ObjectDisposedException)
			{ }
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler in Client_MessageEvent");
			}

		}

		/// <summary>
		/// Writes one message straight into the log and applies the filter itself, so with a filter
		/// selected the reconnect notice from timer1_Tick is shown only if it contains the filter
		/// text.
		/// </summary>
		private void AddInfoTextOld(string Message)
		{
			this.SuspendLayout();

			try
			{
				// Keeps the box bounded: past 1000 lines the first 100 are cut, so 1001 lines
				// become 901.
				if(txtInfo.Lines.Length > 1000)
				{
					txtInfo.Select(0, txtInfo.GetFirstCharIndexFromLine(100));
					txtInfo.SelectedText = string.Empty;
				}

				if(cmbMobileFormsDebugging.SelectedIndex > 0)
				{
					if(!Message.Contains(cmbMobileFormsDebugging.Text))
					{
						return;
					}
				}

				string displayMessage = string.Format("{0:dd.MM.yyyy HH:mm:ss} >{1}\r\n", DateTime.Now, Message);

				txtInfo.AppendText(displayMessage);

				txtInfo.SelectionStart = txtInfo.Text.Length;
				txtInfo.ScrollToCaret();
			}
			catch
			{ }
			finally
			{
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Takes already filtered, formatted text that may hold many lines at once; any exception
		/// is swallowed.
		/// </summary>
		private void AddInfoText(string Message)
		{
			this.SuspendLayout();

			try
			{
				if(txtInfo.Lines.Length > 1000)
				{
					txtInfo.Select(0, txtInfo.GetFirstCharIndexFromLine(100));
					txtInfo.SelectedText = string.Empty;
				}

				txtInfo.AppendText(Message);

				txtInfo.SelectionStart = txtInfo.Text.Length;
				txtInfo.ScrollToCaret();
			}
			catch
			{ }
			finally
			{
				this.ResumeLayout();
			}
		}

		#region Event Handlers

		private void btnConnect_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				_serverName = txtServerName.Text;
				_serverPort = (txtPort.Text).GetInteger(7250);

				bool start = StartClient();

				if(start)
				{
					// Restarts the inactivity clock so a fresh connection gets the full 20
					// seconds.
					_lastMessage = DateTime.Now;
					timer1.Interval = 1000;
					timer1.Enabled = true;

					txtInfo.Focus();
				}
				else
				{
					// A failed connect stops the watchdog, so after a failed reconnect from
					// timer1_Tick no further automatic attempts follow.
					timer1.Enabled = false;
				}
			}
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Herstellen der Verbindung");
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void btnDisconnect_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				// The watchdog is stopped first so it cannot start a reconnect during teardown.
				timer1.Enabled = false;

				if(_messageClient == null)
				{
					return;
				}

				try
				{
					// Errors from Dispose are ignored; the finally block always unlocks the fields
					// and clears the client so Connect works again.
					_messageClient.Dispose();
				}
				catch
				{ }
				finally
				{
					btnConnect.Enabled = true;
					btnDisconnect.Enabled = false;
					txtServerName.ReadOnly = false;
					txtPort.ReadOnly = false;

					_messageClient = null;
				}
			}
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler");
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Reuses the disconnect handler so the connection is closed before the window position is
		/// stored.
		/// </summary>
		private void frmServiceMonitor_FormClosing(object sender, FormClosingEventArgs e)
		{
			// sicherstellen das die Verbindung getrennt wird
			btnDisconnect_Click(sender, e);

			WindowsProperties.StoreWindowsPositionAndSize(this);
		}

		private void frmServiceMonitor_Load(object sender, EventArgs e)
		{
			// Restores the saved window geometry, then connects automatically by clicking Connect.
			WindowsProperties.RestoreWindowsPositionAndSize(this);

			// Client verbinden
			btnConnect.PerformClick();
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Disconnect, a two-second Thread.Sleep and reconnect all run on the UI thread, so the
			// window does not respond during that pause.
			if((DateTime.Now - _lastMessage).TotalSeconds > 20)
			{   // bei Inaktivität wieder verbinden
				AddInfoTextOld("Verbindung getrennt. Es wird versucht die Verbindung wiederherzustellen");

				// Client trennen
				btnDisconnect_Click(sender, e);

				// kurz warten um wirklich die Verbindung zu trennen
				System.Threading.Thread.Sleep(2000);

				// neu verbinden
				btnConnect_Click(sender, e);
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			txtInfo.Text = string.Empty;
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			try
			{
				// Only requests new workflow info; the answer arrives through
				// Client_WorkflowInfoEvent.
				_messageClient.GetWorkflowInfo();
			}
			catch(Exception ex)
			{
				Utility.ShowError(ex, "Fehler in btnRefresh_Click");
			}
		}

		private void ucWorkflowInfoList_SetDebugInfoEvent(string WorkflowName)
		{
		}

		#endregion

		private void chkDebugInfo_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void timerMessage_Tick(object sender, EventArgs e)
		{
			// Length is checked outside the lock as a cheap test; ToString and Clear run under the
			// lock so no line appended between them is lost.
			if(_messageBuffer.Length > 0)
			{
				lock(_messageBuffer)
				{
					AddInfoText(_messageBuffer.ToString());

					_messageBuffer.Clear();
				}
			}
		}

		#region UCWorkflowInfoList

		/// <summary>
		/// "break" sends "break;" plus the workflow name as WorkflowCommand data, and only while
		/// connected; "settings" opens or reuses a frmWorkflowLight; other commands do nothing.
		/// </summary>
		private void ucWorkflowInfoList_WorkflowCommand(UCWorkflowInfo control, string command)
		{
			string workflow = control.WorkflowName;

			if(command == "break")
			{
				if(_messageClient != null)
				{
					_messageClient.SendCommonData("WorkflowCommand", "break;" + control.WorkflowName);
				}
			}
			else if(command == "settings")
			{
				if(_settingsForms.ContainsKey(control.WorkflowName))
				{
					_settingsForms[control.WorkflowName].BringToFront();
					return;
				}

				frmWorkflowLight f = new frmWorkflowLight(control.WorkflowName);

				f.FormClosed += WorkflowForm_FormClosed;

				_settingsForms.Add(control.WorkflowName, f);

				f.Show();
			}
		}

		/// <summary>
		/// Removing the entry and detaching the handler makes the next "settings" command create a
		/// fresh window.
		/// </summary>
		private void WorkflowForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			frmWorkflowLight f = sender as frmWorkflowLight;

			if(_settingsForms.ContainsKey(f.WorkflowName))
			{
				_settingsForms.Remove(f.WorkflowName);
			}

			f.FormClosed -= new FormClosedEventHandler(WorkflowForm_FormClosed);
		}

		#endregion

		/// <summary>
		/// Disposes only the designer components such as the timers; the client is released through
		/// the disconnect path on closing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the address fields and buttons, a split container with the workflow list above
		/// and the filter bar and log below, and wires the button, timer, list, load and closing
		/// events.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmServiceMonitor));
			this.lblServerName = new Label();
			this.txtServerName = new TextBox();
			this.txtPort = new TextBox();
			this.lblPort = new Label();
			this.eventLog1 = new System.Diagnostics.EventLog();
			this.statusStrip1 = new StatusStrip();
			this.lblInfo = new ToolStripStatusLabel();
			this.btnConnect = new Button();
			this.btnDisconnect = new Button();
			this.timer1 = new Timer(this.components);
			this.splitContainer1 = new SplitContainer();
			this.txtInfo = new RichTextBox();
			this.panelMobileDebugging = new Panel();
			this.lblDeviceCount = new Label();
			this.lblDeviceCountText = new Label();
			this.cmbMobileFormsDebugging = new ComboBox();
			this.lblMobileDebugging = new Label();
			this.btnClear = new Button();
			this.btnRefresh = new Button();
			this.timerMessage = new Timer(this.components);
			this.ucWorkflowInfoList = new UCWorkflowInfoList();
			((ISupportInitialize)(this.eventLog1)).BeginInit();
			this.statusStrip1.SuspendLayout();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelMobileDebugging.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblServerName
			// 
			this.lblServerName.Location = new Point(12, 9);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Size = new Size(47, 19);
			this.lblServerName.TabIndex = 0;
			this.lblServerName.Text = "Server:";
			this.lblServerName.TextAlign = ContentAlignment.TopRight;
			// 
			// txtServerName
			// 
			this.txtServerName.Location = new Point(65, 6);
			this.txtServerName.Name = "txtServerName";
			this.txtServerName.Size = new Size(172, 20);
			this.txtServerName.TabIndex = 1;
			// 
			// txtPort
			// 
			this.txtPort.Location = new Point(287, 6);
			this.txtPort.Name = "txtPort";
			this.txtPort.Size = new Size(61, 20);
			this.txtPort.TabIndex = 3;
			// 
			// lblPort
			// 
			this.lblPort.Location = new Point(243, 9);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new Size(38, 19);
			this.lblPort.TabIndex = 2;
			this.lblPort.Text = "Port:";
			this.lblPort.TextAlign = ContentAlignment.TopRight;
			// 
			// eventLog1
			// 
			this.eventLog1.SynchronizingObject = this;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new ToolStripItem[] {
				this.lblInfo});
			this.statusStrip1.Location = new Point(0, 501);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new Size(869, 22);
			this.statusStrip1.TabIndex = 10;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// lblInfo
			// 
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new Size(854, 17);
			this.lblInfo.Spring = true;
			this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnConnect
			// 
			this.btnConnect.Location = new Point(354, 4);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new Size(75, 23);
			this.btnConnect.TabIndex = 4;
			this.btnConnect.Text = "Verbinden";
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
			// 
			// btnDisconnect
			// 
			this.btnDisconnect.Location = new Point(435, 4);
			this.btnDisconnect.Name = "btnDisconnect";
			this.btnDisconnect.Size = new Size(75, 23);
			this.btnDisconnect.TabIndex = 5;
			this.btnDisconnect.Text = "Trennen";
			this.btnDisconnect.UseVisualStyleBackColor = true;
			this.btnDisconnect.Click += new EventHandler(this.btnDisconnect_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new EventHandler(this.timer1_Tick);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.splitContainer1.Location = new Point(2, 33);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.ucWorkflowInfoList);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.txtInfo);
			this.splitContainer1.Panel2.Controls.Add(this.panelMobileDebugging);
			this.splitContainer1.Size = new Size(864, 465);
			this.splitContainer1.SplitterDistance = 162;
			this.splitContainer1.SplitterWidth = 8;
			this.splitContainer1.TabIndex = 11;
			// 
			// txtInfo
			// 
			this.txtInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtInfo.Dock = DockStyle.Fill;
			this.txtInfo.Location = new Point(0, 27);
			this.txtInfo.Name = "txtInfo";
			this.txtInfo.Size = new Size(864, 268);
			this.txtInfo.TabIndex = 2;
			this.txtInfo.Text = "";
			// 
			// panelMobileDebugging
			// 
			this.panelMobileDebugging.BackColor = Color.FromArgb(64, 64, 64);
			this.panelMobileDebugging.Controls.Add(this.lblDeviceCount);
			this.panelMobileDebugging.Controls.Add(this.lblDeviceCountText);
			this.panelMobileDebugging.Controls.Add(this.cmbMobileFormsDebugging);
			this.panelMobileDebugging.Controls.Add(this.lblMobileDebugging);
			this.panelMobileDebugging.Dock = DockStyle.Top;
			this.panelMobileDebugging.Location = new Point(0, 0);
			this.panelMobileDebugging.Name = "panelMobileDebugging";
			this.panelMobileDebugging.Size = new Size(864, 27);
			this.panelMobileDebugging.TabIndex = 1;
			// 
			// lblDeviceCount
			// 
			this.lblDeviceCount.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lblDeviceCount.AutoSize = true;
			this.lblDeviceCount.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblDeviceCount.ForeColor = Color.White;
			this.lblDeviceCount.Location = new Point(830, 6);
			this.lblDeviceCount.Name = "lblDeviceCount";
			this.lblDeviceCount.Size = new Size(13, 13);
			this.lblDeviceCount.TabIndex = 3;
			this.lblDeviceCount.Text = "0";
			// 
			// lblDeviceCountText
			// 
			this.lblDeviceCountText.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lblDeviceCountText.AutoSize = true;
			this.lblDeviceCountText.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblDeviceCountText.ForeColor = Color.White;
			this.lblDeviceCountText.Location = new Point(749, 6);
			this.lblDeviceCountText.Name = "lblDeviceCountText";
			this.lblDeviceCountText.Size = new Size(75, 13);
			this.lblDeviceCountText.TabIndex = 2;
			this.lblDeviceCountText.Text = "Aktive Geräte:";
			// 
			// cmbMobileFormsDebugging
			// 
			this.cmbMobileFormsDebugging.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.cmbMobileFormsDebugging.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.cmbMobileFormsDebugging.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbMobileFormsDebugging.FormattingEnabled = true;
			this.cmbMobileFormsDebugging.Location = new Point(176, 3);
			this.cmbMobileFormsDebugging.Name = "cmbMobileFormsDebugging";
			this.cmbMobileFormsDebugging.Size = new Size(332, 21);
			this.cmbMobileFormsDebugging.TabIndex = 1;
			// 
			// lblMobileDebugging
			// 
			this.lblMobileDebugging.AutoSize = true;
			this.lblMobileDebugging.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.lblMobileDebugging.ForeColor = Color.White;
			this.lblMobileDebugging.Location = new Point(6, 6);
			this.lblMobileDebugging.Name = "lblMobileDebugging";
			this.lblMobileDebugging.Size = new Size(164, 13);
			this.lblMobileDebugging.TabIndex = 0;
			this.lblMobileDebugging.Text = "Filter für MobileForms Debugging:";
			// 
			// btnClear
			// 
			this.btnClear.Location = new Point(516, 4);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(75, 23);
			this.btnClear.TabIndex = 12;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new EventHandler(this.btnClear_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnRefresh.Location = new Point(791, 4);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new Size(75, 23);
			this.btnRefresh.TabIndex = 13;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			// 
			// timerMessage
			// 
			this.timerMessage.Tick += new EventHandler(this.timerMessage_Tick);
			// 
			// ucWorkflowInfoList
			// 
			this.ucWorkflowInfoList.Dock = DockStyle.Fill;
			this.ucWorkflowInfoList.Location = new Point(0, 0);
			this.ucWorkflowInfoList.Name = "ucWorkflowInfoList";
			this.ucWorkflowInfoList.Size = new Size(864, 162);
			this.ucWorkflowInfoList.TabIndex = 9;
			this.ucWorkflowInfoList.SetDebugInfo += new UCWorkflowInfoList.SetDebugInfoDelegate(this.ucWorkflowInfoList_SetDebugInfoEvent);
			this.ucWorkflowInfoList.WorkflowCommand += new UCWorkflowInfo.WorkflowCommandDelegate(this.ucWorkflowInfoList_WorkflowCommand);
			// 
			// frmServiceMonitor
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(869, 523);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.btnDisconnect);
			this.Controls.Add(this.btnConnect);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.txtPort);
			this.Controls.Add(this.lblPort);
			this.Controls.Add(this.txtServerName);
			this.Controls.Add(this.lblServerName);
			this.Icon = SystemIcons.Application;
			this.MinimumSize = new Size(720, 400);
			this.Name = "frmServiceMonitor";
			this.Text = "Dienst Monitor";
			this.FormClosing += new FormClosingEventHandler(this.frmServiceMonitor_FormClosing);
			this.Load += new EventHandler(this.frmServiceMonitor_Load);
			((ISupportInitialize)(this.eventLog1)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panelMobileDebugging.ResumeLayout(false);
			this.panelMobileDebugging.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
