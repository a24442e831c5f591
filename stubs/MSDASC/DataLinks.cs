// Stand-in for the Windows OLE DB "Data Links" dialog (COM MSDASC.DataLinks) and the ADODB connection object it fills.
// Only what ConnectionsSettingsPanel calls: DataLinks.PromptNew / PromptEdit, ADODB _Connection.ConnectionString.
// Instead of the provider wizard it asks for the connection string in a small dialog and returns it in the same way.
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

        /// <summary>Fragt die Verbindungszeichenfolge ab (VB InputBox); null bei Abbruch.</summary>
        private static string Prompt(string connectionString)
        {
            string text = Microsoft.VisualBasic.Interaction.InputBox("Verbindungszeichenfolge (z.B. Provider=MSDASQL;Data Source=<DSN>):",
                "Datenverknüpfungseigenschaften", connectionString ?? string.Empty);
            return text == string.Empty ? null : text;
        }
    }
}
