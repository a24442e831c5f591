using System;
using System.Drawing;
using System.Windows.Forms;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon
{
	/// <summary>
	/// Platzhalter aller Workflows und WorkForms des Arbeitsverzeichnisses zuweisen (Placeholders.xml)
	/// </summary>
	public class frmPlaceholderAssignment : Form
	{
		private DataGridView dgvPlaceholder;
		private Button btnEdit;
		private Button btnHelp;
		private Button btnOK;
		private Button btnCancel;
		private PlaceholderList _placeholders;

		public string HelpFile { get; set; }

		public frmPlaceholderAssignment()
		{
			InitializeComponent();
		}

		private void frmPlaceholderAssignment_Load(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				_placeholders = PlaceholderList.Load();
				_placeholders.ScanWorkflows();
				dgvPlaceholder.DataSource = _placeholders;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Laden der Platzhalter");
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void EditPlaceholder()
		{
			if (dgvPlaceholder.CurrentRow == null)
			{
				return;
			}
			frmPlaceholderEdit frm = new frmPlaceholderEdit(_placeholders[dgvPlaceholder.CurrentRow.Index]);
			frm.ShowDialog(this);
			dgvPlaceholder.Refresh();
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			EditPlaceholder();
		}

		private void dgvPlaceholder_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				EditPlaceholder();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				_placeholders.Save();
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Speichern der Platzhalter");
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			Help.ShowHelp(this, HelpFile);
		}

		private static DataGridViewTextBoxColumn TextColumn(string property, string header, int width)
		{
			return new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, Width = width, ReadOnly = true };
		}

		private void InitializeComponent()
		{
			dgvPlaceholder = new DataGridView { Location = new Point(12, 12), Size = new Size(760, 360), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
			dgvPlaceholder.AutoGenerateColumns = false;
			dgvPlaceholder.AllowUserToAddRows = false;
			dgvPlaceholder.AllowUserToDeleteRows = false;
			dgvPlaceholder.ReadOnly = true;
			dgvPlaceholder.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvPlaceholder.RowHeadersVisible = false;
			dgvPlaceholder.Columns.Add(new DataGridViewImageColumn { DataPropertyName = "ConflictImage", HeaderText = string.Empty, Width = 24 });
			dgvPlaceholder.Columns.Add(TextColumn("Name", "Platzhalter", 140));
			dgvPlaceholder.Columns.Add(TextColumn("PlaceholderTypeDisplay", "Typ", 80));
			dgvPlaceholder.Columns.Add(TextColumn("FixedDataTypeDisplay", "Datentyp", 80));
			dgvPlaceholder.Columns.Add(TextColumn("Value", "Wert", 180));
			dgvPlaceholder.Columns.Add(TextColumn("SourceFilesDisplay", "Verwendet in", 250));
			dgvPlaceholder.CellDoubleClick += dgvPlaceholder_CellDoubleClick;
			btnHelp = new Button { Location = new Point(12, 382), Size = new Size(90, 32), Text = "Hilfe", Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			btnHelp.Click += btnHelp_Click;
			btnEdit = new Button { Location = new Point(108, 382), Size = new Size(90, 32), Text = "Bearbeiten", Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			btnEdit.Click += btnEdit_Click;
			btnOK = new Button { Location = new Point(520, 382), Size = new Size(132, 32), Text = "Speichern && Schliessen", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btnOK.Click += btnOK_Click;
			btnCancel = new Button { Location = new Point(658, 382), Size = new Size(114, 32), Text = "Abbrechen", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btnCancel.Click += btnCancel_Click;
			ClientSize = new Size(784, 426);
			Controls.AddRange(new Control[] { dgvPlaceholder, btnHelp, btnEdit, btnOK, btnCancel });
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Platzhalter konfigurieren";
			Load += frmPlaceholderAssignment_Load;
		}
	}
}
