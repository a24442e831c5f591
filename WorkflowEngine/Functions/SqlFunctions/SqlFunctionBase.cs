using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WorkflowData;
using System.Data.Common;
using System.Data;
using BraroTro;
using static BraroTro.Utility;

namespace WorkflowEngineNS.Functions.SqlFunctions
{
    /// <summary>Quasibasisklasse für SQL Funktionen. Erzeugt eine Verbindung zur angegebenen Datenbank.</summary>
    public abstract class SqlFunctionBase : BaseFunction, IDisposable
    {
        /// <summary>Interne Liste für offenen Datenbank Verbindungen. Die Verbindungen bleiben offen bis die Workflow Instanz beendet wurde.</summary>
        protected Dictionary<string, DbConnection> _connections;
        /// <summary>Schließt alle offenen Verbindungen. Wird intern bei der Freigabe der Instanz verwendet (kann ignoriert werden)</summary>
        public void Dispose()
        {
            if (_connections != null)
            {
                foreach (var conn in _connections.Values)
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>Geht mittels Regex alle SQL-Parameter durch und übergibt ihnen die Inhalte aus den {$Variablen}</summary>
        public void SqlSetParameter(OleDbDataClass Data, string sql)
        {
            var matches = Regex.Matches(sql, "@\\w*");
            
            foreach (Match match in matches)
            {
                var varname = match.Value.Substring(1).ToLower();
                object value;
                bool isValid = true;
                if (match.Value.ToLower() == OleDbDataClass.LastExecutionDateParameter.ToLower())
                    value = LastExecutionTimestamp;
                else if (VariableExists(varname))
                    value = GetVariableValue(varname);
                else
                {
                    SendMessage($"Variable für Parameter {match.Value} ist nicht vorhanden.", 0, MessageTypeEnum.Info, EventIdEnum.Im_UserVariable);
                    value = null;
                    isValid = false;
                }
                if (isValid)
                    Data.SqlParameterAdd(match.Value, value);
            }
        }
        /// <summary>Gibt die Datenbankverbindung zum angegebenen Namen zurück und legt sie bei Bedarf neu an</summary>
        protected DbConnection GetConnectionObject(string ConnectionName)
        {
            if (_connections == null)
                _connections = new Dictionary<string, DbConnection>();
            ConnectionName = ConnectionName.ToLower();
            if (_connections.ContainsKey(ConnectionName))    
                return _connections[ConnectionName];
            var connection = Settings.GetConnection(ConnectionName);
            if (connection == null)
                throw new NoConnectionException($"Verbindung '{ConnectionName}' nicht vorhanden!");
            var conn = OleDbDataClass.GetConnectionObject(connection.ConnectionString);
            _connections.Add(ConnectionName, conn);
            return conn;
        }
    }
}
