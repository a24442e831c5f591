using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WorkflowData;
using WorkflowEngineNS;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// The SQL functions and the Database trigger behind the licence gate, on PostgreSQL through the
    /// ODBC DSN of tests/setup-postgres.sh: the settings hold the connection "PG" the scripts name.
    /// </summary>
    public class SqlTests
    {
        public const string ConnectionString = "Provider=MSDASQL;Data Source=WorkflowTest";

        private static string Table;

        private static void BehindLicenceGateWithConnection()
        {
            EngineTests.BehindLicenceGate();
            Settings.Connections = new List<ConnectionSetting>
            {
                new ConnectionSetting { Name = "PG", ConnectionType = ConnectionType.OLEDB, ConnectionString = ConnectionString }
            };
            Table = "sql_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static OleDbDataClass Database() => new OleDbDataClass(Settings.GetConnection("PG"), Table);

        private static string Out(string name) => Path.Combine(EngineTests.Folder, name).Replace("\\", "\\\\");

        private static string Read(string name) => File.ReadAllText(Path.Combine(EngineTests.Folder, name));

        /// <summary>Rows of the test table as "id|name|ort" ordered by id, then the table is dropped.</summary>
        private static List<string> RowsAndDrop(string columns)
        {
            using (var db = Database())
            {
                db.LoadDataset($"SELECT {columns} FROM {Table} ORDER BY id");
                var rows = db.GetDataTable().Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray)).ToList();
                db.ExecuteNoneQuery($"DROP TABLE {Table}");
                return rows;
            }
        }

        [Fact]
        public void ScriptReadsChangesAndWritesBackATable()
        {
            BehindLicenceGateWithConnection();
            string t = Table;
            string script = $@"Declare dt as DataTable
Declare m as DataTable
Declare id as Integer
Declare name as String
Declare n as Integer
Declare text as String
SqlExecuteCommand(""PG"", ""CREATE TABLE {t} (id integer primary key, name varchar(50), ort varchar(50))"")
SqlExecuteCommand(""PG"", ""INSERT INTO {t} VALUES (1, 'Meier', 'Bern'), (2, 'Keller', 'Chur'), (3, 'Vogt', 'Wil')"")
id = 2
name = ""Müller""
n = SqlExecuteCommand(""PG"", ""UPDATE {t} SET name = @name WHERE id = @id"")
id = 3
n = n + SqlExecuteCommand(""PG"", ""DELETE FROM {t} WHERE id = @id"")
text = n + "";"" + SqlExecuteScalar(""PG"", ""SELECT count(*) FROM {t}"") + "";"" + SqlExecuteScalar(""PG"", ""SELECT name FROM {t} WHERE id = 2"")
SqlGetTable(""PG:{t}"", ""SELECT id, name, ort FROM {t} ORDER BY id"")
dt = DataTableGetTableData(""PG:{t}"")
text = text + "";"" + DataTableRowCount(dt) + "";"" + DataTableGetValue(dt, ""ort"", 1) + "";"" + SqlHasChanges(""PG:{t}"")
DataTableSetValue(dt, ""ort"", 0, ""Basel"")
text = text + "";"" + SqlHasChanges(""PG:{t}"")
CreateNewRecord(""PG:{t}"")
SetTableValue(""PG:{t}.id"", 4)
SetTableValue(""PG:{t}.name"", ""Neu"")
text = text + "";"" + SqlUpdate(""PG:{t}"") + "";"" + SqlHasChanges(""PG:{t}"")
DataTableAddColumn(m, ""id"", ""Integer"")
DataTableNewRow(m, 5)
text = text + "";"" + DataTableMerge(dt, m) + DataTableRowCount(dt)
FileWriteText(""{Out("sql.txt")}"", text)";

            EngineTests.Run(EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Sql", Script = script }));

            Assert.Equal("2;2;Müller;2;Chur;False;True;True;False;True4", Read("sql.txt"));
            Assert.Equal(new[] { "1|Meier|Basel", "2|Müller|Chur", "4|Neu|" }, RowsAndDrop("id, name, ort"));
        }

        [Fact]
        public void DatabaseTriggerRunsTheWorkerOncePerSelectedRow()
        {
            BehindLicenceGateWithConnection();
            using (var db = Database())
            {
                db.ExecuteNoneQuery($"CREATE TABLE {Table} (id integer primary key, name varchar(50), geaendert timestamp, status varchar(20))");
                db.ExecuteNoneQuery($"INSERT INTO {Table} (id, name, geaendert) VALUES (1, 'Alt', '2020-01-01'), (2, 'Neu', '2030-01-01'), (3, 'Neuer', '2030-01-02')");
            }
            var trigger = new Trigger
            {
                Title = "Db", TriggerType = DataTypeEnum.Database, Connection = "PG", LastExecution = new DateTime(2025, 1, 1),
                FilterMinValue = $"SELECT id, name, status FROM {Table} WHERE geaendert > @LastExecutionDate ORDER BY id"
            };
            string script = $@"FileWriteText(""{Out("rows.txt")}"", GetTableValue(""PG:{Table}.id"") + ""="" + GetTableValue(""PG:{Table}.name"") + "";"", true)
SetTableValue(""PG:{Table}.status"", ""erledigt"")";
            string file = EngineTests.SaveWorkflow(trigger, new Worker { Title = "Zeile", Script = script });

            List<MessageEventArgs> messages = EngineTests.Run(file);

            Assert.Equal("2=Neu;3=Neuer;", Read("rows.txt"));
            Assert.Contains(messages, m => m.Message == "Trigger gestartet 'Db': 2 Datensätze");
            Assert.Equal(new[] { "1|", "2|erledigt", "3|erledigt" }, RowsAndDrop("id, status"));
            Assert.InRange(WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single().LastExecution, DateTime.Now.AddMinutes(-1), DateTime.Now);
        }

        [Fact]
        public void BadStatementsTakeTheErrorPathWithTheDatabaseMessage()
        {
            BehindLicenceGateWithConnection();
            string missing = $"relation \"{Table}\" does not exist";

            // SqlGetTable: ignored on request, else wrapped with the statement; SqlExecuteCommand: the database's error
            string script = $@"SqlGetTable(""PG:{Table}"", ""SELECT * FROM {Table}"", 60, true)
FileWriteText(""{Out("ignored.txt")}"", ""weiter"")
SqlGetTable(""PG:{Table}"", ""SELECT * FROM {Table}"")";
            string file = EngineTests.SaveWorkflow(new Trigger { Title = "Get", TriggerType = DataTypeEnum.Time }, new Worker { Title = "Lesen", Script = script });
            List<MessageEventArgs> messages = EngineTests.Run(file);
            Assert.Equal("weiter", Read("ignored.txt"));
            Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Error && m.Message.Contains($"Fehler in SqlGetTable: SELECT * FROM {Table}") && m.Message.Contains(missing));
            Assert.Equal(1, WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single().FaultCount);

            messages = EngineTests.Run(EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time },
                new Worker { Title = "Schreiben", Script = $"SqlExecuteCommand(\"PG\", \"UPDATE {Table} SET a = 1\")" }));
            Assert.Contains(messages, m => m.Message.StartsWith("Fehler in Zeile 1:") && m.Message.Contains(missing));

            // a connection the settings lack stops the whole trigger (NoConnectionException), not only the worker
            messages = EngineTests.Run(EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Ohne", Script = "SqlExecuteScalar(\"Fehlt\", \"SELECT 1\")" }));
            Assert.Contains(messages, m => m.Message == "Fehler beim Ausführen von '' / Schritt: Ohne" && m.Ex.InnerException is NoConnectionException && m.Ex.InnerException.Message == "Verbindung 'fehlt' nicht vorhanden!");

            // the Database trigger's own SELECT fails: the trigger stops and keeps the message
            file = EngineTests.SaveWorkflow(new Trigger { Title = "Db", TriggerType = DataTypeEnum.Database, Connection = "PG", FilterMinValue = $"SELECT * FROM {Table}" },
                new Worker { Title = "Nie", Script = $"FileWriteText(\"{Out("never.txt")}\", \"x\")" });
            messages = EngineTests.Run(file);
            Assert.Contains(messages, m => m.MessageType == MessageTypeEnum.Error && m.Message.StartsWith("Fehler beim Ausführen des Workflows"));
            Assert.Contains(missing, WorkflowData.Workflow.LoadWorkflow(file).Triggers.Single().LastRunningInfo);
            Assert.False(File.Exists(Path.Combine(EngineTests.Folder, "never.txt")));
        }
    }
}
