/*
 * Lets the user list, add, edit and delete connections and load their table structures, working on
 * a list built from `Clone()` of each entry in `Settings.Connections` and bound to the grid
 * through `connectionSettingBindingSource`. `LoadSettings` fills `_connectionList`, and
 * `WriteSettings` assigns it back to `Settings`. Grid clicks, double clicks and the two add
 * buttons lead to handlers that split by `ConnectionType`. OLEDB connections are edited in the
 * MSDASC DataLinks dialog, and all other types in `frmBpSettings`. Edit requests from the grid go
 * through `timerEditConnection`, so the dialog opens after the grid event has finished. New or
 * changed names are checked against the Büro+ client name and the existing entries, ignoring case.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WorkflowData;
using MSDASC;
using ADODB;

namespace WorkflowCommon.SettingsForm
{
	public partial class ConnectionsSettingsPanel : SettingsPanel, ISettingsPanel
	{
		/// <summary>
		/// Holds the result of `Clone()` for each stored connection, and every add, edit and delete
		/// in this panel goes to this list. `WriteSettings` assigns this list object itself to
		/// `Settings.Connections`.
		/// </summary>
		private List<ConnectionSetting> _connectionList = null;
		public ConnectionsSettingsPanel()
		{
			
			InitializeComponent();
			// Runs after `InitializeComponent` because it uses the binding source and grid that
			// are created there.
			LoadSettings();


		}

		public event SettingsPanel.EnableDisableMainButtonsHandler EnableDisableMainButtons;
		public event SettingsPanel.GetActualBueroPlusSettingsHandler GetActualBueroPlusSettings;
		public event SettingsPanel.RestartHandler Restart;
		public event SettingsPanel.SaveSettingsHandler SaveAllSettings;

		public bool PerformRestart { get; set; } = false;

		public void LoadSettings()
		{
			PerformRestart = false;

			_connectionList = new List<ConnectionSetting>(Settings.Connections.Count);
			foreach (ConnectionSetting cs in Settings.Connections)
			{
				_connectionList.Add((ConnectionSetting)cs.Clone());
			}
			// The list goes into the binding source first, and the binding source is then bound to
			// the grid. `Add`, `Remove` and `Current` on the binding source therefore act on
			// `_connectionList` and the selected row.
			connectionSettingBindingSource.DataSource = _connectionList;
			// Turned off so that only the designer columns appear, each bound through its
			// `DataPropertyName`.
			dataGridViewConnections.AutoGenerateColumns = false;
			dataGridViewConnections.DataSource = connectionSettingBindingSource;

		}

		public void WriteSettings()
		{
			// Assigns the reference and not a copy. Later edits in this panel still reach
			// `Settings.Connections` until `LoadSettings` builds a new list.
			Settings.Connections = _connectionList;
		}

		private void ConnectionDelete()
		{
			// `Current` is null when the list is empty.
			if (this.connectionSettingBindingSource.Current == null)
			{
				// es ist nichts ausgewählt
				return;
			}
			ConnectionSetting con = (ConnectionSetting)this.connectionSettingBindingSource.Current;
			if (Utility.AskForDelete($"Möchten Sie die Verbindung {con.Name} wirklich löschen?"))
			{
				connectionSettingBindingSource.Remove(con);
			}

		}

		private void ConnectionLoadTableDef()
		{
			if (connectionSettingBindingSource.Current == null)
			{
				return;
			}
			if (!Utility.AskUserSayYes("Die Tabellenstruktur der Verbindung wird ausgelesen und gespeichert. Diese ist für die Verwendung in Workflow notwendig.\r\n\r\nMöchten Sie diese Aktion durchführen?", "Datenstruktur auslesen"))
			{
				return;
			}

			ConnectionSetting conSetting = (ConnectionSetting)connectionSettingBindingSource.Current;
			// Every type other than OLEDB takes the Büro+ path.
			if (conSetting.ConnectionType == ConnectionType.OLEDB)
			{
				ConnectionLoadTableDefDB(conSetting);
			}
			else
			{
				ConnectionLoadTableDefBP(conSetting);
			}	

		}

		private void ConnectionLoadTableDefBP(ConnectionSetting Connection)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			try
			{
				frmLoadTables frmL = new frmLoadTables();
				frmL.Connection= Connection;
				frmL.ShowDialog(this);

			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Laden der Büro+ Tabellen");
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}

		private void ConnectionLoadTableDefDB(ConnectionSetting Connection)
		{
			
			try
			{
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				OleDbHelper.CreateTableDef(Connection.ConnectionString, Connection.Name);
				// Redraws the grid so the bound `TableDefInfo` column is read again.
				dataGridViewConnections.Refresh();
				Utility.ShowInfo("Datenstruktur erfolgreich ausgelesen.", "Datenstruktur auslesen");

			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Laden der Tabellenstruktur.\r\nEv. hat die Anmeldung zu wenig Berechtigungen oder zeigt auf das falsche Schema.");
			}
			finally
			{
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}


		/// <summary>
		/// Repeats the input box until the user enters a valid identifier or an empty string. An
		/// empty string, which `InputBox` also returns on cancel, is passed back to the caller as
		/// "no name". After an invalid entry, that text becomes the default. For example, entering
		/// "my conn" shows the warning, and the box reopens prefilled with "my conn".
		/// </summary>
		private static string EditConnectionName(string Default)
		{
			string strResult = string.Empty;
			bool bNotValid = true;

			while (bNotValid)
			{
				// Eingabe des Verbindungsnamens
				strResult = Microsoft.VisualBasic.Interaction.InputBox("Geben Sie einen Namen ohne Leerzeichen und Sonderzeichen ein. Dieser Name wird in Skripts und Trigger als Referenzierung auf diese Verbindung verwendet.", "Name", Default);
				if (strResult != string.Empty)
				{
					if (!strResult.IsValidIdentifier())
					{
						Utility.ShowMessage("Sonderzeichen und Leerschläge sind nicht erlaubt", "Ungültiger Bezeichner", MessageBoxIcon.Asterisk);
						Default = strResult;
					}
					else
					{
						bNotValid = false;
					}
				}
				else
				{
					bNotValid = false;
				}
			}

			return strResult;
		}

		/// <summary>
		/// Returns true and shows a warning on a match, ignoring case. The list includes the
		/// connection being edited, so callers skip this check when the name is unchanged.
		/// </summary>
		private bool CheckConnectionNameExists(string Name)
		{
			bool bRessult = false;
			// Prüfen ob b+ name zutrifft
			if (Settings.BPClientName.ToLower() == Name.ToLower())
			{
				bRessult = true;
			}
			// Prüfen ob name bereits existiert
			ConnectionSetting cs = _connectionList.Find(x => x.Name.ToLower() == Name.ToLower());
			if (cs != null)
			{
				bRessult = true;
			}
			if (bRessult)
			{
				Utility.ShowMessage("Dieser Verbindungsname wird bereits verwendet", "Verbindung", MessageBoxIcon.Warning);
			}
			return bRessult;
		}
		

		private void ConnectionEditDatabase(ConnectionSetting Connection)
		{
			try
			{
				DataLinks DataLinks = new DataLinks();
				_Connection adoConnection = new ADODB.Connection();

				adoConnection.ConnectionString = Connection.ConnectionString;
				object conn = (object)adoConnection;
				// `PromptEdit` changes the ADO connection in place and returns true when the user
				// confirms.
				if (DataLinks.PromptEdit(ref conn))
				{
					// die Verbindung wurde geändert
					Connection.ConnectionString = adoConnection.ConnectionString;
					// Verbindungsname
					string Name = EditConnectionName(Connection.Name);
					if (Name == string.Empty)
					{
						return;
					}
					if (Connection.Name.ToLower() != Name.ToLower())
					{
						// Name wurde geändert
						// prüfen ob er bereits vergeben ist
						if (CheckConnectionNameExists(Name))
						{
							return;
						}
					}
					Connection.Name = Name;
					
				}
			}
			catch (Exception e)
			{
				Utility.ShowError(e, "Fehler beim Bearbeiten der Verbindung");
			}	


		}
		
		/// <summary>
		/// On OK, the dialog reopens as long as the entered name is taken. Cancel leaves the
		/// connection as it was.
		/// </summary>
		private void ConnectionEditBueroPlus(ConnectionSetting Connection)
		{
			frmBpSettings frmBp = new frmBpSettings();
			frmBp.ConnectionSring = Connection.ConnectionString;
			frmBp.ConnectionName = Connection.Name;
			// Änderung
			while (frmBp.ShowDialog() == DialogResult.OK)
			{
				if (Connection.Name == frmBp.ConnectionName || !CheckConnectionNameExists(frmBp.ConnectionName))
				{
					Connection.Name = frmBp.ConnectionName;
					Connection.ConnectionString = frmBp.ConnectionSring;
					break;
				}
				
			}



		}
		private void dataGridViewConnections_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Edit starts the timer and returns. Delete and table import each depend on their own
			// column index.
			if (e.ColumnIndex == this.colBtnEdit.Index)
			{
				// Bearbeiten der Verbindung
				timerEditConnection.Start();
				return;
			}
			if (e.ColumnIndex == this.colDelete.Index)
			{
				ConnectionDelete();
			}
			if (e.ColumnIndex == this.colImportDef.Index)
			{
				ConnectionLoadTableDef();
			}
		}

		private void dataGridViewConnections_DoubleClick(object sender, EventArgs e)
		{
			if (connectionSettingBindingSource.Current == null)
			{
				// es ist nichts ausgewählt
				return;
			}
			timerEditConnection.Start();
			return;

		}

		/// <summary>
		/// In the outer loop, the first pass creates a connection with `PromptNew`. If the name
		/// prompt is cancelled, DataLinks reopens in edit mode on the same connection. Cancelling
		/// DataLinks returns without adding anything. The inner loop asks for the name again while
		/// it is non-empty and already taken.
		/// </summary>
		private void btnAddConnection_Click(object sender, EventArgs e)
		{
			try
			{
				DataLinks DataLinks = new DataLinks();
				_Connection adoConnection = null;
				object oConn = null;
				// Namen für Verbindung festlegen
				string Name = string.Empty;
				do
				{
					if (adoConnection == null)
					{
						adoConnection = (_Connection)DataLinks.PromptNew();
					}
					else
					{
						oConn = (object)adoConnection;
						// Verbindung noch anpassen
						if (!DataLinks.PromptEdit(ref oConn))
						{
							adoConnection = null;
						}
					}
					// Abbrechen
					if (adoConnection == null)
					{
						return;
					}
					Name = string.Empty;

					// Loop bis man gültigen Namen hat oder abbricht
					do
					{
						Name = EditConnectionName(string.Empty);
					}
					while (Name != string.Empty && CheckConnectionNameExists(Name));
				}
				while (Name == string.Empty);

				ConnectionSetting conSetting = new ConnectionSetting();
				conSetting.ConnectionType = ConnectionType.OLEDB;
				conSetting.Name = Name;
				conSetting.ConnectionString = adoConnection.ConnectionString;
				this.connectionSettingBindingSource.Add(conSetting);
				// Selects the new last row so that `ConnectionLoadTableDef` picks it up through
				// `Current`.
				connectionSettingBindingSource.Position = connectionSettingBindingSource.Count - 1;
				ConnectionLoadTableDef();


			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler");
			}
		}

		private void btnAddBpConnection_Click(object sender, EventArgs e)
		{

			frmBpSettings frmBp = new frmBpSettings();
			BueroPlusSettingsEventArgs args = new BueroPlusSettingsEventArgs();
			// Asks the host through this event for the current Büro+ settings. The handler fills
			// `args.BPCompanyName`, which preselects the company in the dialog.
			GetActualBueroPlusSettings(this, args);
			frmBp.CompanyName = args.BPCompanyName;

			// bp accounts
			while (frmBp.ShowDialog() == DialogResult.OK)
			{
				// On a taken name, `CheckConnectionNameExists` has already warned the user, and
				// the loop shows the dialog again.
				if (!CheckConnectionNameExists(frmBp.ConnectionName))
				{
					// Verbindung einfügen
					ConnectionSetting conSetting = new ConnectionSetting();
					conSetting.ConnectionType = ConnectionType.BueroPlus;
					conSetting.Name = frmBp.ConnectionName;
					conSetting.ConnectionString = frmBp.ConnectionSring;
					this.connectionSettingBindingSource.Add(conSetting);
					connectionSettingBindingSource.Position = connectionSettingBindingSource.Count - 1;
					ConnectionLoadTableDef();
					break;
				}
			}
		}
		
        private void timerEditConnection_Tick(object sender, EventArgs e)
		{
			// timer verhindert Edit für die Datagridview
			timerEditConnection.Stop();
			// The timer is stopped first, so each click or double click fires it only once.
			if (connectionSettingBindingSource.Current == null)
			{
				// es ist nichts ausgewählt
				return;
			}

			ConnectionSetting conSetting = (ConnectionSetting)connectionSettingBindingSource.Current;
			if (conSetting.ConnectionType == ConnectionType.OLEDB)
			{
				ConnectionEditDatabase(conSetting);
			}
			else 
			{
				ConnectionEditBueroPlus(conSetting);
			}
			// Shows a changed name or type display after the dialog closes.
			dataGridViewConnections.Refresh();
		}
		
	}
}
