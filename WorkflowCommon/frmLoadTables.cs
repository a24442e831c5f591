using System;
using System.Drawing;
using System.Windows.Forms;
using BpApplication;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon
{
	/// <summary>
	/// Liest die Tabellenstruktur einer Büro+ Verbindung aus und speichert sie (tables.xml bzw. tables_[Verbindung].xml)
	/// </summary>
	public class frmLoadTables : Form
	{
		private Label lblInfo;
		private ProgressBar progressBar1;
		private Button btnClose;
		private bool _cancel;
		private bool _loading;

		/// <summary>
		/// Büro+ Verbindung, deren Tabellen geladen werden; null für die Hauptverbindung
		/// </summary>
		public ConnectionSetting Connection { get; set; }

		public frmLoadTables()
		{
			InitializeComponent();
		}

		private void frmLoadTables_Shown(object sender, EventArgs e)
		{
			_loading = true;
			btnClose.Text = "Abbrechen";
			try
			{
				string connectionName = string.Empty;
				string file = Settings.TableXmlFile();
				if (Connection != null)
				{
					BPApplication.AddConnection(Connection);
					connectionName = Connection.Name;
					file = Settings.TableXmlFile(Connection.Name);
				}
				BPApplication bpApp = new BPApplication();
				bpApp.ProgressEvent += bpApp_ProgressEvent;
				NextTableList tables = bpApp.GetTables(connectionName);
				if (tables == null)
				{
					lblInfo.Text = "Abgebrochen";
					return;
				}
				tables.SaveAsXml(file);
				lblInfo.Text = $"{tables.Count} Tabellen gespeichert: {file}";
			}
			catch (Exception ex)
			{
				lblInfo.Text = "Fehler beim Laden der Büro+ Tabellen";
				Utility.ShowError(ex, "Fehler beim Laden der Büro+ Tabellen");
			}
			finally
			{
				_loading = false;
				btnClose.Text = "Schliessen";
			}
		}

		private void bpApp_ProgressEvent(object sender, ProgressEventArgs e)
		{
			lblInfo.Text = e.ActionName;
			progressBar1.Maximum = e.MaxValue;
			progressBar1.Value = e.Count;
			Application.DoEvents();
			e.Cancel = _cancel;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			if (_loading)
			{
				_cancel = true;
				return;
			}
			Close();
		}

		private void InitializeComponent()
		{
			lblInfo = new Label { Location = new Point(12, 12), Size = new Size(460, 32), Text = "Tabellenstruktur wird geladen..." };
			progressBar1 = new ProgressBar { Location = new Point(12, 48), Size = new Size(460, 20) };
			btnClose = new Button { Location = new Point(372, 80), Size = new Size(100, 28), Text = "Schliessen" };
			btnClose.Click += btnClose_Click;
			ClientSize = new Size(484, 118);
			Controls.AddRange(new Control[] { lblInfo, progressBar1, btnClose });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ControlBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Büro+ Tabellenstruktur laden";
			Shown += frmLoadTables_Shown;
		}
	}
}
