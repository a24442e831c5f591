using System;
using WorkflowData;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>PostgreSQL through the ODBC DSN that tests/setup-postgres.sh defines.</summary>
    public class DatabaseTests
    {
        public const string ConnectionString = "Provider=MSDASQL;Data Source=WorkflowTest";

        [Fact]
        public void SelectReturnsRowsAndParameterisedUpdateChangesOne()
        {
            string table = "kunden_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var connection = new ConnectionSetting { Name = "Test", ConnectionType = ConnectionType.OLEDB, ConnectionString = ConnectionString };
            using (var db = new OleDbDataClass(connection, table))
            {
                db.ExecuteNoneQuery($"CREATE TABLE {table} (id integer primary key, name varchar(50))");
                db.ExecuteNoneQuery($"INSERT INTO {table} VALUES (1, 'Meier'), (2, 'Huber')");

                db.SqlParameterClear();
                db.SqlParameterAdd("@name", "Müller");
                db.SqlParameterAdd("@id", 2);
                Assert.Equal(1, db.ExecuteNoneQuery($"UPDATE {table} SET name = @name WHERE id = @id"));

                db.SqlParameterClear();
                db.LoadDataset($"SELECT id, name FROM {table} ORDER BY id");
                Assert.Equal(2, db.Count);
                Assert.Equal("Meier", db.GetValueString("name"));
                Assert.False(db.FetchNext()); // returns EOF
                Assert.Equal(2, db.GetValueInt("id"));
                Assert.Equal("Müller", db.GetValueString("name"));
                db.ExecuteNoneQuery($"DROP TABLE {table}");
            }
        }
    }
}
