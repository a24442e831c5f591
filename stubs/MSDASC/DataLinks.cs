// Stand-in for the Windows OLE DB "Data Links" dialog (COM MSDASC.DataLinks) and the ADODB connection object it fills.
// Only what ConnectionsSettingsPanel calls: DataLinks.PromptNew / PromptEdit, ADODB _Connection.ConnectionString.
// Instead of the provider wizard it asks for the connection string in a small dialog and returns it in the same way.
using System.Drawing;
using System.Windows.Forms;

namespace ADODB
{
    public interface _Connection
    {
        string ConnectionString { get; set; }
    }

    public class Connection : _Connection
    {
        public string ConnectionString { get; set; } = string.Empty;
    }
}

namespace MSDASC
{
    public class DataLinks
    {
        /// <summary>Neue Verbindung: ADODB Connection mit der eingegebenen Verbindungszeichenfolge, null bei Abbruch.</summary>
        public object PromptNew()
        {
            string connectionString = Prompt(string.Empty);
            if (connectionString == null)
            {
                return null;
            }
            return new ADODB.Connection { ConnectionString = connectionString };
        }

        /// <summary>Bestehende Verbindung bearbeiten: true, wenn mit OK bestätigt.</summary>
        public bool PromptEdit(ref object pADOConnection)
        {
            var connection = (ADODB._Connection)pADOConnection;
            string connectionString = Prompt(connection.ConnectionString);
            if (connectionString == null)
            {
                return false;
            }
            connection.ConnectionString = connectionString;
            return true;
        }

        private static string Prompt(string connectionString)
        {
            using (var form = new Form())
            {
                var label = new Label { Text = "Verbindungszeichenfolge (z.B. Provider=MSDASQL;Data Source=<DSN>):", Location = new Point(12, 12), AutoSize = true };
                var textBox = new TextBox { Text = connectionString ?? string.Empty, Location = new Point(12, 36), Width = 460 };
                var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(316, 70) };
                var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(397, 70) };
                form.Text = "Datenverknüpfungseigenschaften";
                form.ClientSize = new Size(484, 106);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                form.Controls.AddRange(new Control[] { label, textBox, btnOk, btnCancel });
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                return textBox.Text;
            }
        }
    }
}
