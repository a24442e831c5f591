using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon
{
	/// <summary>
	/// Einfache Einstellungen eines Workflows aus dem Dienst Monitor: aktiv und Zeitplan der Trigger
	/// </summary>
	public class frmWorkflowLight : Form
	{
		private CheckBox chkActive;
		private DataGridView dgvTrigger;
		private Button btnOK;
		private Button btnCancel;
		private Workflow _workflow;

		public string WorkflowName { get; private set; }

		public frmWorkflowLight(string WorkflowName)
		{
			this.WorkflowName = WorkflowName;
			InitializeComponent();
			Text = $"Workflow {WorkflowName}";
		}

		private void frmWorkflowLight_Load(object sender, EventArgs e)
		{
			try
			{
				_workflow = Workflow.LoadWorkflow(Path.Combine(Settings.WorkingDirectory, WorkflowName));
				chkActive.Checked = _workflow.Active;
				dgvTrigger.DataSource = _workflow.Triggers;
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Laden des Workflows " + WorkflowName);
				btnOK.Enabled = false;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				_workflow.Active = chkActive.Checked;
				_workflow.SaveWorkflow();
				Close();
			}
			catch (Exception ex)
			{
				Utility.ShowError(ex, "Fehler beim Speichern des Workflows " + WorkflowName);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private static DataGridViewTextBoxColumn TextColumn(string property, string header, bool readOnly)
		{
			return new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, ReadOnly = readOnly };
		}

		private void InitializeComponent()
		{
			chkActive = new CheckBox { Location = new Point(12, 12), AutoSize = true, Text = "Workflow aktiv" };
			dgvTrigger = new DataGridView { Location = new Point(12, 40), Size = new Size(660, 200), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
			dgvTrigger.AutoGenerateColumns = false;
			dgvTrigger.AllowUserToAddRows = false;
			dgvTrigger.AllowUserToDeleteRows = false;
			dgvTrigger.RowHeadersVisible = false;
			dgvTrigger.Columns.Add(TextColumn("Title", "Trigger", true));
			dgvTrigger.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Active", HeaderText = "Aktiv" });
			dgvTrigger.Columns.Add(TextColumn("Interval", "Intervall", false));
			dgvTrigger.Columns.Add(TextColumn("IntervalUnit", "Einheit", true));
			dgvTrigger.Columns.Add(TextColumn("TimeStart", "Von", false));
			dgvTrigger.Columns.Add(TextColumn("TimeEnd", "Bis", false));
			dgvTrigger.Columns.Add(TextColumn("NextExecution", "Nächste Ausführung", true));
			btnOK = new Button { Location = new Point(426, 250), Size = new Size(120, 32), Text = "Speichern", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btnOK.Click += btnOK_Click;
			btnCancel = new Button { Location = new Point(552, 250), Size = new Size(120, 32), Text = "Abbrechen", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btnCancel.Click += btnCancel_Click;
			ClientSize = new Size(684, 294);
			Controls.AddRange(new Control[] { chkActive, dgvTrigger, btnOK, btnCancel });
			StartPosition = FormStartPosition.CenterParent;
			Load += frmWorkflowLight_Load;
		}
	}
}
