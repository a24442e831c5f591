/*
 * Copies every row of a DataTable into a SQL Server table. It inserts rows whose key fields are
 * not yet present and updates those that are. Execute splits the "connection:table" argument and
 * calls CheckDatabaseShema to create the table and any missing columns. From the first row it
 * builds one parameterised insert-or-update statement, and for every later row it only replaces
 * the parameter values. The static lists remember which tables and table.column pairs were already
 * ensured, so across all instances each schema query runs only once per name.
 */
using BraroTro;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using WorkflowData;
using WorkflowEngineNS.Functions.SqlFunctions;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    /// <summary>
    /// Hält die Struktur der Tabellen in speicher
    /// </summary>
    public class DataTableSyncToSql : SqlFunctionBase, IWorkflowFunction
    {
        /// <summary>
        /// Cache of table.column keys already ensured, shared by all instances, alongside the table
        /// name cache below.
        /// </summary>
        static List<string> _fieldDefList = new List<string>();

        static List<string> _tableDefList = new List<string>();

        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "DataTableSyncToSql";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "DataTableSyncToSql(DataTable, \"SQLTable\", \"KeyFields\")" };

        /// <summary>
        /// 
        /// </summary>
        public string Description => "Speichert die Daten in einer SQL Server Tabelle ab. Legt Tabelle und" +
              " Spalten an wenn nicht vorhanden.";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0170;

        /// <summary>
        /// 
        /// </summary>
        public DataTableSyncToSql() : base()
        {
            SetMinMaxParameterCount(3, 3);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The as-cast turns a wrong type into null, so the explicit error below is thrown.
            var dataTable = Parameter[0] as DataTable;
            if (dataTable == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }
            var tableName = Parameter[1].ToString();
            // Comma-separated DataTable column names that identify a row, e.g. "OrderNo,Line".
            var keyPropertys = Parameter[2].ToString();

            if (!tableName.Contains(":"))
            {
                throw new Exception($"Ungültiger Datenbank Tabellenname. Verwenden sie das Format \"Verbindung:Tabelle\"");
            }

            // Splits on every colon: the first part names the connection and only the second is
            // used as the table. For example, "Main:Orders" gives connection Main and table
            // Orders.
            string[] sa = tableName.Split(":");
            string connName = sa[0];
            tableName = sa[1];

            using (var db = new OleDbDataClass(GetConnectionObject(connName), string.Empty))
            {
                CheckDatabaseShema(tableName, dataTable, db);

                var conn = db.GetConnection();
                // The connection must be a SqlConnection; any other kind fails in this cast.
                var command = new SqlCommand(string.Empty, (SqlConnection)conn);
                // sql stays empty until the first row has been handled. The branches below use
                // that to choose between adding parameters and only updating their values.
                string sql = string.Empty;
                command.Connection.Open();
                try
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // counter numbers the parameters in a fixed order, keys first and then
                        // every column, so each row reuses the same names. With keys OrderNo,Line
                        // and three columns, the names are @param0, @param1 and @Param2 to
                        // @Param4.
                        int counter = 0;
                        string foundFields = string.Empty;
                        foreach (var keyStr in keyPropertys.Split(","))
                        {
                            object val = row[keyStr];
                            string parameter = $"@param{counter}";
                            if (sql == string.Empty)
                            {
                                command.Parameters.AddWithValue(parameter, val);
                                // Builds the where clause joined with "and". Dots are removed from
                                // the key name on the SQL side, while the row value is still read
                                // with the original name.
                                foundFields = foundFields.Append($"{keyStr.Replace(".", string.Empty)} = {parameter}", " and ");
                            }
                            else
                            {
                                command.Parameters[parameter].Value = val;
                            }
                            counter++;
                        }

                        string insertFields = string.Empty;
                        string insertValues = string.Empty;
                        string updateValues = string.Empty;
                        foreach (var column in dataTable.Columns)
                        {
                            var columnName = ((DataColumn)column).ColumnName;
                            // Column names are put in brackets with any ] doubled, so names with
                            // spaces or brackets stay valid.
                            string columns = "[" + columnName.Replace("]", "]]") + "]";
                            object val = row[columnName];
                            string parameter = $"@Param{counter}";
                            if (sql == string.Empty)
                            {
                                command.Parameters.AddWithValue(parameter, val);
                                insertFields = insertFields.Append(columns, ",");
                                insertValues = insertValues.Append(parameter, ",");
                                updateValues = updateValues.Append($"{columns} = {parameter}", ",");
                            }
                            else
                            {
                                command.Parameters[parameter].Value = val;
                            }
                            counter++;
                        }

                        if (sql == string.Empty)
                        {
                            // Each execution checks for the key, then either inserts all columns
                            // or updates all columns on the matching rows. SyncId is the key
                            // column added when CheckDatabaseShema creates the table.
                            sql = $"if not exists(select SyncId from {tableName} where {foundFields})";
                            sql += $" insert into {tableName} ({insertFields}) values ({insertValues})";
                            sql += $" else update {tableName} set {updateValues} where {foundFields}";

                            command.CommandText = sql;
                        }
                        // Runs once per DataRow, so a DataTable with no rows executes nothing
                        // after the schema check.
                        command.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // The statement text is added to the message, and the original exception is
                    // kept as the inner exception.
                    throw new Exception($"Fehler in DataTableSyncToSql: \r\n" + sql, e);
                }
                finally
                {
                    // Closes the connection on both success and failure, before the using block
                    // disposes db.
                    conn.Close();
                }
            }
            return true;
        }


        void CheckDatabaseShema(string tableName, DataTable dataTable, OleDbDataClass database)
        {
            // A new table gets only a uniqueidentifier SyncId key defaulting to newid(). An
            // existing table is left as it is.
            if (!_tableDefList.Contains(tableName))
            {
                string cmd1 = $"if not EXISTS(select name from sys.tables where name = '{tableName.Replace("'", "''")}') " +
                                    $"create table {tableName} (SyncId uniqueidentifier primary key default newid())";
                database.ExecuteNoneQuery(cmd1, 600);
                _tableDefList.Add(tableName);
            }

            foreach (DataColumn column in dataTable.Columns)
            {
                string columnKey = $"{tableName}.{column.ColumnName}";
                if (!_fieldDefList.Contains(columnKey))
                {
                    // Maps the .NET type name to a SQL Server type. Types not listed keep their
                    // lowercased .NET name, so DateTime becomes datetime.
                    string type = column.DataType.Name.ToLower();
                    string precision = string.Empty;
                    switch (type)
                    {
                        case "string":
                            type = "nvarchar";
                            // A MaxLength above 4000 gives nvarchar(max), and a positive value
                            // gives that length, e.g. 50 gives nvarchar(50). An unset or zero
                            // length gives nvarchar(1000).
                            if (column.MaxLength > 4000)
                            {
                                precision = "(max)";
                            }
                            else
                            if (column.MaxLength > 0)
                            {
                                precision = $"({column.MaxLength})";
                            }
                            else
                            {
                                precision = "(1000)";
                            }
                            break;
                        case "decimal":
                            precision = "(18,3)";
                            // Precision comes from the MaxSize and Decimals extended properties
                            // when both exist, e.g. 10 and 2 give decimal(10,2). A MaxSize of 0
                            // falls back to (18,3).
                            if (column.ExtendedProperties.ContainsKey("MaxSize") && column.ExtendedProperties.ContainsKey("Decimals"))
                            {
                                precision = $"({column.ExtendedProperties["MaxSize"]},{column.ExtendedProperties["Decimals"]})";
                            }

                            if (precision.StartsWith("(0,"))
                            {
                                precision = "(18,3)";
                            }
                            break;
                        case "boolean":
                            type = "bit";
                            break;
                        case "int32":
                            type = "int";
                            break;
                        case "int64":
                            type = "bigint";
                            break;
                        case "int16":
                            type = "smallint";
                            break;
                        case "double":
                            type = "float";
                            break;
                        case "single":
                            type = "real";
                            break;
                        case "guid":
                            type = "uniqueidentifier";
                            break;
                    }

                    type += precision;

                    string field = column.ColumnName;

                    // The column is added only if sys.columns does not already list it for this
                    // table. Existing columns keep their type even if the DataTable type differs.
                    string cmd1 = $"if not exists(\r\n" +
                        $"select t.name from sys.columns c \r\n" +
                        $"left join sys.tables t on t.object_id = c.object_id\r\n" +
                        $"where t.name = '{tableName.Replace("'", "''")}' and c.name = '{field.Replace("'", "''")}')\r\n" +
                        $"alter table {tableName} add [{field.Replace("]", "]]")}] {type}";
                    database.ExecuteNoneQuery(cmd1, 600);

                    // The key is recorded only after the command succeeds, so a failed ALTER is
                    // attempted again on the next call.
                    _fieldDefList.Add(columnKey);
                }
            }
        }
    }
}
