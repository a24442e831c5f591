/*
 * Edits one Placeholder passed to the constructor: SetupForm fills the controls from it, OK writes
 * the edited value and description back into that same object, and Cancel closes without writing.
 * For Field placeholders the combos cascade: LoadConnections calls LoadTables, which calls
 * LoadFields, and on the first load each step preselects its part of a stored value shaped
 * "Table.Field" or "Connection:Table.Field". The _isLoading flag makes LoadTables and LoadFields
 * return at once while another load holds it. For fixed values the data type decides whether a
 * text box or a date picker is used, and OK parses the text for that type before storing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon
{
    public partial class frmPlaceholderEdit : Form
    {
        /// <summary>
        /// Builds the controls only; the Placeholder overload chains here before filling them.
        /// </summary>
        public frmPlaceholderEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The object being edited; btnOK_Click overwrites its Value and Description directly.
        /// </summary>
        private Placeholder _placeholder;
        /// <summary>
        /// While true, LoadTables and LoadFields return at once; each loader clears it before
        /// calling the next level so the cascade still runs.
        /// </summary>
        private bool _isLoading;

        private Timer _timerFormatGrid;

        public frmPlaceholderEdit(Placeholder MyPlaceholder) : this()
        {
            _placeholder = MyPlaceholder;
            this.SetupForm();

            // One-shot timer: the handler stops it first, so grid rows are auto-sized once, about
            // 200 ms after construction.
            _timerFormatGrid = new Timer();
            _timerFormatGrid.Tick += TimerFormatGrid_Tick;
            _timerFormatGrid.Interval = 200;
            _timerFormatGrid.Start();
        }

        private void TimerFormatGrid_Tick(object sender, EventArgs e)
        {
            _timerFormatGrid.Stop();
            this.dgvSourceInfo.AutoResizeRows(DataGridViewAutoSizeRowsMode.AllCells);
        }

        private void SetupForm()
        {
            this.Text = string.Format("Platzhalter [{0}]", _placeholder.Name);

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Both panels share one spot and only the one matching the type is shown; for any
                // other type both stay hidden.
                this.panelFixedValue.Location = this.panelField.Location;
                this.panelField.Visible = (_placeholder.PlaceholderType == PlaceholderTypeEnum.Field);
                this.panelFixedValue.Visible = (_placeholder.PlaceholderType == PlaceholderTypeEnum.FixedValue);

                this.txtDescription.Text = _placeholder.Description;
                
                this.txtPlaceholder.Text = _placeholder.Name;

                // With auto columns off, the grid shows only the designer column bound to
                // "SourceInfo".
                this.dgvSourceInfo.AutoGenerateColumns = false;
                this.dgvSourceInfo.DataSource = _placeholder.SourceFiles;

                switch (_placeholder.PlaceholderType)
                {
                    case PlaceholderTypeEnum.Field:
                        this.LoadConnections();
                        break;
                    case PlaceholderTypeEnum.FixedValue:
                        // Dates are kept as strings; if the stored text does not parse, the picker
                        // keeps its default value.
                        if (_placeholder.FixedDataType == PlaceholderDataTypeEnum.Date)
                        {
                            DateTime MyDate;

                            if (DateTime.TryParse(_placeholder.Value, out MyDate))
                            {
                                dtpValue.Value = MyDate;
                            }
                        }
                        else
                        {
                            this.txtValue.Text = _placeholder.Value;
                        }
                        this.txtDataType.Text = _placeholder.FixedDataTypeDisplay;

                        // The picker takes the text box's place, and exactly one of the two is
                        // visible.
                        this.dtpValue.Location = this.txtValue.Location;
                        this.dtpValue.Visible = (_placeholder.FixedDataType == PlaceholderDataTypeEnum.Date);
                        this.txtValue.Visible = !(_placeholder.FixedDataType == PlaceholderDataTypeEnum.Date);
                        break;
                }

            }
            catch (Exception ex)
            {
                // Setup errors are only reported, so the form still opens with whatever was filled
                // before the failure.
                BraroTro.Utility.ShowError(ex, "Fehler");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void LoadConnections()
        {
            // Held during binding so LoadTables returns early, then cleared just before the
            // explicit LoadTables call below.
            _isLoading = true;

            List<ConnectionSetting> MyConnections = new List<ConnectionSetting>();

            // A built-in "Main" entry with an empty connection string always sits at index 0;
            // LoadTables reads tables from Settings for an empty string, and btnOK_Click leaves
            // out the connection prefix for index 0.
            ConnectionSetting NewConnection = new ConnectionSetting();
            NewConnection.Name = "Main";
            NewConnection.ConnectionType = ConnectionType.BueroPlus;
            NewConnection.ConnectionString = string.Empty;
            MyConnections.Add(NewConnection);

            foreach (ConnectionSetting MyConnection in Settings.Connections)
            {
                MyConnections.Add(MyConnection);
            }

            this.cmbConnection.DisplayMember = "Name";
            this.cmbConnection.ValueMember = "Name";
            this.cmbConnection.DataSource = MyConnections;
            cmbConnection.SelectedIndex = 0;

            // Example: "Other:Orders.Id" selects "Other" by text; a value without ":" keeps "Main"
            // selected.
            if (!string.IsNullOrEmpty(_placeholder.Value) && _placeholder.Value.Contains(":"))
            {
                cmbConnection.Text = _placeholder.Value.Split(":")[0];
            }

            _isLoading = false;
            this.LoadTables();
        }

        private void LoadTables()
        {
            if (_isLoading)
                return;

            try
            {
                // Captured before rebinding: the combo is still empty only on the first load, so
                // later reloads after a connection change skip the preselection from the stored
                // value.
                var sTableName = cmbTable.Text;
                _isLoading = true;

                var MyConnection = (ConnectionSetting)cmbConnection.SelectedItem;
                NextTableList MyTables;

                if (MyConnection.ConnectionString == string.Empty)
                {
                    MyTables = Settings.GetTableList();
                }
                else
                {
                    MyTables = MyConnection.GetTables();
                }

                this.cmbTable.DisplayMember = "TableName";
                this.cmbTable.ValueMember = "TableName";
                this.cmbTable.DataSource = MyTables;

                if (sTableName == string.Empty && !string.IsNullOrEmpty(_placeholder.Value) && _placeholder.Value.Contains("."))
                {
                    string MyTable;

                    if (_placeholder.Value.Contains(":"))
                    {
                        // Example: "Other:Orders.Id" gives "Orders.Id" after the colon split and
                        // then "Orders"; "Orders.Id" gives "Orders" directly.
                        MyTable = _placeholder.Value.Split(":")[1].Split(".")[0];
                    }
                    else
                    {
                        MyTable = _placeholder.Value.Split(".")[0];
                    }

                    this.cmbTable.Text = MyTable;
                }

                // Cleared so LoadFields is not blocked; the finally block also clears it if
                // loading throws.
                _isLoading = false;
                this.LoadFields();
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler beim Laden der Tabellen");
            }
            finally
            {
                _isLoading = false;
            }
        }

        private void LoadFields()
        {
            if (_isLoading)
                return;

            try
            {
                _isLoading = true;
                var sFieldName = cmbField.Text;

                // With no table selected the cast yields null, and reading Fields throws, which
                // the catch below reports.
                var MyTable = (NextTable)cmbTable.SelectedItem;
                this.cmbField.DisplayMember = "FieldName";
                this.cmbField.ValueMember = "FieldName";
                this.cmbField.DataSource = MyTable.Fields;

                if (sFieldName == string.Empty && !string.IsNullOrEmpty(_placeholder.Value) && _placeholder.Value.Contains("."))
                {
                    // The field is the piece after the first dot, e.g. "Other:Orders.Id" gives
                    // "Id".
                    this.cmbField.Text = _placeholder.Value.Split(".")[1];
                }
            }
            catch (Exception ex)
            {
                BraroTro.Utility.ShowError(ex, "Fehler beim Laden der Felder");
            }
            finally
            {
                _isLoading = false;
            }
        }

        /// <summary>
        /// Leaves the placeholder untouched.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            switch (_placeholder.PlaceholderType)
            {
                case PlaceholderTypeEnum.Field:

                    // Index 0 is the "Main" entry, stored as "Table.Field"; any other connection
                    // is stored as "Name:Table.Field", the two shapes the loaders parse back.
                    if (cmbConnection.SelectedIndex == 0)
                    {
                        _placeholder.Value = string.Format("{0}.{1}", cmbTable.Text, cmbField.Text);
                    }
                    else
                    {
                        _placeholder.Value = string.Format("{0}:{1}.{2}", cmbConnection.Text, cmbTable.Text, cmbField.Text);
                    }
                    break;

                case PlaceholderTypeEnum.FixedValue:

                    switch (_placeholder.FixedDataType)
                    {
                        case PlaceholderDataTypeEnum.Boolean:

                            bool MyBoolValue;

                            // On bad input a warning is shown and the method returns before
                            // anything is written, so the dialog stays open.
                            if (!bool.TryParse(txtValue.Text, out MyBoolValue))
                            {
                                Utility.ShowMessage("Ungültiger Boolean Wert", string.Empty, MessageBoxIcon.Warning);
                                return;
                            }
                            _placeholder.Value = MyBoolValue.ToString();

                            break;

                        case PlaceholderDataTypeEnum.Date:
                            // Written with the current culture's default format, which SetupForm
                            // reads back with DateTime.TryParse.
                            _placeholder.Value = dtpValue.Value.ToString();
                            break;

                        case PlaceholderDataTypeEnum.Decimal:

                            decimal MyDecValue;

                            if (!decimal.TryParse(txtValue.Text, out MyDecValue))
                            {
                                Utility.ShowMessage("Ungültiger Dezimalwert", string.Empty, MessageBoxIcon.Warning);
                                return;
                            }
                            // The parsed value is stored rather than the raw text, so it is
                            // normalized, e.g. "007" as an Integer becomes "7".
                            _placeholder.Value = MyDecValue.ToString();

                            break;

                        case PlaceholderDataTypeEnum.Integer:

                            int MyIntValue;

                            if (!int.TryParse(txtValue.Text, out MyIntValue))
                            {
                                Utility.ShowMessage("Ungültiger Integer Wert", string.Empty, MessageBoxIcon.Warning);
                                return;
                            }
                            _placeholder.Value = MyIntValue.ToString();

                            break;

                        case PlaceholderDataTypeEnum.String:

                            _placeholder.Value = txtValue.Text;
                            break;
                    }
                    break;
            }

            // Reached only if no parse failed; the description is saved for every placeholder
            // type.
            _placeholder.Description = this.txtDescription.Text;
            this.Close();
        }

        private void cmbConnection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires on user selection, not when DataSource is set in
            // code, so reloads follow user changes only.
            this.LoadTables();
        }

        private void cmbTable_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.LoadFields();
        }
    }
}
