/*
 * Builds an XML description of the tables and columns reachable through a connection string, and
 * reads single values out of connection strings. CreateTableDef opens an ODBC or OleDb connection,
 * lists the tables, and for each one runs a query that returns no rows so it can read only the
 * column metadata. It collects the results as NextTable and NextField objects and saves them to a
 * per-connection XML file. The connection is opened once, shared by every table query, and closed
 * in the finally block.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using BraroTro;

namespace WorkflowData
{
  public class OleDbHelper
  {
    /// <summary>
    /// Create table xml file based on connection
    /// </summary>
    /// <param name="ConnectionString"></param>
    public static void CreateTableDef(string ConnectionString, string ConnectionName)
    {
      // Database connection	
      System.Data.Common.DbConnection dbConnection;

      // There is no SqlClient branch here, so a "Provider=SQLOLEDB" string is opened through
      // OleDbConnection.
      if (ConnectionString.StartsWithIgnoreCase("Provider=MSDASQL"))
        {
        // open odbc connection
        string DataSource = GetPartFromConnectionString(ConnectionString, "Data Source");
        // Only the Data Source value is used, as a DSN. For example, "Provider=MSDASQL;Data
        // Source=Sales" becomes "DSN=Sales", and every other part is dropped.
        dbConnection = new System.Data.Odbc.OdbcConnection(string.Format("DSN={0}", DataSource));
        }
        else
        {
        dbConnection = new OleDbConnection(ConnectionString);
        }


      // open the connection
      dbConnection.Open();

      NextTableList list = new NextTableList();

      try
      {
        DataTable dtTables;
        if (dbConnection.GetType() == typeof(OleDbConnection))
        {
          // The restriction array runs catalog, schema, table name, table type, so only entries of
          // type "TABLE" are listed.
          dtTables = ((OleDbConnection)dbConnection).GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
                                new object[] { null, null, null, "TABLE" });
        }
        else
        {
          try
          {
            dtTables = dbConnection.GetSchema("Tables");
          }
          catch (ArgumentNullException) when (Utility.IsMono)
          {
            // Mono's System.Data has no ODBC metadata (xmlStream): the tables from the information schema
            dtTables = new DataTable();
            // The query returns table_schema and table_name columns. Later lookups by "Table_Name"
            // and "TABLE_SCHEMA" still resolve, because DataTable column names are matched
            // case-insensitively when there is no exact match.
            using (var cmd = new System.Data.Odbc.OdbcCommand("SELECT table_schema, table_name FROM information_schema.tables WHERE table_type = 'BASE TABLE' AND table_schema NOT IN ('pg_catalog', 'information_schema')", (System.Data.Odbc.OdbcConnection)dbConnection))
            using (var reader = cmd.ExecuteReader())
            {
              dtTables.Load(reader);
            }
          }
        }

        // get all tables
        foreach (DataRow dr in dtTables.Rows)
        {
          // The table is added to the list before its columns are read. If a later step throws,
          // the empty catch keeps the table with the fields gathered so far and moves on to the
          // next one.
          try
          {
            NextTable table = new NextTable(dr["Table_Name"].ToString());
            list.Add(table);

            // odbc use table_schem
            string ColumnName = dtTables.Columns.Contains("TABLE_SCHEM") ? "TABLE_SCHEM" : "TABLE_SCHEMA";
            // The ODBC schema table names this column TABLE_SCHEM, while OleDb and the
            // information_schema query use TABLE_SCHEMA.
            table.TableSchema = dr[ColumnName].ToString();

            // build select statement
            string sql;
            // With a schema the name is written unbracketed, so dbo and Orders give "Select * from
            // dbo.Orders where 1=0". Without a schema the table name is wrapped in brackets.
            if (table.TableSchema != string.Empty)
            {
              sql = string.Format("Select * from {0}.{1} where 1=0", table.TableSchema, table.TableName);
            }
            else
            {
              sql = string.Format("Select * from [{0}] where 1=0", table.TableName);
            }

            // use a data reader to read the column schema only
            System.Data.Common.DbCommand cmd;
            if (dbConnection.GetType() == typeof(System.Data.Odbc.OdbcConnection))
            {
              cmd = new System.Data.Odbc.OdbcCommand(sql, (System.Data.Odbc.OdbcConnection)dbConnection);
            }
            else
            {
              cmd = new OleDbCommand(sql, (OleDbConnection)dbConnection);
            }

            DataTable dtSchema;
            // GetSchemaTable returns one row per result column, with ColumnName, ColumnSize,
            // DataType and the key and null flags read below.
            using (var reader = cmd.ExecuteReader())
            {
              // Retrieve column schema into a DataTable.
              dtSchema = reader.GetSchemaTable();
              reader.Close();
            }

            // Read column schema information.
            foreach (DataRow schemaRow in dtSchema.Rows)
            {
              NextField field = new NextField(table.TableName, schemaRow["ColumnName"].ToString());
              field.FieldSize = Convert.ToInt32(schemaRow["ColumnSize"]);
              // DataType holds a Type whose text is, for example, "System.Decimal". Stripping the
              // prefix gives "Decimal", which the check at 1144 compares against.
              field.FieldType = schemaRow["DataType"].ToString().Replace("System.", String.Empty);
              field.ReadOnly = (bool)schemaRow["IsReadOnly"];

              // Possible Access
              field.CanAccess = true;

              // Columninfo
              field.Info = String.Empty;

              // Flags are joined into one text with ", " as the separator through the Append
              // extension.
              string info = String.Empty;
              if ((bool)schemaRow["IsKey"])
              {
                info = "PrimaryKey";
              }
              if ((bool)schemaRow["IsUnique"])
              {
                info = info.Append("Unique", ", ");
              }
              if (field.FieldType == "Decimal")
              {
                // For example, precision 18 and scale 2 give "NumericPrecision(18,2)".
                info = info.Append(string.Format("NumericPrecision({0},{1})", schemaRow["NumericPrecision"], schemaRow["NumericScale"]), ", ");
              }
              if (!(bool)schemaRow["AllowDBNull"])
              {
                info = info.Append("Not Null", ", ");
              }
              if ((bool)schemaRow["IsAutoIncrement"])
              {
                info = info.Append("Auto Increment", ", ");
              }
              field.Info = info;
              table.Fields.Add(field);
            }
            table.Fields.TrimExcess(); // remove unsed mem
          }
          catch
          {
          }
        }

        list.TrimExcess(); // remove unsued mem

        // write XML
        string fileName = $"tables_{ConnectionName}.xml";
        // A connection named "Main" is written to tables_Main.xml in Settings.WorkingDirectory.
        fileName = System.IO.Path.Combine(Settings.WorkingDirectory, fileName);
        DataMain.SaveXML(fileName, list);
      }
      catch
      {
        // throw it up 
        throw;
      }
      finally
      {
        // Per-table errors are already swallowed, so only failures in listing the tables or saving
        // the XML reach the caller. The connection is closed in either case.
        dbConnection.Close();
      }
    }


    /// <summary>
    /// Get part of a connectionstring
    /// </summary>
    /// <param name="ConnectionString">Whole Connectionstring</param>
    /// <param name="Part">Which part to return "Data source", "Initial Catalog" etc.</param>
    /// <returns></returns>
    public static string GetPartFromConnectionString(string ConnectionString, string Part)
    {
      // Data Source;Initial Catalog;USER ID;Password;
      foreach (string txtPart in ConnectionString.Split(';'))
      {
        // Splitting on '=' keeps only the text between the first and second '=', so any later part
        // of a value containing '=' is lost. Keys are matched by prefix, ignoring case.
        string[] arr = txtPart.Split('=');
        if (arr.Length > 1)
        {
          if (arr[0].StartsWithIgnoreCase(Part))
          {
            // The first matching part wins, and its value is returned untrimmed. For example,
            // "Provider=MSDASQL;Data Source=Sales;" with Part "Data Source" returns "Sales".
            return arr[1];
          }
        }
      }

      // Not found
      return string.Empty;
    }
  }
}
